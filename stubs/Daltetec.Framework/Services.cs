// Stand-in for the Daltetec framework's service hosting contracts: how a module declares the
// service contracts it serves, and what the host hands each service.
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
            Kind = kind;
        }

        public Type ServiceContract { get; private set; }
        public ModuleServiceKind Kind { get; private set; }
    }
}

namespace Daltetec.Framework.Shared.Core.BasicServices
{
    public interface ITimeoutSettings
    {
    }

    public interface IModuleServiceContract
    {
        void SetTimeoutSettings(ITimeoutSettings settings);
    }
}
