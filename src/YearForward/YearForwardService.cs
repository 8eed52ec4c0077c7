/*
 * Carries a company's period-bound data and its document structure from a source year into a
 * target year. YearForward validates the parameter and runs the company-data pass, the structure
 * pass, or both, as the flags in ForwardType select. Each pass is handed to the exception
 * manager's Process, and a change list is then published to clients. The data pass copies
 * period-scoped person, bank, municipality and fiscal-year records onto a new period. The
 * structure pass walks the document tree, filters and maps each item, writes new structure rows
 * with remapped parent ids and collects notifications. Most private members read the shared _Param
 * field, so YearForward must set it first.
 */
using Microsoft.Practices.Composite.Modularity;
using Microsoft.Practices.ServiceLocation;
using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;
using Daltetec.Framework.Shared.Core.AccessControl;
using Daltetec.Framework.Shared.Core.BasicServices;
using Daltetec.Framework.Shared.Core.BasicServices.Common;
using Daltetec.Framework.Shared.Core.BusinessEntities.Navigation;
using Daltetec.Framework.Shared.Core.SharedFunctions;
using Daltetec.Pelriro.Server.Core.OffenePostenStammdaten;
using Daltetec.Pelriro.Shared.Core.Allgemein;
using Daltetec.Pelriro.Shared.Core.OffenePosten;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Xml.Linq;

namespace Daltetec.Pelriro.Server.Modules.Allgemein.YearForward
{
    public class YearForwardService : IYearForwardService, IModuleServiceContract
    {
        /// <summary>
        /// Gives access to the structure-related operations: single-instance document checks,
        /// sort-index refresh, account mapping and KER references.
        /// </summary>
        private YearForwardDataLayer _YearForwardDataLayer;
        /// <summary>
        /// Main data layer for reading and writing the period-scoped records; every Vortrag method
        /// goes through it.
        /// </summary>
        private PelriroAllgemeinDataLayer _PelriroAllgemeinDataLayer;
        /// <summary>
        /// Holds the parameter of the running YearForward call. Validation, both passes,
        /// CheckRight, ScopeCategoryName and StructureItemCanForward read it from here instead of
        /// taking it as an argument.
        /// </summary>
        private YearForwardParam _Param;
        /// <summary>
        /// Base-currency code that VortragWirtschaftsjahr replaces with WJBasiswaehrungEUR when the
        /// new fiscal period ends on or after 1 January 2002.
        /// </summary>
        private const int WJBasiswaehrungDM = 0;
        private const int WJBasiswaehrungEUR = 1;
        /// <summary>
        /// Resource set that every ErrorInfo key and the error caption built in this class are
        /// looked up in.
        /// </summary>
        private const string YearForwardResourcesName = "Daltetec.Pelriro.Client.Modules.Allgemein.YearForward.YearForwardResources";
        /// <summary>
        /// Set by InitializeOp after the OffenePosten module has been loaded, so the module is
        /// loaded at most once per service instance.
        /// </summary>
        private bool _OpModuleLoaded;
        /// <summary>
        /// Resolved lazily by InitializeOp; it stays null until UpdateKuLiefZeit reaches the
        /// current-year case.
        /// </summary>
        private IOffenePostenStammdatenDataLayer _OpDataLayer;

        private ITimeoutSettings _TimeoutSettings;

        protected IServiceLocator _ServiceLocator { get; private set; }
        private IExceptionManager _ExceptionManager { get; set; }

        /// <summary>
        /// Resolves the two data layers and the exception manager once. The OffenePosten data layer
        /// is left for InitializeOp to resolve.
        /// </summary>
        public YearForwardService(IServiceLocator serviceLocator)
        {
            _ServiceLocator = serviceLocator;
            _PelriroAllgemeinDataLayer = _ServiceLocator.GetInstance<PelriroAllgemeinDataLayer>();
            _YearForwardDataLayer = _ServiceLocator.GetInstance<YearForwardDataLayer>();
            _ExceptionManager = _ServiceLocator.GetInstance<IExceptionManager>();
        }

        /// <summary>
        /// Entry point. The data pass runs before the structure pass. For Firma and Kanzlei the
        /// structure pass requires a MandantZeit in the target year, and when both flags are set
        /// the data pass is what creates it in the same call.
        /// </summary>
        public void YearForward(YearForwardParam parameter)
        {
            // Must be assigned before ValidateParameter, which reads the field rather than the
            // argument.
            _Param = parameter;

            // Throws an InvalidParameters fault before any database work, so nothing is published
            // for an invalid request.
            ValidateParameter();

            List<YearForwardNotificationPoco> notificationList = null;

            // Only companies of type Firma or Kanzlei get here with this flag, because
            // ValidateParameter rejects CompanyData together with Sonstig.
            if (_Param.ForwardType.HasFlag(YearForwardType.CompanyData))
            {
                _ExceptionManager.Process(() =>
                {
                    YearForwardData();
                });
            }

            if (_Param.ForwardType.HasFlag(YearForwardType.Structure))
            {
                // The typed null gives Process its generic result type. notificationList keeps
                // whatever Process returns and can stay null, which the check further down allows
                // for.
                notificationList = _ExceptionManager.Process(() =>
                   {
                       return YearForwardStructure();
                   }, (List<YearForwardNotificationPoco>)null);
            }

            // start client task
            var changes = new List<ChangeInfo>();
            // Reused for both entries. Each entry is keyed by the company id, so clients can route
            // it to the open company.
            ChangeInfo changeInfo = null;

            ///////////////Setup time Structure//////////////////////////////////////
            changeInfo = new ChangeInfo
            {
                ChangeKind = ChangeKind.Created,
                Ids = new List<IdInfo>(new[]{
                        new IdInfo(() => parameter.CompanyId)})
            };
            // The first entry is always added, whether or not either pass did any work, and
            // carries the whole parameter as its payload.
            changeInfo.Serialize(parameter);
            changes.Add(changeInfo);

            ///////////////Send fail messages//////////////////////////////////////
            if (notificationList != null && notificationList.Count > 0)
            {
                changeInfo = new ChangeInfo
                {
                    ChangeKind = ChangeKind.Changed,
                    Ids = new List<IdInfo>(new[]{
                        new IdInfo(() => parameter.CompanyId)})
                };
                changeInfo.Serialize(notificationList);
                changes.Add(changeInfo);
            }

            // Publishes every entry on the YearForward topic in one call. The method returns
            // without awaiting delivery.
            _ServiceLocator.GetInstance<ITopicBasedClientManager>().PublishAsync("Daltetec.Pelriro.Shared.Core.Allgemein.YearForward", changes);
            // end client task            
        }

