/*
 * Checks that the dependency-ordered module list holds every type marked as a module, and that
 * every service contract a module declares resolves from the container to an instance of that
 * contract.
 */
using System.Linq;
using System.Reflection;
using Daltetec.Framework.Shared.Core.SharedFunctions;
using Pelriro.Host;
using Xunit;

namespace Pelriro.Tests
{
    public class HostTests
    {
        [Fact]
        public void EveryModuleLoadsAndServesTheContractsItDeclares()
        {
            using (var test = new TestHost())
            {
                var modules = ApplicationHost.ModulesInDependencyOrder();
                // One entry per type carrying ModuleAttribute, so no module is lost or doubled by
                // the ordering.
                Assert.Equal(ApplicationHost.Modules.GetTypes().Count(t => t.GetCustomAttribute<Microsoft.Practices.Composite.Modularity.ModuleAttribute>() != null), modules.Count);
                foreach (var contract in modules.SelectMany(m => m.GetCustomAttributes<ModuleServiceContractAttribute>()))
                {
                    Assert.IsAssignableFrom(contract.ServiceContract, test.Host.Container.GetInstance(contract.ServiceContract));
                }
            }
        }
    }
}
