using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Practices.ServiceLocation;
using Daltetec.Framework.Shared.Core.BasicServices;
using Daltetec.Framework.Shared.Core.SharedFunctions;
using Daltetec.Pelriro.Shared.Core.Allgemein;
using System.Threading.Tasks;
using System.Linq;
using Daltetec.Pelriro.Server.Core.PelriroAllgemein;

namespace Daltetec.Pelriro.Server.Modules.Allgemein
{
    public class PelriroAllgemeinService : IPelriroAllgemeinService, IModuleServiceContract
    {
        private IServiceLocator _ServiceLocator;
        private IPelriroService _PelriroService;
        private PelriroAllgemeinDataLayer _PelriroAllgemeinDataLayer;
        private ITimeoutSettings _TimeoutSettings;

        public PelriroAllgemeinService(IServiceLocator serviceLocator)
        {
            _ServiceLocator = serviceLocator;
            _PelriroService = _ServiceLocator.GetInstance<IPelriroService>();
            _PelriroAllgemeinDataLayer = _ServiceLocator.GetInstance<PelriroAllgemeinDataLayer>();
        }

        /// <summary>
        /// Returns all Person_Wirtschaftsjahr for the given Person_Id and Besteuerungsjahr
        /// </summary>
        public List<PersonWirtschaftsjahrPoco> GetWirtschaftsjahreByKalenderjahr(Guid companyPersonId, int kalenderjahr)
        {
            var wj = _PelriroAllgemeinDataLayer.GetAllWirtschaftsjahrWithZeitraumByYear(companyPersonId.ToInteger(), kalenderjahr);
            return wj.ToList();
        }
        /// <summary>
        /// Returns all Person_Wirtschaftsjahr entries including infos about the Wirtschaftsjahr.Martigkeit flag
        /// </summary>
        public List<PersonWirtschaftsjahrPoco> GetWirtschaftsjahre(PersonWirtschaftsjahrPoco template)
        {
            if (template == null)
                return _PelriroAllgemeinDataLayer.GetAllPersonWirtschaftsjahr().ToList();
            return _PelriroAllgemeinDataLayer.GetPersonWirtschaftsjahrByTemplate(template).ToList();
        }

        public string GetPath(BewegungsdatenPfad pfad)
        {
            return Path.Combine(_PelriroService.GetTransactionDataPath(), pfad.ToString("F"));
        }

        public void SetTimeoutSettings(ITimeoutSettings settings)
        {
            _TimeoutSettings = settings;
        }
        /// <summary>
        /// Liefert alle Kostenkreise des aktuellen Mandanten zurück
        /// </summary>
        /// <returns>Kostenkreise</returns>
        public List<KostKKKPoco> GetKostenkreiseForCompany()
        {
            INavigationContext com = _ServiceLocator.GetInstance<INavigationContextProvider>().Context;
            PelriroAllgemeinDataLayer dal = _ServiceLocator.GetInstance<PelriroAllgemeinDataLayer>();
            return dal.GetAllKostKKKByPs_Id(com.ContextId.ToInteger()).ToList();
        }
        /// <summary>
        /// Liest alle Notizarten aus
        /// </summary>
        /// <returns>Notiaz</returns>
        public List<NotizArtPoco> GetAllNotizart()
        {
            PelriroAllgemeinDataLayer dal = _ServiceLocator.GetInstance<PelriroAllgemeinDataLayer>();
            return dal.GetAllNotizArt().ToList();
        }
        /// <summary>
        /// Liest alle NotizBuchungssatzkurzinfo für einen Datensatz aus
        /// </summary>
        /// <param name="buchungssatzIds">Liste der Buchungssatz-IDs</param>
        /// <returns>NotizBuchungssatzkurzinfo</returns>
        public List<NotizBuchungssatzPoco> GetAllNotizBuchungssatz(List<Guid> buchungssatzIds)
        {
            int MY_MAX_DAL_PAGESIZE = 250;  //Ideal wenn gleich oder kleiner als MAX_DAL_PAGESIZE in DAL_NotizArt.cs
            var remainingIds = new List<Guid>(buchungssatzIds);
            var result = new List<NotizBuchungssatzPoco>();

            if (buchungssatzIds.Count > 0)
            {
                PelriroAllgemeinDataLayer dal = _ServiceLocator.GetInstance<PelriroAllgemeinDataLayer>();

                do
                { //Du mußt aufsplitten, sonst knallt es bei sehr großen Zugriffsmengen. Ab einmalig 1000 Buchungssätzen knallt die Datenbank im Stack Overflow
                    var batchSize = Math.Min(MY_MAX_DAL_PAGESIZE, remainingIds.Count); //batchSize=der maximal einmalig zu verarbeitende Teilbetrag unter Berücksichtigung, daß das letzte Päckchen rein muß.
                    var batchIds = remainingIds.GetRange(0, batchSize).Select(x => x.ToInteger()).ToList();
                    result.AddRange(dal.GetAllNotizBuchungssatzByBusId(batchIds));
                    remainingIds.RemoveRange(0, batchSize);
                } while (remainingIds.Count > 0);

                // ============================ Ab hier alles Aufbereiten================================================
                // Holt alle definierten NotizArten (sind zwar alle immer vorhanden und defintiv max 4 plus Luft nach oben, aber die NotizArt soll Teil der Sammlung sein)
                // Die Standardmäßige Notiz muss drin sein
                // Die Notiz wird im nächsten Schritt höchstwahrscheinlich mit dem Wert aus NotizDefault aufgefüllt.
                // Eigentlich soll hier eine vollständige Sammlung für die Notizen entstehen.
                // Wir haben schon Hauptteil, jetzt kann man schön noch Endmontage machen
                var notizArten = GetAllNotizart();
                Parallel.ForEach(result, notiz =>
                {
                    if (notiz.Notiz == null)
                    {
                        var notizArt = notizArten.FirstOrDefault(x => x.idNotizArt == notiz.idNotizArt);
                        notiz.Notiz = notizArt.NotizDefault;
                    }
                });
            }

            return result;
        }
        /// <summary>
        /// Liest alle Kategorien aus
        /// </summary>
        /// <returns>Kategorien</returns>
        public List<KategoriePoco> GetAllKategorie()
        {
            PelriroAllgemeinDataLayer dal = _ServiceLocator.GetInstance<PelriroAllgemeinDataLayer>();
            return dal.GetAllKategorie().ToList();
        }

        /// <summary>
        /// Returns the version of PELRIRO 
        /// </summary>
        /// <returns>Version</returns>
        public VersionPoco GetDatabaseVersion()
        {
            return _ServiceLocator.GetInstance<VersionPoco>("Daltetec.Framework.Server.Core.DataAccess.DefaultDatabase");
        }
    }
}