        /// <summary>
        /// Company-data pass. It creates the target period and MandantZeit and copies every
        /// period-scoped record of the company and its related persons, plus fiscal years and group
        /// data, within one ProcessWithinTransaction call.
        /// </summary>
        private void YearForwardData()
        {
            // Other company types have no MandantZeit rows, so the pass ends silently for them.
            if (_Param.CompanyType != PelriroCompanyType.Firma && _Param.CompanyType != PelriroCompanyType.Kanzlei) { return; }
            // An existing target year only logs a warning and returns instead of throwing. Running
            // the forward a second time therefore leaves the company data unchanged while the
            // structure pass can still run.
            if (_PelriroAllgemeinDataLayer.GetAllMandantZeitByPsIdAndYear(_Param.CompanyPsId.ToInteger(), _Param.TargetYear).FirstOrDefault() != null)
            {
                LoggingHelper.Write(TraceEventType.Warning, "Jahresvortrag der Firmendaten: Das angegebene Zieljahr {0} existiert bereits.", new object[] { _Param.TargetYear.ToString() });
                return;
            }

            // Stays 0 when no principal is available. The value is written as WJ_Mitarbeiter and
            // passed to the account and KER forwarding.
            int currentUserId = 0;
            IPrincipalCmc principal = _ServiceLocator.GetInstance<IPrincipalCmc>();
            if (principal != null && principal.CurrentPrincipal != null)
            {
                // The principal's first primary-key component is taken as the user id.
                currentUserId = ((IPrimaryKeyInfo<int>)principal.CurrentPrincipal)[0];
            }

            // The permission check comes after the cheap existence test, so a year that is already
            // forwarded only logs and never reports a denied right.
            if (!CheckRight(_Param.CompanyPsId)) { throw CreateErrorInfo(new ErrorInfo("YearForwardRightDenied", YearForwardResourcesName)).CreateFaultException(); }

            MandantZeitPoco mandantZeitSource = _PelriroAllgemeinDataLayer.GetAllMandantZeitByPsIdAndYear(_Param.CompanyPsId.ToInteger(), _Param.SourceYear).FirstOrDefault();
            // The source year must already have a MandantZeit, since every copy below reads from
            // its Zt_Id.
            if (mandantZeitSource == null) { throw CreateErrorInfo(new ErrorInfo("CompanyYearDoesNotExists", YearForwardResourcesName, new ErrorInfo(_Param.SourceYear.ToString()).AsEnumerable().ToList())).CreateFaultException(); }

            // All writes share the connection handed to this lambda, so they belong to one
            // transaction. The lambda returns true once every step has run.
            _ServiceLocator.GetInstance<IDatabaseConnectionsManager>().ProcessWithinTransaction(connection =>
            {
                /////// Create and Insert new MandantZeit
                ZeitraumPoco targetZeitraum = CreateNewZeitraum(connection, _Param.TargetYear);
                // The new MandantZeit must exist first, because every following step writes rows
                // that point at its Zt_Id.
                MandantZeitPoco targetMandantZeit = CreateNewMandantZeit(connection, mandantZeitSource, targetZeitraum);

                // Compares the new period with the company's current year. It runs before the
                // record copies, but it only touches the customer/supplier period row.
                UpdateKuLiefZeit(connection, targetMandantZeit, _Param.CompanyPsId.ToInteger());
                // Contacts, children and spouses also bring their own person-level records. The
                // company's own records are copied by the direct calls that follow, using the
                // company's PsId.
                VortragAnsprechpartnerZeit(connection, mandantZeitSource.Zt_Id, targetMandantZeit.Zt_Id);
                VortragPersonKommunikation(connection, mandantZeitSource.Zt_Id, targetMandantZeit.Zt_Id, _Param.CompanyPsId.ToInteger());
                VortragPersonAdresse(connection, mandantZeitSource.Zt_Id, targetMandantZeit.Zt_Id, _Param.CompanyPsId.ToInteger());
                VortragPersonBankkonto(connection, mandantZeitSource.Zt_Id, targetMandantZeit.Zt_Id, _Param.CompanyPsId.ToInteger());
                VortragPersonFinanzamt(connection, mandantZeitSource.Zt_Id, targetMandantZeit.Zt_Id, _Param.CompanyPsId.ToInteger());
                // The target year is passed so that children born after it are left out.
                VortragKindZeit(connection, mandantZeitSource.Zt_Id, targetMandantZeit.Zt_Id, _Param.TargetYear);
                VortragEhegatteZeit(connection, mandantZeitSource.Zt_Id, targetMandantZeit.Zt_Id);
                VortragPersonGemeinde(connection, mandantZeitSource.Zt_Id, targetMandantZeit.Zt_Id, _Param.CompanyPsId.ToInteger());
                _PelriroAllgemeinDataLayer.VortragOnlineKonten(connection, mandantZeitSource.Zt_Id, targetMandantZeit.Zt_Id);

                PersonWirtschaftsjahrPoco newWj = null;
                // Only the normal fiscal year's result is kept, because only it drives the group
                // data. The group year and plan year are forwarded for their side effects.
                newWj = VortragWirtschaftsjahr(connection, _Param.CompanyPsId.ToInteger(), _Param.SourceYear, _Param.TargetYear, WJType.Normal, currentUserId);
                VortragWirtschaftsjahr(connection, _Param.CompanyPsId.ToInteger(), _Param.SourceYear, _Param.TargetYear, WJType.Konzernjahr, currentUserId);
                VortragWirtschaftsjahr(connection, _Param.CompanyPsId.ToInteger(), _Param.SourceYear, _Param.TargetYear, WJType.Planjahr, currentUserId);
                // newWj is null when the target year is not after the source year or when the
                // source has no normal fiscal year. In either case the group data is left alone.
                if (newWj != null)
                {
                    VortragKonzerndaten(connection, newWj, currentUserId);
                }
                // Runs last, after all rows of the new year exist.
                _PelriroAllgemeinDataLayer.RefreshMandantenbrowser(connection, _Param.CompanyPsId.ToInteger());

                return true;
            });
        }

        /// <summary>
        /// For each group-company entry of the company, and each participation under it, makes sure
        /// a WJ-data row exists for the new fiscal period. When one is missing, the row with the
        /// latest start date is reused with the new period's dates. Example: rows for 2022 and 2023
        /// plus a new fiscal year for 2024 means the 2023 row is stored again with the 2024 dates
        /// and id 0.
        /// </summary>
        private void VortragKonzerndaten(IDatabaseConnection connection, PersonWirtschaftsjahrPoco newWj, int currentUserId)
        {
            if (newWj == null) { return; }

            KonzOrganGesPoco konzOrganGesTemplate = new KonzOrganGesPoco();
            // The filter value is the fiscal year's PS_Id as text, so only the company's own
            // entries are read.
            konzOrganGesTemplate.SetFilterValue(() => konzOrganGesTemplate.flMandant, newWj.PS_Id.ToString());
            IEnumerable<KonzOrganGesPoco> konzOrganGesList = _PelriroAllgemeinDataLayer.GetKonzOrganGesByTemplate(connection, konzOrganGesTemplate);
            if (konzOrganGesList != null)
            {
                konzOrganGesList.AllExecute((konzOrganGes) =>
                {
                    KonsBeteiligungPoco konsBeteiligungTemplate = new KonsBeteiligungPoco();
                    konsBeteiligungTemplate.SetFilterValue(() => konsBeteiligungTemplate.flKonzOrganGes, konzOrganGes.idKonzOrganGes.ToString());
                    IEnumerable<KonsBeteiligungPoco> konsBeteiligungList = _PelriroAllgemeinDataLayer.GetKonsBeteiligungByTemplate(connection, konsBeteiligungTemplate);
                    if (konsBeteiligungList != null)
                    {
                        konsBeteiligungList.AllExecute((konsBeteiligung) =>
                        {
                            KonsBetWjDatenPoco konsBetWjDatenTemplate = new KonsBetWjDatenPoco();
                            konsBetWjDatenTemplate.SetFilterValue(() => konsBetWjDatenTemplate.flKonsBeteiligung, konsBeteiligung.idKonsBeteiligung.ToString());
                            IEnumerable<KonsBetWjDatenPoco> konsBetWjDatenList = _PelriroAllgemeinDataLayer.GetKonsBetWjDatenByTemplate(connection, konsBetWjDatenTemplate);
                            if (konsBetWjDatenList != null)
                            {
                                KonsBetWjDatenPoco aktuellsteKonsBetWjDaten = null;
                                bool zeitraumExists = false;
                                // One pass does two jobs: it finds the row with the latest ddWjVon
                                // (the first one wins a tie) and it checks whether the new period
                                // is already present.
                                konsBetWjDatenList.AllExecute((konsBetWjDaten) =>
                                {
                                    if (aktuellsteKonsBetWjDaten == null || konsBetWjDaten.ddWjVon > aktuellsteKonsBetWjDaten.ddWjVon)
                                        aktuellsteKonsBetWjDaten = konsBetWjDaten;

                                    // Only the date parts are compared, and both bounds must
                                    // match. A row that overlaps the new period but has different
                                    // bounds does not count as existing.
                                    if (konsBetWjDaten.ddWjVon.Date == newWj.ZeitraumVon.Date && konsBetWjDaten.ddWjBis.Date == newWj.ZeitraumBis.Date)
                                        zeitraumExists = true;
                                });

                                // Nothing is written when the period already exists or when the
                                // participation has no WJ rows to copy from.
                                if (!zeitraumExists && aktuellsteKonsBetWjDaten != null)
                                {
                                    aktuellsteKonsBetWjDaten.ddWjVon = newWj.ZeitraumVon.Date;
                                    aktuellsteKonsBetWjDaten.ddWjBis = newWj.ZeitraumBis.Date;
                                    aktuellsteKonsBetWjDaten.idKonsBetWjDaten = 0;
                                    _PelriroAllgemeinDataLayer.InsertOrUpdateKonsBetWjDaten(connection, aktuellsteKonsBetWjDaten);
                                }
                            }
                        });
                    }
                });
            }
        }

