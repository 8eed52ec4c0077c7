// Stand-in for Prism 2 (Microsoft.Practices.Composite), which no registry serves: module
// contracts and attributes, and the module manager that loads a module of the catalogue by name.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Microsoft.Practices.ServiceLocation;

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

    public interface IModuleManager
    {
        void LoadModule(string moduleName);
    }

    /// <summary>Loads a module of its catalogue once: its dependencies first, then its Initialize.</summary>
    public class ModuleManager : IModuleManager
    {
        private readonly IServiceLocator _ServiceLocator;
        private readonly Dictionary<string, Type> _Catalogue;
        private readonly HashSet<string> _Loaded = new HashSet<string>();

        public ModuleManager(IServiceLocator serviceLocator, IEnumerable<Type> catalogue)
        {
            _ServiceLocator = serviceLocator;
            _Catalogue = catalogue.ToDictionary(t => t.GetCustomAttribute<ModuleAttribute>().ModuleName);
        }

        public void LoadModule(string moduleName)
        {
            Type module;
            // An unknown name throws InvalidOperationException in this stub, where Prism throws
            // ModuleNotFoundException.
            if (!_Catalogue.TryGetValue(moduleName, out module))
                throw new InvalidOperationException("Unknown module " + moduleName);
            lock (_Loaded)
            {
                if (!_Loaded.Add(moduleName)) return;
            }
            // Dependencies missing from the catalogue are skipped silently here, where Prism
            // reports them as modules that were not found.
            foreach (var dependency in module.GetCustomAttributes<ModuleDependencyAttribute>().Where(d => _Catalogue.ContainsKey(d.ModuleName)))
                LoadModule(dependency.ModuleName);
            ((IModule)_ServiceLocator.GetInstance(module)).Initialize();
        }
    }
}
