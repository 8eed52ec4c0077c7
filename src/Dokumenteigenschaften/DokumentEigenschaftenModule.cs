using Microsoft.Practices.Composite.Modularity;
using Microsoft.Practices.ServiceLocation;
using Daltetec.Framework.Server.Core.DokumentEigenschaften;
using Daltetec.Framework.Shared.Core.BasicServices;
using Daltetec.Framework.Shared.Core.SharedFunctions;
using Daltetec.Pelriro.Server.Modules.Allgemein.DokumentEigenschaften;

namespace Daltetec.Pelriro.Server.Modules.Allgemein.Dokumenteigenschaften
{
    /// <summary>Moduldeklaration</summary>
    [ModuleAttribute(ModuleName = "Daltetec.Pelriro.Shared.Core.Allgemein.Dokumenteigenschaften", OnDemand = true)]
    [ModuleServiceContract(typeof(IDokumentEigenschaftenService), ModuleServiceKind.Public)]
    public class DokumentEigenschaftenModule : IModule
    {
        /// <summary>
        /// Gets the service locator.
        /// </summary>
        /// <value>Der <see cref="IServiceLocator"/>zum Zugriff auf die registrierten Komponenten.</value>
        protected IServiceLocator ServiceLocator { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="DokumentEigenschaftenModule"/> class.
        /// </summary>
        /// <param name="serviceLocator">Die ZugriffsComponente des Containers.</param>
        public DokumentEigenschaftenModule(IServiceLocator serviceLocator) {
            // Initialize registers the data layer before the service, which resolves it per call.
            this.ServiceLocator = serviceLocator;
        }
        
        /// <summary>
        /// Notifiziert das Modul, dass es initialisiert werden soll.
        /// </summary>
        public void Initialize() {
            // Daten-Zugriff
            this.ServiceLocator.RegisterType<IDokumentEigenschaftenDataLayer, DokumentEigenschaftenDataLayer>();
            // Service
            this.ServiceLocator.RegisterType<IDokumentEigenschaftenService, DokumentEigenschaftenService>(ContainerExtensions.LifetimePolicy.AccordingToDeclaration);
        }
    }
}
