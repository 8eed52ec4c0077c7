using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using Microsoft.Practices.ServiceLocation;
using Daltetec.Framework.Server.Core.DokumentEigenschaften;
using Daltetec.Framework.Shared.Core.BasicServices;
using Daltetec.Framework.Shared.Core.SharedFunctions;

namespace Daltetec.Pelriro.Server.Modules.Allgemein.Dokumenteigenschaften
{
    /// <summary>
    ///     Kapselt die Funktionalität, um die Eigenschaften von Dokumenten zu kontrollieren.
    /// </summary>
    [ServiceBehavior(ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class DokumentEigenschaftenService : IDokumentEigenschaftenService
    {
        private ITimeoutSettings _TimeoutSettings;

        /// <summary>
        /// Gets the service locator.
        /// </summary>
        /// <value>Der <see cref="IServiceLocator"/>zum Zugriff auf die von einem entfernten
        /// Computer registrierten Komponenten.</value>
        protected IServiceLocator ServiceLocator { get; private set; }
        /// <summary>
        /// Initializes a new instance of the <see cref="DokumentEigenschaftenService"/> class.
        /// </summary>
        /// <param name="serviceLocator">The service locator.</param>
        public DokumentEigenschaftenService(IServiceLocator serviceLocator) {
            // This is the only state shared between calls. With ConcurrencyMode.Multiple, calls
            // can run in parallel.
            this.ServiceLocator = serviceLocator;
        }
        #region [    Implementation of IDokumentEigenschaftenService    ]

        /// <summary>
        /// Ermittelt die Eigenschaften des Dokuments anhand der Dokument-Id.
        /// </summary>
        /// <param name="idFolderStructure">Die Ordner-Id des Dokuments.</param>
        /// <returns>Liste von Dokumenteigenschaften,
        /// die von der Dokumenten-Id (= Ordner-Id) in der Pflegetabelle zu finden sind.</returns>
        public List<DokumentEigenschaftPoco> GetDokumentEigenschaften(Guid idFolderStructure)
        {
            // The data layer is resolved on each call, so its lifetime follows the container's
            // registration.
            IDokumentEigenschaftenDataLayer dataLayer = ServiceLocator.GetInstance<IDokumentEigenschaftenDataLayer>();
            // The data layer looks documents up by an integer id, so the folder Guid is converted
            // first.
            return dataLayer.GetAllDokumentEigenschaftByAS_Id(idFolderStructure.ToInteger()).ToList();
        }

        /// <summary>
        /// Schreibt die Eigenschaften anhand der DokumentId in die View.
        /// </summary>
        /// <param name="pocos">Die DokumentEigenschaftPoco des Dokuments.</param>
        /// <returns>Liste von Dokumenteigenschaften,
        /// die von der Dokumenten-Id (= Ordner-Id) in der Pflegetabelle zu finden sind.</returns>
        public List<DokumentEigenschaftPoco> WriteDokumentEigenschaften(List<DokumentEigenschaftPoco> pocos)
        {
            IDokumentEigenschaftenDataLayer dataLayer = ServiceLocator.GetInstance<IDokumentEigenschaftenDataLayer>();
            // The returned list holds what the data layer hands back from the insert or update.
            return dataLayer.InsertOrUpdatePreparedDokumentEigenschaft(pocos).ToList();
        }

	    /// <summary>
	    /// Wird aufgerufen um einmalig die Timeout-Einstellungen zu setzen.
	    /// </summary>
	    /// <param name="settings"></param>
	    public void SetTimeoutSettings(ITimeoutSettings settings)
	    {
		    _TimeoutSettings = settings;
	    }

	    #endregion
    }
}