        /// <summary>
        /// Structure pass. It validates the years and the right, works out the target period, then
        /// copies every forwardable structure item inside one ProcessWithinTransaction call. It
        /// returns the collected notifications, or null for company types it does not handle.
        /// </summary>
        private List<YearForwardNotificationPoco> YearForwardStructure()
        {
            List<YearForwardNotificationPoco> notificationList = new List<YearForwardNotificationPoco>();

            // Which table proves that the source year exists depends on the type: MandantZeit for
            // Firma and Kanzlei, the structure period for Sonstig.
            if (_Param.CompanyType == PelriroCompanyType.Firma || _Param.CompanyType == PelriroCompanyType.Kanzlei)
            {
                if (_PelriroAllgemeinDataLayer.GetAllMandantZeitByPsIdAndYear(_Param.CompanyPsId.ToInteger(), _Param.SourceYear).FirstOrDefault() == null)
                {
                    throw CreateErrorInfo(new ErrorInfo("CompanyYearDoesNotExists", YearForwardResourcesName, new ErrorInfo(_Param.SourceYear.ToString()).AsEnumerable().ToList())).CreateFaultException();
                }
            }
            else if (_Param.CompanyType == PelriroCompanyType.Sonstig)
            {
                if (_PelriroAllgemeinDataLayer.GetAktenstrukturZeitraum(_Param.CompanyPsId.ToInteger(), _Param.SourceYear).FirstOrDefault() == null)
                {
                    throw CreateErrorInfo(new ErrorInfo("CompanyYearDoesNotExists", YearForwardResourcesName, new ErrorInfo(_Param.SourceYear.ToString()).AsEnumerable().ToList())).CreateFaultException();
                }
            }
            else
            {
                // Unknown company types produce neither work nor notifications, and YearForward
                // treats the null like an empty list.
                return null;
            }

            IPrincipalCmc principal = _ServiceLocator.GetInstance<IPrincipalCmc>();
            // Unlike the data pass, this pass expects a current principal to be present. The id
            // read here is not used further in this method.
            int currentUserId = ((IPrimaryKeyInfo<int>)principal.CurrentPrincipal)[0];

            if (!CheckRight(_Param.CompanyPsId)) { throw CreateErrorInfo(new ErrorInfo("YearForwardRightDenied", YearForwardResourcesName)).CreateFaultException(); }


            // The target structure year is looked up by CompanyId, not by CompanyPsId. Any
            // existing target structure stops the pass with CompanyTargetYearExists, so structures
            // are never forwarded twice.
            ZeitraumPoco CheckForExistingTargetZeitraum = _PelriroAllgemeinDataLayer.GetAktenstrukturZeitraumByAktIdAndYear(_Param.CompanyId.ToInteger(), _Param.TargetYear).FirstOrDefault();
            if (CheckForExistingTargetZeitraum != null) { throw CreateErrorInfo(new ErrorInfo("CompanyTargetYearExists", YearForwardResourcesName, new ErrorInfo(_Param.TargetYear.ToString()).AsEnumerable().ToList())).CreateFaultException(); }

            ZeitraumPoco targetZeitraum = null;
            // Firma and Kanzlei reuse the target MandantZeit's period id. A missing target
            // MandantZeit throws CompanyDataDoesNotExists, so for these types the company data has
            // to be forwarded first, either earlier or in the same call.
            if (_Param.CompanyType == PelriroCompanyType.Firma || _Param.CompanyType == PelriroCompanyType.Kanzlei)
            {
                MandantZeitPoco targetMandantZeit = _PelriroAllgemeinDataLayer.GetAllMandantZeitByPsIdAndYear(_Param.CompanyPsId.ToInteger(), _Param.TargetYear).FirstOrDefault();
                if (targetMandantZeit == null) { throw CreateErrorInfo(new ErrorInfo("CompanyDataDoesNotExists", YearForwardResourcesName, new ErrorInfo(_Param.TargetYear.ToString()).AsEnumerable().ToList())).CreateFaultException(); }
                targetZeitraum = new ZeitraumPoco() { Zt_Id = targetMandantZeit.Zt_Id };
            }
            else if (_Param.CompanyType == PelriroCompanyType.Sonstig)
            {
                // For Sonstig the target period can be missing at this point. It is then created
                // inside the transaction.
                targetZeitraum = _PelriroAllgemeinDataLayer.GetAktenstrukturZeitraum(_Param.CompanyPsId.ToInteger(), _Param.TargetYear).FirstOrDefault();
            }
            else
            {
                return null;
            }

            _ServiceLocator.GetInstance<IDatabaseConnectionsManager>().ProcessWithinTransaction(connection =>
            {
                /////// Create and Insert new Aktenstrukne
                IEnumerable<AktenstrukturPoco> aktenstrukturListValue = _PelriroAllgemeinDataLayer.GetAllAktenstruktur(connection, _Param.CompanyId.ToInteger(), _Param.SourceYear);
                // A source year without any structure rows throws inside the transaction, before
                // anything has been written.
                if (aktenstrukturListValue == null || aktenstrukturListValue.Count() == 0) { throw CreateErrorInfo(new ErrorInfo("SourceStruktureDoesNotExists", YearForwardResourcesName, new ErrorInfo(_Param.SourceYear.ToString()).AsEnumerable().ToList())).CreateFaultException(); }

                List<DocumentPoco> allItems = new List<DocumentPoco>();
                IPelriroService pelriroService = _ServiceLocator.GetInstance<IPelriroService>();
                // The tree from the service is flattened in pre-order, so every parent comes
                // before its children. The parent-id remapping below depends on that order.
                DocumentPoco structure = pelriroService.GetDocumentStructure(_Param.CompanyPsId, _Param.SourceYear);
                if (structure != null)
                {
                    GetAllStructureItems(structure, ref allItems);
                }
                // ToDictionary throws if two source rows share an AS_Id. Items in the tree are
                // matched to their source rows through this key.
                Dictionary<int, AktenstrukturPoco> aktenstrukturIds = aktenstrukturListValue.ToDictionary(ap => ap.AS_Id);
                // Maps each forwarded source AS_Id to the new row's AS_Id, so children can be
                // attached to their new parents.
                Dictionary<int, int?> tempNewParentIds = new Dictionary<int, int?>();

                if (_Param.CompanyType == PelriroCompanyType.Sonstig && targetZeitraum == null)
                {
                    targetZeitraum = CreateNewZeitraum(connection, _Param.TargetYear);
                }

                // Loads the template validity and replacement entries for the two years and the
                // company type. They decide whether each item is replaced, copied or skipped.
                DokVGueltigkeit dokvPr = new DokVGueltigkeit(_PelriroAllgemeinDataLayer.GetAllDokVGueltigkeitWithDokumentvorlage(connection, _Param.SourceYear, _Param.TargetYear, (int)_Param.CompanyType).ToList(), _Param);

                foreach (DocumentPoco item in allItems)
                {
                    int documentId = 0;

                    // Items without a folder-structure id keep documentId 0 and are never
                    // forwarded, and so are ids that have no source structure row.
                    if (item.IdFolderStructure != Guid.Empty)
                    {
                        documentId = item.IdFolderStructure.ToInteger();
                    }

                    if (documentId != 0 && aktenstrukturIds.ContainsKey(documentId))
                    {
                        AktenstrukturPoco oldPoco = aktenstrukturIds[documentId];

                        // check application specific conditions
                        if (StructureItemCanForward(oldPoco))
                        {
                            // A null result means the item's template entry is not replaced by the
                            // target year, and the item is not forwarded.
                            AktenstrukturPoco newPoco = dokvPr.ReplaceOrCreateAktenstrukturPoco(oldPoco);
                            if (newPoco == null) { continue; }

                            newPoco.AS_Id = (int)_PelriroAllgemeinDataLayer.GetLookupIdAktenstruktur(connection, false).Value;
                            newPoco.Zt_Id = targetZeitraum.Zt_Id;

                            // Add throws if the same source row shows up twice in the flattened
                            // tree.
                            tempNewParentIds.Add(oldPoco.AS_Id, newPoco.AS_Id);

                            // The parent is remapped only when it was forwarded earlier in this
                            // loop. Otherwise AS_ParentId stays as
                            // ReplaceOrCreateAktenstrukturPoco left it.
                            if (oldPoco.AS_ParentId != null && tempNewParentIds.ContainsKey((int)oldPoco.AS_ParentId))
                            {
                                newPoco.AS_ParentId = (int)tempNewParentIds[(int)oldPoco.AS_ParentId];
                            }

                            ////Replace Properties
                            if ((oldPoco.DI_Id != null) && (oldPoco.DI_DocInfo != null))
                            {
                                // This branch also overwrites properties that the
                                // template-replacement step may already have set.
                                newPoco.dmProperties = YearForwardHelper.RemoveProperties(oldPoco.DI_DocInfo);
                                newPoco.dmProperties = YearForwardHelper.RemovePropertiesApp(newPoco.dmProperties, oldPoco.App_Id.Value, oldPoco.DokV_Key.Value, _Param.TargetYear);
                                newPoco.DI_Id = null;
                            }

                            // Also catches a null from a failed XML parse above, so an unparsable
                            // DocInfo falls back to the next source.
                            if (newPoco.dmProperties.IsNullOrEmpty() && !oldPoco.dmProperties.IsNullOrEmpty())
                            {
                                newPoco.dmProperties = YearForwardHelper.RemoveProperties(oldPoco.dmProperties);
                                newPoco.dmProperties = YearForwardHelper.RemovePropertiesApp(newPoco.dmProperties, oldPoco.App_Id.Value, oldPoco.DokV_Key.Value, _Param.TargetYear);
                            }
                            if (newPoco.dmProperties.IsNullOrEmpty() && !oldPoco.DokV_PropString.IsNullOrEmpty())
                            {
                                newPoco.dmProperties = YearForwardHelper.RemoveProperties(oldPoco.DokV_PropString);
                                newPoco.dmProperties = YearForwardHelper.RemovePropertiesApp(newPoco.dmProperties, oldPoco.App_Id.Value, oldPoco.DokV_Key.Value, _Param.TargetYear);
                            }

                            // replace year strings in structure title
                            if (oldPoco.DI_Id == null && oldPoco.DokV_Id == null && oldPoco.App_Id == null)
                            {
                                if (oldPoco.AS_Text.ToUpper().CompareTo(_Param.SourceYear.ToString().ToUpper()) == 0)
                                {
                                    newPoco.AS_Text = _Param.TargetYear.ToString();
                                }
                            }

                            // forward notifications
                            if (YearForwardHelper.HasForwardNotification(newPoco.dlNotifyOnAction) && oldPoco.DI_Id != null)
                            {
                                notificationList.Add(new YearForwardNotificationPoco()
                                {
                                    CompanyPsId = _Param.CompanyPsId.ToInteger(),
                                    DocumentIdOld = Convert.ToInt32(oldPoco.DI_Id),
                                    DocumentTemplateId = Convert.ToInt32(oldPoco.DokV_Id),
                                    DocumentTemplateKey = Convert.ToInt32(oldPoco.DokV_Key),
                                    ApplicationId = Convert.ToInt32(oldPoco.App_Id),
                                    PropertyString = oldPoco.DI_DocInfo,
                                    StructureIdNew = newPoco.AS_Id,
                                    TimeIdNew = Convert.ToInt32(newPoco.Zt_Id),
                                    YearFrom = _Param.SourceYear,
                                    YearTo = _Param.TargetYear,
                                });
                            }

                            // replace links
                            if (oldPoco.ReleaseType == (int)AktenstrukturWechselType.AnDerVeT)
                            {
                                var links = _PelriroAllgemeinDataLayer.GetAllAktenstrukturByReleaseAndTimeId(connection, oldPoco.ReleaseId, newPoco.Zt_Id, (int)AktenstrukturWechselType.ImWirkJ1).FirstOrDefault();
                                if (links != null)
                                {
                                    if (links.DI_Id != null)
                                        newPoco.DI_Id = links.DI_Id;
                                    else if (oldPoco.AS_LinkSourceId != null)
                                        newPoco.AS_LinkSourceId = links.AS_Id;
                                }
                                else if (oldPoco.AS_LinkSourceId != null)
                                {
                                    newPoco.AS_LinkSourceId = null;
                                }
                            }

                            newPoco = _PelriroAllgemeinDataLayer.InsertOrUpdateAktenstruktur(connection, newPoco);
                        }
                    }
                }

                // Both run after every row of the target year has been inserted, so they see the
                // complete new structure.
                _YearForwardDataLayer.CheckSingleInstanceDokumente(connection, _Param.CompanyId.ToInteger(), _Param.TargetYear);
                _YearForwardDataLayer.RefreshStructureSortIndex(connection, _Param.CompanyId.ToInteger());

                return true;
            });
            return notificationList;
        }

