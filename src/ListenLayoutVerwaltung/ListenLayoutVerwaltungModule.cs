/*
 * Registers the ListenLayoutVerwaltung data layer and service with the service locator when the
 * module is initialized. The attributes mark the module as loaded on demand and its service
 * contract as session hosted.
 */
namespace Daltetec.Pelriro.Server.Modules.Allgemein.ListenLayoutVerwaltung
{
    using Microsoft.Practices.ServiceLocation;
    using Microsoft.Practices.Composite.Modularity;

    using Daltetec.Framework.Shared.Core.SharedFunctions;
    using Daltetec.Framework.Shared.Core.BasicServices;
    using Daltetec.Framework.Server.Core.ListenLayoutVerwaltung;

    [ModuleServiceContract(typeof(IListenLayoutVerwaltungService), ModuleServiceKind.SessionHosted)]
    [Module(ModuleName = "Daltetec.Pelriro.Shared.Core.Allgemein.ListenLayoutVerwaltung", OnDemand = true)]
    public class ListenLayoutVerwaltungModule : IModule
    {
        /// <summary>
        /// Gets or sets the ServiceLocator
        /// </summary>
        protected IServiceLocator ServiceLocator { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ListenLayoutVerwaltungModule" /> class.
        /// </summary>
        /// <param name="serviceLocator">The ServiceLocator</param>
        public ListenLayoutVerwaltungModule(IServiceLocator serviceLocator)
        {
            // Initialize makes both of its registrations through this locator, so it has to be set
            // before Initialize is called.
            this.ServiceLocator = serviceLocator;
        }

        /// <summary>
        /// Initializes the module.
        /// </summary>
        public void Initialize()
        {

            // The data layer is registered without a lifetime policy, while the service below is a
            // singleton. The service resolves a data layer on every call rather than holding one,
            // so the data layer's lifetime follows the container's default.
            this.ServiceLocator.RegisterType<IListenLayoutVerwaltungDataLayer, ListenLayoutVerwaltungDataLayer>();

            //Service registrierung
            //---------------------
            this.ServiceLocator.RegisterType<IListenLayoutVerwaltungService, ListenLayoutVerwaltungService>(ContainerExtensions.LifetimePolicy.Singleton);
        }
    }
}
