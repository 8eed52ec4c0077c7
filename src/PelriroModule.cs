/*
 * Registers the Pelriro service with the container and implements it. When the module initializes,
 * IPelriroService is bound to PelriroService as a singleton, so one instance, with the settings
 * and service locator it was built with, serves every resolution. The service returns the
 * configured transaction data path and assembles a folder tree from the Aktenstruktur rows of a
 * company's Akten for one year.
 */
using System;
using System.Linq;
using Daltetec.Framework.Shared.Core.SharedFunctions;
using Daltetec.Pelriro.Shared.Core.Allgemein;
using Microsoft.Practices.Composite.Modularity;
using Microsoft.Practices.ServiceLocation;

namespace Daltetec.Pelriro.Server.Modules.Allgemein
{
    /// <summary>The server's Pelriro settings, which the application server fills from its configuration.</summary>
    public class PelriroSettings
    {
        public string TransactionDataPath { get; set; }
    }

    [Module(ModuleName = "Daltetec.Pelriro.Shared.Core.ServiceInterface.Pelriro")]
    public class PelriroModule : IModule
    {
        private readonly IServiceLocator _ServiceLocator;

        public PelriroModule(IServiceLocator serviceLocator)
        {
            _ServiceLocator = serviceLocator;
        }

        public void Initialize()
        {
            _ServiceLocator.RegisterType<IPelriroService, PelriroService>(ContainerExtensions.LifetimePolicy.Singleton);
        }
    }

    public class PelriroService : IPelriroService
    {
        private readonly PelriroSettings _Settings;
        private readonly IServiceLocator _ServiceLocator;

        public PelriroService(PelriroSettings settings, IServiceLocator serviceLocator)
        {
            _Settings = settings;
            _ServiceLocator = serviceLocator;
        }

        public string GetTransactionDataPath()
        {
            return _Settings.TransactionDataPath;
        }

        /// <summary>
        /// Example: rows A (no parent), B (parent A) and C (parent 99, not among the rows) give a
        /// root with children A and C, and B under A. The root carries no folder id, and children
        /// keep the order of the rows. A duplicate AS_Id among the fetched rows makes ToDictionary
        /// throw.
        /// </summary>
        public DocumentPoco GetDocumentStructure(Guid companyPsId, int year)
        {
            var dataLayer = _ServiceLocator.GetInstance<PelriroAllgemeinDataLayer>();
            var akten = new AktenPoco();
            // The Guid is turned into an integer and then into text, because the filter value is
            // set as a string.
            akten.SetFilterValue(() => akten.Ps_Id, companyPsId.ToInteger().ToString());
            var rows = dataLayer.GetAktenByTemplate(akten).SelectMany(a => dataLayer.GetAllAktenstruktur(a.Akt_Id, year)).ToList();
            var nodes = rows.ToDictionary(r => r.AS_Id, r => new DocumentPoco { IdFolderStructure = r.AS_Id.ToGuid() });
            var root = new DocumentPoco();
            foreach (var row in rows)
            {
                DocumentPoco parent;
                if (row.AS_ParentId == null || !nodes.TryGetValue(row.AS_ParentId.Value, out parent)) parent = root;
                parent.Children.Add(nodes[row.AS_Id]);
            }
            return root;
        }
    }
}