        /// <summary>
        /// Collects the node and all its descendants in pre-order. Every node's Children must be
        /// non-null, because foreach throws on null.
        /// </summary>
        private void GetAllStructureItems(DocumentPoco parent, ref List<DocumentPoco> documents)
        {
            documents.Add(parent);
            foreach (DocumentPoco child in parent.Children)
            {
                GetAllStructureItems(child, ref documents);
            }
        }

        /// <summary>
        /// Example: targetYear 2024 creates a period from 2024-01-01 to 2024-12-31.
        /// </summary>
        private ZeitraumPoco CreateNewZeitraum(IDatabaseConnection connection, int targetYear)
        {
            return CreateNewZeitraum(connection, new DateTime(targetYear, 1, 1), new DateTime(targetYear, 12, 31));
        }

        /// <summary>
        /// Takes a fresh id from the period lookup, then stores the new period. Callers use the
        /// returned object's Zt_Id.
        /// </summary>
        private ZeitraumPoco CreateNewZeitraum(IDatabaseConnection connection, DateTime from, DateTime to)
        {
            int lookupId = _PelriroAllgemeinDataLayer.GetLookupIdZeitraum(connection, false).Value;
            var targetZeitraum = new ZeitraumPoco()
            {
                Zt_Von = from,
                Zt_Bis = to,
                Zt_Id = lookupId
            };

            return _PelriroAllgemeinDataLayer.InsertOrUpdateZeitraum(connection, targetZeitraum);
        }

        /// <summary>
        /// Works on a copy of the source MandantZeit, not the source object itself. dbCurrentYear
        /// and diYear are flagged as not valid before storing, and the copy is moved to the target
        /// period.
        /// </summary>
        private MandantZeitPoco CreateNewMandantZeit(IDatabaseConnection connection, MandantZeitPoco mandantZeitSource, ZeitraumPoco targetZeitraum)
        {
            MandantZeitPoco mandantZeitTarget = mandantZeitSource.DeepCopy() as MandantZeitPoco;
            mandantZeitTarget.SetIsValid(() => mandantZeitTarget.dbCurrentYear, false);
            mandantZeitTarget.SetIsValid(() => mandantZeitTarget.diYear, false);
            mandantZeitTarget.Zt_Id = targetZeitraum.Zt_Id;

            return _PelriroAllgemeinDataLayer.InsertOrUpdateMandantZeit(connection, mandantZeitTarget);
        }

        /// <summary>
        /// The customer/supplier period row is updated only when the new period is the company's
        /// current year. Any other target year leaves it untouched.
        /// </summary>
        private void UpdateKuLiefZeit(IDatabaseConnection connection, MandantZeitPoco mandantZeitTarget, int companyId)
        {
            MandantZeitPoco mandantZeitCurrentYear = _PelriroAllgemeinDataLayer.GetMandantZeitCurrentYearByPsId(connection, companyId);
            if (mandantZeitCurrentYear == null || mandantZeitCurrentYear.Zt_Id != mandantZeitTarget.Zt_Id)
            {
                // Only replace kuliefzeit for the current company year
                return;
            }

            InitializeOp();

            KuLiefZeitPoco kuLiefZeitCurrentYear = _OpDataLayer.GetAllKuLiefZeitByPl_Id(connection, mandantZeitTarget.Pl_Id).FirstOrDefault();
            if (kuLiefZeitCurrentYear != null)
            {
                _PelriroAllgemeinDataLayer.UpdateKuLief_Zeit(connection, kuLiefZeitCurrentYear, mandantZeitTarget);
            }
        }

