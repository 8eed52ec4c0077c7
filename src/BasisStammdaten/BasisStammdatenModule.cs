/*
 * Registers the server-side Stammdaten services when the module is loaded on demand. Initialize
 * binds IBasisStammdatenService and IBasisStammdatenCmc to their server implementations as
 * singletons, so each resolve returns one shared instance.
 */
using Microsoft.Practices.Composite.Modularity;
using Microsoft.Practices.ServiceLocation;
using Daltetec.Framework.Shared.Core.SharedFunctions;
using Daltetec.Pelriro.Shared.Core.Allgemein;

namespace Daltetec.Pelriro.Server.Modules.Allgemein.BasisStammdaten
{
    /// <summary>
    /// Declares the module as loaded on demand and exposes IBasisStammdatenService as its server
    /// contract.
    /// </summary>
    [Module(ModuleName = "Daltetec.Pelriro.Shared.Core.Stammdaten", OnDemand = true), ModuleServiceContract(typeof(IBasisStammdatenService), ModuleServiceKind.Server)]
    public class BasisStammdatenModule : IModule
    {
        protected IServiceLocator ServiceLocator { get; private set; }

        public BasisStammdatenModule(IServiceLocator serviceLocator)
        {
            this.ServiceLocator = serviceLocator;
        }

        public void Initialize()
        {
            this.ServiceLocator.RegisterType<IBasisStammdatenService, BasisStammdatenService>(ContainerExtensions.LifetimePolicy.Singleton);
            this.ServiceLocator.RegisterType<Daltetec.Pelriro.Shared.Core.Allgemein.BasisStammdaten.IBasisStammdatenCmc, ServerBasisStammdatenCmc>(ContainerExtensions.LifetimePolicy.Singleton);
        }
    }
}
