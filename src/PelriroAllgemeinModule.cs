/*
 * Registers this module's service implementations with the service locator when the module
 * framework calls Initialize. The attributes name the module, mark it to load on demand, and
 * declare the two service contracts it offers.
 */
using Microsoft.Practices.ServiceLocation;
using Microsoft.Practices.Composite.Modularity;
using Microsoft.Practices.Composite.Logging;

using Daltetec.Framework.Shared.Core.SharedFunctions;
using Daltetec.Pelriro.Shared.Core.Allgemein;
using Daltetec.Framework.Shared.Core.BasicServices;

namespace Daltetec.Pelriro.Server.Modules.Allgemein
{
    [Module(ModuleName = "Daltetec.Pelriro.Shared.Core.ServiceInterface.PelriroAllgemein", OnDemand = true)]
    [ModuleServiceContract(typeof(IPelriroAllgemeinService))]
    [ModuleServiceContract(typeof(IBuchungskreisService))]
    public class PelriroAllgemeinModule : IModule
    {
        protected IServiceLocator ServiceLocator { get; private set; }
        public PelriroAllgemeinModule(IServiceLocator serviceLocator)
        {
            ServiceLocator = serviceLocator;
        }

        public void Initialize()
        {
            ServiceLocator.RegisterType<IPelriroAllgemeinService, PelriroAllgemeinService>();
            ServiceLocator.RegisterType<IBuchungskreisService, BuchungskreisService>();

            // The data layer contract comes from a different namespace than the two service
            // contracts but is registered in the same step.
            ServiceLocator.RegisterType<Daltetec.Pelriro.Server.Core.PelriroAllgemein.IPelriroAllgemeinDataLayer, PelriroAllgemeinDataLayer>();
        }
    }
}