        /// <summary>
        /// The OffenePosten module is loaded before its data layer is resolved. Both steps are
        /// guarded, so only the first call does any work.
        /// </summary>
        private void InitializeOp()
        {
            if (!_OpModuleLoaded)
            {
                var service = _ServiceLocator.GetInstance<IModuleManager>();
                service.LoadModule("Daltetec.Pelriro.Shared.Core.OffenePosten");
                _OpModuleLoaded = true;
            }

            if (_OpDataLayer == null)
            {
                _OpDataLayer = _ServiceLocator.GetInstance<IOffenePostenStammdatenDataLayer>();
            }
        }

        /// <summary>
        /// Each contact is moved to the target period and stored, and that contact's own
        /// communication records for the source period are copied as well.
        /// </summary>
        private void VortragAnsprechpartnerZeit(IDatabaseConnection connection, int zeitIdSource, int zeitIdTarget)
        {
            foreach (AnsprechpartnerZeitPoco ansprechpartnerZeit in _PelriroAllgemeinDataLayer.GetAllAnsprechpartnerZeitByZt_Id(connection, zeitIdSource))
            {
                ansprechpartnerZeit.Zt_Id = zeitIdTarget;
                _PelriroAllgemeinDataLayer.InsertOrUpdateAnsprechpartnerZeit(connection, ansprechpartnerZeit);
                VortragPersonKommunikation(connection, zeitIdSource, zeitIdTarget, ansprechpartnerZeit.Ps_Id);
            }
        }

        /// <summary>
        /// For each spouse, stores the spouse's period row and copies the spouse's communication,
        /// address, bank account and tax-office records.
        /// </summary>
        private void VortragEhegatteZeit(IDatabaseConnection connection, int zeitIdSource, int zeitIdTarget)
        {
            foreach (LAPZeitPoco ehegatteZeit in _PelriroAllgemeinDataLayer.GetAllEhegatteZeitByZt_Id(connection, zeitIdSource))
            {
                ehegatteZeit.Zt_Id = zeitIdTarget;
                _PelriroAllgemeinDataLayer.InsertOrUpdateLAPZeit(connection, ehegatteZeit);
                VortragPersonKommunikation(connection, zeitIdSource, zeitIdTarget, ehegatteZeit.Ps_Id);
                VortragPersonAdresse(connection, zeitIdSource, zeitIdTarget, ehegatteZeit.Ps_Id);
                VortragPersonBankkonto(connection, zeitIdSource, zeitIdTarget, ehegatteZeit.Ps_Id);
                VortragPersonFinanzamt(connection, zeitIdSource, zeitIdTarget, ehegatteZeit.Ps_Id);
            }
        }

        /// <summary>
        /// Children born after the target year are left out, and children without a birth date are
        /// always forwarded. Example: for target year 2024, a child born in 2025 is skipped and one
        /// born in 2024 is forwarded.
        /// </summary>
        private void VortragKindZeit(IDatabaseConnection connection, int zeitIdSource, int zeitIdTarget, int targetYear)
        {
            foreach (KindZeitPoco kindZeit in _PelriroAllgemeinDataLayer.GetAllKindZeitByZt_Id(connection, zeitIdSource))
            {
                if (kindZeit.Ps_GebDat == null || targetYear >= Convert.ToDateTime(kindZeit.Ps_GebDat).Year)
                {
                    kindZeit.Zt_Id = zeitIdTarget;
                    _PelriroAllgemeinDataLayer.InsertOrUpdateKindZeit(connection, kindZeit);
                    VortragPersonKommunikation(connection, zeitIdSource, zeitIdTarget, kindZeit.Ps_Id);
                    VortragPersonAdresse(connection, zeitIdSource, zeitIdTarget, kindZeit.Ps_Id);
                    VortragPersonBankkonto(connection, zeitIdSource, zeitIdTarget, kindZeit.Ps_Id);
                    VortragPersonFinanzamt(connection, zeitIdSource, zeitIdTarget, kindZeit.Ps_Id);
                }
            }
        }

        /// <summary>
        /// Each municipality row gets a new id. The source id is kept because the split rows are
        /// read by it. The split rows are copied onto the new id with their criterion and all four
        /// advance-payment values reset to 0.
        /// </summary>
        private void VortragPersonGemeinde(IDatabaseConnection connection, int zeitIdSource, int zeitIdTarget, int psId)
        {
            foreach (PersonGemeindePoco personGemeinde in _PelriroAllgemeinDataLayer.GetAllPersonGemeindeByPsIdAndZtId(connection, psId, zeitIdSource))
            {
                personGemeinde.Zt_Id = zeitIdTarget;
                int sourcePgId = personGemeinde.PG_Id;
                personGemeinde.PG_Id = _PelriroAllgemeinDataLayer.GetLookupIdPersonGemeinde(false).Value;
                PersonGemeindePoco retPersonGemeinde = _PelriroAllgemeinDataLayer.InsertOrUpdatePersonGemeinde(connection, personGemeinde);
                // Split rows are copied only when storing the municipality returned a row whose
                // new id can be referenced.
                if (retPersonGemeinde != null)
                {
                    IEnumerable<ZerlegungPoco> zerlegungList;
                    zerlegungList = _PelriroAllgemeinDataLayer.GetAllZerlegungByPG_Id(connection, sourcePgId);
                    foreach (ZerlegungPoco zerlegung in zerlegungList)
                    {
                        zerlegung.ZL_Id = _PelriroAllgemeinDataLayer.GetLookupIdZerlegung(false).Value;
                        zerlegung.PG_Id = retPersonGemeinde.PG_Id;
                        zerlegung.ZL_Kriterium = 0;
                        zerlegung.ZL_VZ_1 = 0;
                        zerlegung.ZL_VZ_2 = 0;
                        zerlegung.ZL_VZ_3 = 0;
                        zerlegung.ZL_VZ_4 = 0;
                        _PelriroAllgemeinDataLayer.InsertOrUpdateZerlegung(connection, zerlegung);
                    }
                }
            }
        }

        /// <summary>
        /// Each communication record of the person in the source period is stored again with the
        /// target period id.
        /// </summary>
        private void VortragPersonKommunikation(IDatabaseConnection connection, int zeitIdSource, int zeitIdTarget, int psId)
        {
            foreach (PersonKommunikationPoco personKommunikation in _PelriroAllgemeinDataLayer.GetAllPersonKommunikationByPsIdAndZtId(connection, psId, zeitIdSource))
            {
                personKommunikation.Zt_Id = zeitIdTarget;
                _PelriroAllgemeinDataLayer.InsertOrUpdatePersonKommunikation(connection, personKommunikation);
            }
        }

        /// <summary>
        /// Address rows are handled the same way as communication records: the period id is
        /// switched to the target, then the row is stored.
        /// </summary>
        private void VortragPersonAdresse(IDatabaseConnection connection, int zeitIdSource, int zeitIdTarget, int psId)
        {
            foreach (PersonAdressePoco personAdresse in _PelriroAllgemeinDataLayer.GetAllPersonAdresseByPsIdAndZtId(connection, psId, zeitIdSource))
            {
                personAdresse.Zt_Id = zeitIdTarget;
                _PelriroAllgemeinDataLayer.InsertOrUpdatePersonAdresse(connection, personAdresse);
            }
        }

        /// <summary>
        /// Tax-office rows follow the same period-switch pattern as addresses.
        /// </summary>
        private void VortragPersonFinanzamt(IDatabaseConnection connection, int zeitIdSource, int zeitIdTarget, int psId)
        {
            foreach (PersonFinanzamtPoco personFinanzamt in _PelriroAllgemeinDataLayer.GetAllPersonFinanzamtByPsIdAndZtId(connection, psId, zeitIdSource))
            {
                personFinanzamt.Zt_Id = zeitIdTarget;
                _PelriroAllgemeinDataLayer.InsertOrUpdatePersonFinanzamt(connection, personFinanzamt);
            }
        }

