// Stand-in for Prism 2 (Microsoft.Practices.Composite), which no registry serves: module
// contracts and attributes, the called members only.
using System;

namespace Microsoft.Practices.Composite.Modularity
{
    public interface IModule
    {
        void Initialize();
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ModuleAttribute : Attribute
    {
        public string ModuleName { get; set; }
        public bool OnDemand { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class ModuleDependencyAttribute : Attribute
    {
        public ModuleDependencyAttribute(string moduleName) { ModuleName = moduleName; }
        public string ModuleName { get; private set; }
    }
}
