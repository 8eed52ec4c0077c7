// Stand-in for the Daltetec framework's service hosting contracts: how a module declares the
// service contracts it serves, and the hosting interfaces its services name.
using System;

namespace Daltetec.Framework.Shared.Core.SharedFunctions
{
    public enum ModuleServiceKind { Process, SessionHosted, Public, Service, Server }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class ModuleServiceContractAttribute : Attribute
    {
        public ModuleServiceContractAttribute(Type serviceContract, ModuleServiceKind kind = ModuleServiceKind.Process)
        {
            ServiceContract = serviceContract;
        }

        public Type ServiceContract { get; private set; }
    }
}

namespace Daltetec.Framework.Shared.Core.BasicServices
{
    public interface ITimeoutSettings
    {
    }

    public interface IModuleServiceContract
    {
    }
}