        /// <summary>
        /// Copies bank accounts in four ordered steps. First new account ids, recorded old to new,
        /// then mandates, then supplementary rows, then the person-account links for the target
        /// period. The later steps depend on the id map built in the first.
        /// </summary>
        private void VortragPersonBankkonto(IDatabaseConnection connection, int zeitIdSource, int zeitIdTarget, int psId)
        {
            Dictionary<int, int> tempIds = new Dictionary<int, int>();
            foreach (BankkontoPoco bankkonto in _PelriroAllgemeinDataLayer.GetAllBankkontoByPsIdAndZtId(connection, psId, zeitIdSource))
            {
                int newBankkntoID = (int)_PelriroAllgemeinDataLayer.GetLookupIdBankkonto(connection, false).Value;
                // Maps each source Bk_Id to its new id. Mandates, supplementary rows and person
                // links are all translated through this map.
                tempIds.Add(bankkonto.Bk_Id, newBankkntoID);
                bankkonto.Bk_Id = newBankkntoID;
                _PelriroAllgemeinDataLayer.InsertOrUpdateBankkonto(connection, bankkonto);
            }

            foreach (KeyValuePair<int, int> id in tempIds)
            {
                foreach (BankkontoMandatPoco bankkontoMandat in _PelriroAllgemeinDataLayer.GetAllBankkontoMandatByBk_Id(connection, id.Key))
                {
                    bankkontoMandat.Bk_Id = id.Value;
                    // ID is set to 0 on each mandate before storing; only Bk_Id points it at the
                    // new account.
                    bankkontoMandat.ID = 0;
                    _PelriroAllgemeinDataLayer.InsertOrUpdateBankkontoMandat(connection, bankkontoMandat);
                }
            }

            foreach (STMBKtoZusatzPoco stmBkto in _PelriroAllgemeinDataLayer.GetAllBankkontoZusatzByPsIdAndZtId(connection, psId, zeitIdSource))
            {
                int lookupId = _PelriroAllgemeinDataLayer.GetLookupIdSTMBKtoZusatz(connection).Value;
                // The indexer throws KeyNotFoundException when a supplementary row refers to an
                // account that is not among the person's source-period accounts.
                int retValue = tempIds[stmBkto.BKZ_Bk_Id];

                stmBkto.BKZ_Bk_Id = retValue;
                stmBkto.BKZ_Id = lookupId;
                _PelriroAllgemeinDataLayer.InsertOrUpdateSTMBKtoZusatz(connection, stmBkto);
            }

            // Accounts are tied to the person and the target period only through these link rows.
            foreach (KeyValuePair<int, int> id in tempIds)
            {
                PersonBankkontoPoco perBk = new PersonBankkontoPoco() { Bk_Id = id.Value, Ps_Id = psId, Zt_Id = zeitIdTarget };
                _PelriroAllgemeinDataLayer.InsertOrUpdatePersonBankkonto(connection, perBk);
            }

            tempIds = null;
        }

        /// <summary>
        /// Creates the fiscal year of the given type for the target year, or returns the one that
        /// already exists for the computed period. Returns null when the target year is not after
        /// the source year or the source has no fiscal year of that type.
        /// </summary>
        private PersonWirtschaftsjahrPoco VortragWirtschaftsjahr(IDatabaseConnection connection, int companyId, int sourceYear, int targetYear, WJType wjTyp, int currentUserId)
        {
            if (targetYear <= sourceYear) { return null; }

            PersonWirtschaftsjahrPoco sourceWjPoco = _PelriroAllgemeinDataLayer.GetAllWirtschaftsjahrWithZeitraum(connection, companyId, (int)wjTyp, sourceYear).FirstOrDefault();
            if (sourceWjPoco == null) { return null; }

            PersonWirtschaftsjahrPoco targetWjPoco = sourceWjPoco.DeepCopy() as PersonWirtschaftsjahrPoco;

            //Calculate the new time period
            DateTime zeitraumVon = targetWjPoco.ZeitraumVon;
            DateTime zeitraumBis = targetWjPoco.ZeitraumBis;
            int yearDiff = targetYear - sourceYear;
            // A full year runs from a start date to the day before the same date one year later.
            // Such a period is shifted whole, and an end on 28 February becomes 29 February in a
            // leap year. Example: 2022-03-01 to 2023-02-28 with yearDiff 1 gives 2023-03-01 to
            // 2024-02-29.
            if (targetWjPoco.ZeitraumVon.AddYears(1).AddDays(-1) == targetWjPoco.ZeitraumBis)
            {
                zeitraumVon = targetWjPoco.ZeitraumVon.AddYears(yearDiff);
                zeitraumBis = targetWjPoco.ZeitraumBis.AddYears(yearDiff);
                if (zeitraumBis.Month == 2 && zeitraumBis.Day == 28 && DateTime.IsLeapYear(zeitraumBis.Year))
                    zeitraumBis = zeitraumBis.AddDays(1);
            }
            else
            {
                // Short or long periods restart on the day after the old end, shifted by yearDiff
                // - 1 years, rounded up to the next first of a month and lasting twelve months.
                // Example: an end of 2023-06-15 with yearDiff 1 gives 2023-07-01 to 2024-06-30.
                zeitraumVon = targetWjPoco.ZeitraumBis.AddYears(yearDiff - 1).AddDays(1);
                if (zeitraumVon.Day != 1)
                {
                    zeitraumVon = new DateTime(zeitraumVon.Year, zeitraumVon.Month, 1).AddMonths(1);
                    zeitraumBis = zeitraumVon.AddYears(1).AddDays(-1);
                }
                zeitraumBis = zeitraumVon.AddYears(1).AddDays(-1);
            }

            // check if wirtschaftsjahr exists
            PersonWirtschaftsjahrPoco newWjPoco = null;
            // Plan years are matched on their description as well as their period, since several
            // of them may cover the same dates.
            if (wjTyp == WJType.Planjahr)
                // falls das Bezeichnungsfeld entfernt wird, kann der 3. Parameter rausgeworfen werden
                // deshalb wurde der Aufruf erweitert
                newWjPoco = _PelriroAllgemeinDataLayer.GetWirtschaftsjahrWithZeitraum(connection, companyId, (int)wjTyp, zeitraumVon, zeitraumBis, targetWjPoco.WJ_Bezeichnung);
            else
                newWjPoco = _PelriroAllgemeinDataLayer.GetWirtschaftsjahrWithZeitraum(connection, companyId, (int)wjTyp, zeitraumVon, zeitraumBis);

            // An existing fiscal year is returned without creating a new one or copying FiBu data,
            // so the caller can still forward group data against it.
            if (newWjPoco != null)
            {
                return newWjPoco;
            }

            // Update der Basiswährung beim Vortrag von Wirtschaftsjahren
            if (targetWjPoco.WJ_Basis == WJBasiswaehrungDM && zeitraumBis >= new DateTime(2002, 1, 1))
                targetWjPoco.WJ_Basis = WJBasiswaehrungEUR;

            // The copy is stamped with the current time and the user, and gets a fresh id and a
            // newly created period.
            targetWjPoco.WJ_Datum = DateTime.Now;
            targetWjPoco.WJ_Mitarbeiter = currentUserId;
            targetWjPoco.WJ_Id = _PelriroAllgemeinDataLayer.GetLookupIdPersonWirtschaftsjahr(connection, false).Value;
            targetWjPoco.Zt_Id = CreateNewZeitraum(connection, zeitraumVon, zeitraumBis).Zt_Id;

            targetWjPoco = _PelriroAllgemeinDataLayer.InsertOrUpdatePersonWirtschaftsjahr(connection, targetWjPoco);
            // The period dates are set on the stored object because VortragFibuWirtschaftsjahr and
            // VortragKonzerndaten read them from it.
            targetWjPoco.ZeitraumVon = zeitraumVon;
            targetWjPoco.ZeitraumBis = zeitraumBis;


            VortragFibuWirtschaftsjahr(connection, sourceWjPoco, targetWjPoco);

            // Account mapping is forwarded only for the normal fiscal year. KER references are
            // forwarded for every type.
            if (wjTyp == WJType.Normal)
                _YearForwardDataLayer.VortragKontenzuordnung(connection, companyId, sourceWjPoco.Zt_Id, targetWjPoco.Zt_Id, currentUserId);

            _YearForwardDataLayer.VortragKERVerweise(connection, companyId, sourceWjPoco.WJ_Id, targetWjPoco.WJ_Id, currentUserId);

            return targetWjPoco;
        }

        /// <summary>
        /// Copies the source year's FiBu settings onto the new fiscal year. Nothing is done when
        /// the source has no FiBu row or the target already has one.
        /// </summary>
        private void VortragFibuWirtschaftsjahr(IDatabaseConnection connection, PersonWirtschaftsjahrPoco sourceWjPoco, PersonWirtschaftsjahrPoco targetWjPoco)
        {
            FiBuWirtschaftsjahrPoco sourceFibuWj = _PelriroAllgemeinDataLayer.GetAllFiBuWirtschaftsjahrByWj_Id(connection, sourceWjPoco.WJ_Id).FirstOrDefault();
            if (sourceFibuWj == null)
            {
                return;
            }

            FiBuWirtschaftsjahrPoco targetFibuWj = _PelriroAllgemeinDataLayer.GetAllFiBuWirtschaftsjahrByWj_Id(connection, targetWjPoco.WJ_Id).FirstOrDefault();
            if (targetFibuWj != null)
            {
                return;
            }

            targetFibuWj = sourceFibuWj.DeepCopy() as FiBuWirtschaftsjahrPoco;
            targetFibuWj.BWJId = default(int);
            targetFibuWj.WJ_Id = targetWjPoco.WJ_Id;

            // Sets the current month to the period's last month when the period has already ended,
            // and to 1 otherwise. Example: a period ending on 2023-12-31, forwarded in 2024, gets
            // 12.
            if (targetWjPoco.ZeitraumBis < DateTime.Now)
                targetFibuWj.BWJ_AktMonat = targetWjPoco.ZeitraumBis.Month;
            else
                targetFibuWj.BWJ_AktMonat = 1;

            _PelriroAllgemeinDataLayer.InsertOrUpdateFiBuWirtschaftsjahr(connection, targetFibuWj);
        }

        /// <summary>
        /// Asks access control whether the user may assign on the year-forward function resource.
        /// The scope category comes from the company type.
        /// </summary>
        private bool CheckRight(Guid companyId)
        {
            var action = AccessControlPermissions.PermissionAssign;
            var companyIdAccessControlClientQuery = companyId;
            var scopeType = "FunktionFirma";
            var resourceId = FunctionPermissionResourceIds.Jahresvortrag;

            return _ServiceLocator.GetInstance<IAccessControlCmc>().IsAccessAllowed(null, action, this.ScopeCategoryName, companyIdAccessControlClientQuery, scopeType, resourceId);
        }

        /// <summary>
        /// Maps the company type to the scope category used by CheckRight. None gives an empty
        /// string, but ValidateParameter has already rejected None.
        /// </summary>
        private string ScopeCategoryName
        {
            get
            {
                switch (_Param.CompanyType)
                {
                    case PelriroCompanyType.Firma:
                        return "Firma";
                    case PelriroCompanyType.Kanzlei:
                        return "Kanzlei";
                    case PelriroCompanyType.Sonstig:
                        return "SonstigeAkte";
                    default:
                        return string.Empty;
                }
            }
        }

        /// <summary>
        /// Decides whether a structure item is forwarded. Link items with a Neutral release are
        /// never forwarded. Items without a document are checked only when they are based on a
        /// template. Documents are checked against their non-forwardable flag, the SV dummy
        /// template and the two parameter switches.
        /// </summary>
        private bool StructureItemCanForward(AktenstrukturPoco item)
        {
            // do not replicate links without releases
            if (item.AS_Link.ToBool() && item.ReleaseType == (int)AktenstrukturWechselType.Neutral)
            {
                return false;
            }

            if (item.DI_Id == null)
            {
                // Plain folders, with neither a document nor a template, pass all checks.
                if (item.DokV_Id != null)
                {
                    if (!_Param.VortragSchriftverkehrDokumente && YearForwardHelper.IsSvDokument(item.App_Id, item.DokV_Key))
                    {
                        return false;
                    }

                    if (!_Param.VortragExterneDokumente && YearForwardHelper.IsExternalDokument(item.App_Id, item.DokV_Key))
                    {
                        return false;
                    }
                }
            }
            else
            {
                // step 1: no check at app and dokv key level
                if (item.DI_NichtVortragbar != null && Convert.ToBoolean(item.DI_NichtVortragbar))
                {
                    return false;
                }

                // step 2: check sv specific rules
                if (YearForwardHelper.IsSvApp(item.App_Id) && YearForwardHelper.IsDummyTemplate(item.DokV_Key))
                {
                    return false;
                }

                if (!_Param.VortragSchriftverkehrDokumente && YearForwardHelper.IsSvDokument(item.App_Id, item.DokV_Key))
                {
                    return false;
                }

                if (!_Param.VortragExterneDokumente && YearForwardHelper.IsExternalDokument(item.App_Id, item.DokV_Key))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Requires both ids, both years and both type fields to be set, and forbids CompanyData
        /// for Sonstig. The order of the two years is not checked here; VortragWirtschaftsjahr
        /// handles that case itself.
        /// </summary>
        private void ValidateParameter()
        {
            if (_Param == null || _Param.CompanyId == Guid.Empty || _Param.CompanyPsId == Guid.Empty
                || _Param.SourceYear == 0 || _Param.TargetYear == 0 || _Param.CompanyType == PelriroCompanyType.None
                || _Param.ForwardType == YearForwardType.None ||
                (_Param.ForwardType.HasFlag(YearForwardType.CompanyData) && _Param.CompanyType == PelriroCompanyType.Sonstig))
            {
                throw CreateErrorInfo(new ErrorInfo("InvalidParameters", YearForwardResourcesName)).CreateFaultException();
            }
        }

        /// <summary>
        /// Wraps at most one error under the YearForward dialog caption. A Default severity is
        /// raised to Exception on the passed object itself.
        /// </summary>
        private MultipleErrorInfo CreateErrorInfo(ErrorInfo err = null)
        {
            MultipleErrorInfo error = new MultipleErrorInfo();
            error.Errors = new List<ErrorInfo>();
            if (err != null)
            {
                if (err.Severity == ErrorInfoSeverity.Default) { err.Severity = ErrorInfoSeverity.Exception; }
                error.Errors.Add(err);
            }

            error.Caption = new ErrorInfo("YearForwardDialogTitle", YearForwardResourcesName);

            return error;
        }

        /// <summary>
        /// Stores the settings passed in by the host.
        /// </summary>
        public void SetTimeoutSettings(ITimeoutSettings settings)
        {
            _TimeoutSettings = settings;
        }

        #region private helpers

        /// <summary>
        /// Applies template replacement for the target year, looking entries up by application id
        /// and template key. The first matching entry is used.
        /// </summary>
        private class DokVGueltigkeit
        {
            private readonly List<DokVGueltigkeitPoco> _DokVList;
            private readonly YearForwardParam _Param;

            public DokVGueltigkeit(List<DokVGueltigkeitPoco> dokVList, YearForwardParam param)
            {
                _Param = param;
                _DokVList = dokVList;
            }

            /// <summary>
            /// No entry means a plain copy with its properties cleared, which the caller then
            /// refills. An entry whose replacement year lies between 1 and the target year yields a
            /// copy switched to the replacement template, with its properties. Any other entry
            /// returns null and the item is skipped. Example: replacement year 2024 with target
            /// 2024 switches the template; with target 2023 it returns null.
            /// </summary>
            public AktenstrukturPoco ReplaceOrCreateAktenstrukturPoco(AktenstrukturPoco oldPoco)
            {
                AktenstrukturPoco newPoco = null;
                DokVGueltigkeitPoco dokVGueltigkeit = _DokVList.FirstOrDefault(item => item.flIDApp == oldPoco.App_Id && item.dlDokVKey == oldPoco.DokV_Key);

                if (dokVGueltigkeit != null)
                {
                    if (dokVGueltigkeit.dlYearReplaced <= _Param.TargetYear && dokVGueltigkeit.dlYearReplaced > 0)
                    {
                        newPoco = oldPoco.DeepCopy() as AktenstrukturPoco;
                        newPoco.App_Id = dokVGueltigkeit.DokV_App_Id;
                        newPoco.DokV_Key = dokVGueltigkeit.DokV_Key;
                        newPoco.DokV_Id = dokVGueltigkeit.flIDDokVReplace;
                        newPoco.AS_Text = dokVGueltigkeit.DokV_Titel;
                        newPoco.Reg_Id = dokVGueltigkeit.DokV_Reg_Id;

                        newPoco.dmProperties = YearForwardHelper.RemoveProperties(dokVGueltigkeit.DokV_PropString);
                        newPoco.dmProperties = YearForwardHelper.RemovePropertiesApp(newPoco.dmProperties, (int)dokVGueltigkeit.DokV_App_Id, (int)dokVGueltigkeit.DokV_Key, _Param.TargetYear);

                        // The replaced item no longer points at the old document.
                        newPoco.DI_Id = null;
                    }
                }
                else
                {
                    newPoco = oldPoco.DeepCopy() as AktenstrukturPoco;
                    newPoco.dmProperties = null;
                }

                return newPoco;
            }
        }

        /// <summary>
        /// Classification of applications and templates, and XML property cleanup, for the
        /// structure pass.
        /// </summary>
        private static class YearForwardHelper
        {
            private const int UI_glID_SV = 11;
            private const int UI_glID_WEB = 1000;

            private const int SV_glDOKVORL_WORD_WITH_BILBERPROPERTIES = -4;
            private const int SV_glDOKVORL_WORD = -1;
            private const int SV_glDOKVORL_EXCEL = -2;
            private const int SV_glDOKVORL_POWERPOINT = -9;
            private const int SV_glDOKVORL_EXTERNAL = 100;
            private const int UI_glDOKV_KEY_DUMMY_SV = 1;

            private const int UI_glNOTIFY_AKTENVORTRAG = 8;

            //Für alle Anwendungen... 
            private static readonly string[] ElementsToDelete = new string[] {
                "byWaehrung", "lWJId", "lJahr", "byWJMonat", "dtAbholung", "dtBisBelegDatum", "dtBisFallDatum", "dtBisMonat", 
                "dtBisReDatum", "dtBisSkDatum", "dtBisZahlDatum", "dtVonBuchDatum", "pdtEndedatum", "dtGebuchtBisDatum", 
                "pdtStichdatum", "dtVerbuchDatum", "dtVonBelegDatum", "dtVonDatum", "dtVonFallDatum", "dtVonReDatum", "dtVonSkDatum",
                "dtVonZahlDatum", "dtWJBeginnDatum", "dtWJEndeDatum", "dtZahlbarBisDatum", "dtZahlDatum", "lWJJahr", "sStatusDatum",
                "sAusgabewaehrung", "dtAuswErstellBilanzArt", "dtBuchzeitraum", "lKrId", "psMandanten", "sKumMandanten", "OptVZ",
                "OPTUVAMonat", "OptKumMandanten", "dtMahnDatum", "dtVonFall", "dtBisFall", "dtVonRech", "dtBisRech", "dtVonMahndatum",
                "dtBisMahndatum", "dtVonBeleg", "dtBisBeleg", "dtBisBuchDatum", "sSTICHTAG", "lANGABENBEWERTUNG", "lANGABENGESELLSCHAFT", 
                "lANGABENERGAENZUNG", "chkBewEigAnt", "chkGemWertOhneGF", "lMonatAnm", "lMonatAStb", "bGeaenderteAnmeldung", "sWJVonBis",
                "lWjIndex", "lStbZeitraum", "lStbStillZeitraum", "lStbIndex", "lStbStillIndex", "sZahltag", "bPrintAll", "sSVRGUID"
            };

            #region jobs appspecific

            /// <summary>
            /// Rule removing one named property for one application and template key within a range
            /// of years.
            /// </summary>
            private class AppRemoveProp
            {
                public int AppId { get; set; }
                public int DokvKey { get; set; }
                public int JahrVon { get; set; }
                public int JahrBis { get; set; }
                public string Property { get; set; }
            }

            /// <summary>
            /// Holds a single rule, so RemovePropertiesApp can only remove anything for application
            /// 121, key 121 and year 2014.
            /// </summary>
            private static readonly List<AppRemoveProp> PropToRemove = new List<AppRemoveProp>() 
            {
                new AppRemoveProp(){ AppId = 121, DokvKey = 121, JahrVon = 2014, JahrBis = 2014, Property = "Property_PrintDate" },
            };

            #endregion

            /// <summary>
            /// True only when the id equals UI_glID_SV; null gives false.
            /// </summary>
            public static bool IsSvApp(int? appId)
            {
                if (appId != UI_glID_SV)
                {
                    return false;
                }

                return true;
            }

            public static bool IsDummyTemplate(int? dokvKey)
            {
                if (dokvKey == UI_glDOKV_KEY_DUMMY_SV)
                {
                    return true;
                }

                return false;
            }

            /// <summary>
            /// A document counts as an SV document when it belongs to the SV application and its
            /// key is one of the four SV template constants. A null key gives false.
            /// </summary>
            public static bool IsSvDokument(int? appId, int? dokvKey)
            {
                if (IsSvApp(appId) == false || dokvKey == null)
                {
                    return false;
                }

                switch ((int)dokvKey)
                {
                    case SV_glDOKVORL_WORD:
                    case SV_glDOKVORL_EXCEL:
                    case SV_glDOKVORL_POWERPOINT:
                    case SV_glDOKVORL_WORD_WITH_BILBERPROPERTIES:
                        return true;
                    default:
                        return false;
                }
            }

            /// <summary>
            /// Both values must match, so a null in either gives false.
            /// </summary>
            public static bool IsExternalDokument(int? appId, int? dokvKey)
            {
                if (appId == UI_glID_WEB && dokvKey == SV_glDOKVORL_EXTERNAL)
                {
                    return true;
                }

                return false;
            }

            /// <summary>
            /// Parses the string as XML and removes the root's direct ELEMENT children whose NAME
            /// is listed in ElementsToDelete, then returns the reformatted XML. Null or empty input
            /// comes back unchanged. A parse failure, or an ELEMENT without a NAME attribute,
            /// returns null.
            /// </summary>
            public static string RemoveProperties(string propertyString)
            {
                if (propertyString.IsNullOrEmpty())
                {
                    return propertyString;
                }

                try
                {
                    XElement xml = XElement.Parse(propertyString);
                    xml.Elements("ELEMENT").Where(element => ElementsToDelete.Contains(element.Attribute("NAME").Value)).Remove();

                    return xml.ToString();
                }
                catch (Exception)
                {
                    return null;
                }
            }

            public static bool HasForwardNotification(int? notifyOnAction)
            {
                // A null value gives a null result, which never equals the bit, so the answer is
                // false. Example: 12 & 8 is 8, so true.
                return (notifyOnAction & UI_glNOTIFY_AKTENVORTRAG) == UI_glNOTIFY_AKTENVORTRAG;
            }

            /// <summary>
            /// Applies the PropToRemove rules for the given application, key and year. Null or
            /// empty input is returned unchanged, unmatched input comes back as the original
            /// string, and any failure returns null.
            /// </summary>
            public static string RemovePropertiesApp(string propertyString, int appid, int dokvkey, int jahr)
            {
                if (propertyString.IsNullOrEmpty())
                {
                    return propertyString;
                }

                try
                {
                    // With the single rule, where both bounds are 2014, the year condition holds
                    // only for 2014.
                    IEnumerable<AppRemoveProp> propsToRemove = PropToRemove.Where(t => t.AppId == appid && t.DokvKey == dokvkey && t.JahrVon >= jahr && t.JahrBis <= jahr);
                    if (propsToRemove.Count() > 0)
                    {
                        XElement xml = XElement.Parse(propertyString);
                        foreach (var prop in propsToRemove)
                        {
                            // Removes each ELEMENT whose NAME is a substring of the rule's
                            // Property, so the exact name and any shorter part of it both match.
                            xml.Elements("ELEMENT").Where(element => prop.Property.Contains(element.Attribute("NAME").Value)).Remove();
                        }

                        return xml.ToString();
                    }
                    else
                    {
                        return propertyString;
                    }
                }
                catch (Exception)
                {
                    return null;
                }
            }
        }

        #endregion private helpers

        /// <summary>
        /// These values are cast to int and passed to the data layer as the fiscal-year type.
        /// </summary>
        private enum WJType
        {
            None = 0,
            Normal = 1,
            Planjahr = 2,
            Konzernjahr = 4
        }
    }
}
