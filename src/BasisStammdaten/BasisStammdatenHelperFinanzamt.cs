/*
 * Reads, copies, deletes and saves Finanzamt records with their house and post addresses,
 * communication entries, contact persons and bank accounts, all through PelriroAllgemeinDataLayer.
 * Bulk reads call FillCache once so that InitializePoco can assemble each record from in-memory
 * dictionaries. They then call ClearCache, either at once or when the returned stream closes.
 * Single reads leave the caches empty, and InitializePoco then queries each part over the given
 * connection. A copy gets zeroed ids, which the InsertOrUpdate methods read as "new" and answer
 * with fresh lookup ids. Saving writes the office row before its child rows, while deleting
 * removes the child rows before the office row.
 */
#pragma warning disable 1591

namespace Daltetec.Pelriro.Server.Modules.Allgemein.BasisStammdaten
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Linq;
	using System.Data;

	using Microsoft.Practices.ServiceLocation;

	using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;
	using Daltetec.Framework.Server.Core.DataLayerInterfaces.BasicServices;
	using Daltetec.Framework.Server.Core.DataLayerInterfaces.AccessControl;
	using Daltetec.Pelriro.Server.Core.DataLayerInterfaces.Allgemein;
	using Daltetec.Pelriro.Server.Core.DataLayerInterfaces.OffenePosten;
	using Daltetec.Pelriro.Server.Core.DataLayerInterfaces.Zmvh;
	using Daltetec.Pelriro.Shared.Core.Allgemein;
	using Daltetec.Pelriro.Shared.Core.OffenePosten;
	using Daltetec.Pelriro.Shared.Core.Zmvh;

	using AO.DataAccess;
	using System.ServiceModel;
	using System.Collections;
	using System.Diagnostics;
	using Daltetec.Framework.Server.Core.Infrastructure;

	/// <summary>
	/// Holds the per-instance caches shared by FillCache, ClearCache and the GetCacheValue lookups
	/// in the Initialize methods, so one instance must not serve two overlapping bulk reads.
	/// </summary>
	internal class BasisStammdatenHelperFinanzamt : BasisStammdatenHelperBase
	{
		/// <summary>
		/// Office address links keyed by "&lt;officeId&gt;-&lt;adrTyp&gt;", the same string that
		/// GetFinanzamtAdresse builds for its lookup.
		/// </summary>
		private Dictionary<string, FinanzamtAdressePoco> _FinanzamtAdressen = null;
		/// <summary>
		/// Communication links grouped by office id; an office with no entries has no key at all,
		/// not an empty list.
		/// </summary>
		private Dictionary<int, List<FinanzamtKommunikationPoco>> _FinanzamtKommunikations = null;
		private Dictionary<int, List<FinanzamtBankkontoPoco>> _FinanzamtBankkontos = null;
		private Dictionary<int, List<FinanzamtAnsprechpartnerPoco>> _FinanzamtAnsprechpartners = null;
		/// <summary>
		/// Address rows keyed by Adr_Id, which GetFinanzamtAdresse matches against the link's
		/// fiAdresse.
		/// </summary>
		private Dictionary<int, AdressePoco> _AdressenOfFinanzamt = null;
		private Dictionary<int, LandPoco> _Lands = null;
		/// <summary>
		/// Contact-person communication grouped by person id (Ps_Id), not by office.
		/// </summary>
		private Dictionary<int, List<PersonKommunikationPoco>> _PersonKommunikations = null;
		private Dictionary<int, BankkontoPoco> _BankkontosOfFinanzamt = null;
		/// <summary>
		/// Unlike the other caches, this one and the district cache are not reset by ClearCache, so
		/// they are loaded at most once per instance.
		/// </summary>
		private Dictionary<int, string> _Bundesland = null;
		private Dictionary<int, FinanzamtBezirkPoco> _FinanzamtBezirk = null;

		#region Constructors
		public BasisStammdatenHelperFinanzamt(IServiceLocator serviceLocator)
			: base(serviceLocator)
		{
		}
		#endregion

		internal Stream GetAllFinanzamtAsStream(bool complete)
		{
			Action<object, object> initializePocoAction = null;

			// Without complete, no initializer is passed, and the data layer streams the office
			// rows without their addresses, contacts or accounts.
			if (complete)
			{
				using (IDatabaseConnection conn = DatabaseConnectionsManager.CreateConnection())
				{
					// The connection is disposed before the stream is read, so all parts must
					// already be in the caches at this point.
					this.FillCache(conn);
				}

				initializePocoAction = (p, param) =>
				{
					if (p is FinanzamtPoco)
					{
						// A null connection is passed because the caches filled above are meant to
						// answer the lookups; the connection used to fill them is already gone.
						this.InitializePoco(null, ((FinanzamtPoco)p));
					}
				};

			}
			AsyncSerializePocoStream stream = this.PelriroAllgemeinDataLayer.GetAllFinanzamtAsStream(initializePocoAction, null) as AsyncSerializePocoStream;
			// The caches filled above are released when the stream is closed, so later single
			// reads and saves query the database again.
			stream.StreamClosedEvent += this.ClearCache;
			return stream;
		}

		internal List<FinanzamtPoco> GetAllFinanzamt()
		{
			using (IDatabaseConnection conn = DatabaseConnectionsManager.CreateConnection())
			{
				Stopwatch ms = new Stopwatch();
				ms.Start();
				List<FinanzamtPoco> result = this.PelriroAllgemeinDataLayer.GetAllFinanzamt(conn).ToList();

				// The cache is filled after the office list is read but before any record is
				// initialized, so every InitializePoco call below can take its parts from memory.
				this.FillCache(conn);

				result.AllExecute(finanzamtPoco => this.InitializePoco(conn, finanzamtPoco));

				// The caches are cleared before returning, so later single reads on this instance
				// go back to the database.
				this.ClearCache();

				ms.Stop();
				return result;
			}
		}

		internal FinanzamtPoco GetFinanzamt(int finanzamtId, bool cloned)
		{
			using (IDatabaseConnection conn = DatabaseConnectionsManager.CreateConnection())
			{
				// An unknown id yields null, which is returned as not found.
				FinanzamtPoco result = this.PelriroAllgemeinDataLayer.GetAllFinanzamt(conn, finanzamtId).FirstOrDefault();
				if (result == null)
				{
					return null;
				}
				this.InitializePoco(conn, result);

				// When a copy is asked for, the loaded record is changed in place rather than
				// duplicated.
				if (!cloned)
				{
					return result;
				}

				// A zero id makes InsertOrUpdateFinanzamt draw a new office id, so saving the copy
				// creates a new row.
				result.IdFinanzamt = 0;
				result.ddDatum = DateTime.Now;

				// Zeroing the address, link, account, person and communication ids below makes
				// each insert helper take its "new" branch and assign fresh ids, so the copy
				// shares no child rows with the source.
				this.ResetAdresse(result.HausAddresse);
				this.ResetAdresse(result.PostAddresse);
				ResetKommunikations(result);
				ResetAnsprechpartners(result);
				ResetBankkontos(result);

				return result;
			}
		}

		/// <summary>
		/// Zeroes the address id and both link ids, so InsertOrUpdateFinanzamtAdresse treats the
		/// address as new and writes a new link row.
		/// </summary>
		private void ResetAdresse(FinanzamtAdressePoco finanzamtAdressePoco)
		{
			if (finanzamtAdressePoco == null)
			{
				finanzamtAdressePoco = new FinanzamtAdressePoco() { Adresse = new AdressePoco() };
			}

			finanzamtAdressePoco.Adresse.Adr_Id = 0;
			finanzamtAdressePoco.fiAdresse = 0;
			finanzamtAdressePoco.fiFinanzamt = 0;
		}

		private static void ResetBankkontos(FinanzamtPoco clonedPoco)
		{
			if (clonedPoco.FinanzamtBankkontos == null)
			{
				return;
			}

			// Each link's Bankkonto must be set here; InitializeFinanzamtBankkontos keeps only
			// links whose account could be resolved.
			foreach (FinanzamtBankkontoPoco finanzamtBankkonto in clonedPoco.FinanzamtBankkontos)
			{
				finanzamtBankkonto.flFinanzamt = 0;
				finanzamtBankkonto.flBankkonto = 0;
				finanzamtBankkonto.Bankkonto.Bk_Id = 0;
			}
		}

		private static void ResetAnsprechpartners(FinanzamtPoco clonedPoco)
		{
			if (clonedPoco.FinanzamtAnsprechpartners == null)
			{
				return;
			}

			// Each contact must have Ansprechpartner, Person, Personalie and a
			// PersonKommunikations list, or this loop throws.
			foreach (FinanzamtAnsprechpartnerPoco finanzamtAnsprechpartnerPoco in clonedPoco.FinanzamtAnsprechpartners)
			{
				finanzamtAnsprechpartnerPoco.flFinanzamt = 0;
				// Zeroing Pl_Id makes InsertOrUpdateFinanzamtAnsprechpartners treat the contact as
				// new and give it a new personalie, a new time range and a new link id.
				finanzamtAnsprechpartnerPoco.flPlIDAsp = 0;
				finanzamtAnsprechpartnerPoco.flZeit = 0;
				finanzamtAnsprechpartnerPoco.Ansprechpartner.Person.Ps_Id = 0;
				finanzamtAnsprechpartnerPoco.Ansprechpartner.Personalie.Pl_Id = 0;

				foreach (PersonKommunikationPoco persKommunikation in finanzamtAnsprechpartnerPoco.Ansprechpartner.PersonKommunikations)
				{
					// With Kommunikation.Km_Id at zero, the save path inserts both the
					// communication row and a new person-communication link.
					persKommunikation.Km_Id = 0;
					persKommunikation.Ps_Id = 0;
					persKommunikation.Kommunikation.Km_Id = 0;
				}
			}
		}

		private static void ResetKommunikations(FinanzamtPoco clonedPoco)
		{
			if (clonedPoco.FinanzamtKommunikations == null)
			{
				return;
			}

			foreach (FinanzamtKommunikationPoco fKommunikation in clonedPoco.FinanzamtKommunikations)
			{
				fKommunikation.flFinanzamt = 0;
				fKommunikation.flKommunikation = 0;
				fKommunikation.Kommunikation.Km_Id = 0;
			}
		}

		private void FillCache(IDatabaseConnection conn)
		{
			// Cache key is the string "<finanzamtId>-<adrTyp>", e.g. office 42 with post address
			// gives "42-1"; two addresses of the same type for one office make ToDictionary throw
			// on the duplicate key.
			this._FinanzamtAdressen = this.PelriroAllgemeinDataLayer.GetAllFinanzamtAdresse(conn).ToDictionary((FinanzamtAdressePoco p) => p.fiFinanzamt.ToString() + "-" + p.diAdrTyp.ToString());
			// Each entry is grouped by its flFinanzamt value, e.g. three rows with flFinanzamt 7
			// become key 7 with a list of three.
			this._FinanzamtKommunikations = this.PelriroAllgemeinDataLayer.GetAllKommunikationOfFinanzamt(conn).ToList().GroupBy((FinanzamtKommunikationPoco p) => p.flFinanzamt).ToDictionary(p => p.Key, p => p.ToList());
			this._FinanzamtBankkontos = this.PelriroAllgemeinDataLayer.GetAllFinanzamtBankkonto(conn).ToList().GroupBy((FinanzamtBankkontoPoco p) => p.flFinanzamt).ToDictionary(p => p.Key, p => p.ToList());
			this._FinanzamtAnsprechpartners = this.PelriroAllgemeinDataLayer.GetAllAnsprechpartnerOfFinanzamt(conn).ToList().GroupBy((FinanzamtAnsprechpartnerPoco p) => p.flFinanzamt).ToDictionary(p => p.Key, p => p.ToList());
			// Address and bank account ids must be unique in these results, or ToDictionary throws
			// on the duplicate key.
			this._AdressenOfFinanzamt = this.PelriroAllgemeinDataLayer.GetAllAdresseOfFinanzamt(conn).ToDictionary((AdressePoco p) => p.Adr_Id);
			this._Lands = this.PelriroAllgemeinDataLayer.GetAllLand(conn).ToDictionary((LandPoco p) => p.La_Id);
			this._PersonKommunikations = this.PelriroAllgemeinDataLayer.GetAllAnsprechpartnerKommunikationOfFinanzamt(conn).ToList().GroupBy((PersonKommunikationPoco p) => p.Ps_Id).ToDictionary(p => p.Key, p => p.ToList());
			this._BankkontosOfFinanzamt = this.PelriroAllgemeinDataLayer.GetAllBankkontoOfFinanzamt(conn).ToDictionary((BankkontoPoco p) => p.Bk_Id);
            if (this._Bundesland == null)
            {
				// Grouping by Bul_Id tolerates duplicate rows; the first row's name is used for
				// each id.
				this._Bundesland = this.PelriroAllgemeinDataLayer.GetAllBundesland(conn).ToList().GroupBy((BundeslandPoco p) => p.Bul_Id).ToDictionary(p => p.Key, p => p.FirstOrDefault().Bul_Name);
			}
			if (this._FinanzamtBezirk == null)
			{
				this._FinanzamtBezirk = this.PelriroAllgemeinDataLayer.GetAllFinanzamtBezirk(conn).ToDictionary((FinanzamtBezirkPoco p) => p.IdFinanzbezirk);
			}
		}

		private void ClearCache()
		{
			this._FinanzamtAdressen = null;
			this._FinanzamtKommunikations = null;
			this._FinanzamtBankkontos = null;
            this._FinanzamtAnsprechpartners = null;
			this._AdressenOfFinanzamt = null;
			this._Lands = null;
			this._PersonKommunikations = null;
			this._BankkontosOfFinanzamt = null;
        }

		private void InitializePoco(IDatabaseConnection conn, FinanzamtPoco finanzamt)
		{
            // Address type 0 is the house address and type 1 is the post address, the same codes
            // that InsertOrUpdateFinanzamtAdresse stores in diAdrTyp.
            finanzamt.HausAddresse = this.GetFinanzamtAdresse(conn, finanzamt.IdFinanzamt, 0);
            finanzamt.PostAddresse = this.GetFinanzamtAdresse(conn, finanzamt.IdFinanzamt, 1);
            // Office district and state come from the cache; when FillCache has not run for this
            // instance, they are loaded then, as the other parts are.
            finanzamt.Finanzbezirk = GetCacheValue(this._FinanzamtBezirk, finanzamt.flFinanzbezirk, () => this.PelriroAllgemeinDataLayer.GetAllFinanzamtBezirk(conn, finanzamt.flFinanzbezirk).SingleOrDefault());
            // Bundesland holds only the state name, looked up through the district's flBundesland,
            // so Finanzbezirk must be resolved first.
            finanzamt.Bundesland = GetCacheValue(this._Bundesland, finanzamt.Finanzbezirk.flBundesland, () => this.GetBundesland(finanzamt.Finanzbezirk.flBundesland)?.Bul_Name);
			// The three calls below fill lists that the Reset and Delete methods iterate.
			this.InitializeKommunikations(conn, finanzamt);
			this.InitializeAnsprechpartners(conn, finanzamt);
            this.InitializeFinanzamtBankkontos(conn, finanzamt);
        }
        private FinanzamtAdressePoco GetFinanzamtAdresse(IDatabaseConnection conn, int finanzamtId, int adrTyp)
        {
            // For office 42 and post address this builds "42-1", matching the key format used by
            // FillCache.
            string key = finanzamtId.ToString() + "-" + adrTyp.ToString();
            FinanzamtAdressePoco finanzamtAdressePoco = GetCacheValue(this._FinanzamtAdressen, key, () => this.PelriroAllgemeinDataLayer.GetAllFinanzamtAdresse(conn, adrTyp, finanzamtId).SingleOrDefault());

            // A missing link or a missing address row both yield null, so the caller sees no
            // address at all rather than a partly filled one.
            if (finanzamtAdressePoco == null)
            {
                return null;
            }

            AdressePoco adr = GetCacheValue(this._AdressenOfFinanzamt, finanzamtAdressePoco.fiAdresse, () => this.PelriroAllgemeinDataLayer.GetAllAdresse(conn, finanzamtAdressePoco.fiAdresse).SingleOrDefault());

            if (adr == null)
            {
                return null;
            }

            finanzamtAdressePoco.Adresse = adr;
            // A null La_Id becomes country id 0 for both the cache key and the query; when no
            // country is found, the address keeps whatever Land it already had.
            LandPoco landPoco = GetCacheValue(this._Lands, adr.La_Id.GetValueOrDefault(), () => this.PelriroAllgemeinDataLayer.GetAllLand(conn, adr.La_Id.GetValueOrDefault(0)).SingleOrDefault());
            if (landPoco != null)
            {
                finanzamtAdressePoco.Adresse.Land = landPoco;
            }

            return finanzamtAdressePoco;
        }

		private void InitializeKommunikations(IDatabaseConnection conn, FinanzamtPoco finanzamt)
		{
			// The loader runs over the given connection when the cache is not filled.
			finanzamt.FinanzamtKommunikations = GetCacheValue(this._FinanzamtKommunikations, finanzamt.IdFinanzamt, () => this.PelriroAllgemeinDataLayer.GetAllKommunikationOfFinanzamt(conn, finanzamt.IdFinanzamt).ToList());

			// fallback
			if (finanzamt.FinanzamtKommunikations == null)
			{
				// An empty list replaces null so later loops over the communication entries need
				// no null check.
				finanzamt.FinanzamtKommunikations = new List<FinanzamtKommunikationPoco>();
			}
		}

		private void InitializeAnsprechpartners(IDatabaseConnection conn, FinanzamtPoco finanzamt)
		{
			// ansprechpartner ohne personalie können eingetragen sein
			finanzamt.FinanzamtAnsprechpartners = GetCacheValue(this._FinanzamtAnsprechpartners, finanzamt.IdFinanzamt
				, () => this.PelriroAllgemeinDataLayer.GetAllAnsprechpartnerOfFinanzamt(conn, finanzamt.IdFinanzamt).ToList());


			// fallback
			if (finanzamt.FinanzamtAnsprechpartners == null)
			{
				finanzamt.FinanzamtAnsprechpartners = new List<FinanzamtAnsprechpartnerPoco>();
			}

			finanzamt.FinanzamtAnsprechpartners.ForEach((FinanzamtAnsprechpartnerPoco finanzamtAnsprechpartner) =>
			{
				// Entries without an Ansprechpartner or a Person are kept in the list, but their
				// PersonKommunikations is left as loaded.
				if (finanzamtAnsprechpartner.Ansprechpartner == null || finanzamtAnsprechpartner.Ansprechpartner.Person == null)
				{
					return;
				}
				// The fallback loads all contact-person communication of the office and keeps only
				// the entries of this person, matching the cache grouping by Ps_Id; a person with no
				// entries gets an empty list.
				finanzamtAnsprechpartner.Ansprechpartner.PersonKommunikations = GetCacheValue(_PersonKommunikations, finanzamtAnsprechpartner.Ansprechpartner.Person.Ps_Id, () => this.PelriroAllgemeinDataLayer.GetAllAnsprechpartnerKommunikationOfFinanzamt(conn, finanzamt.IdFinanzamt)?.Where(anspKommunikation => anspKommunikation.Ps_Id == finanzamtAnsprechpartner.Ansprechpartner.Person.Ps_Id).ToList()) ?? new List<PersonKommunikationPoco>();
			});
		}

		private void InitializeFinanzamtBankkontos(IDatabaseConnection conn, FinanzamtPoco finanzamt)
		{

			// The list is rebuilt from scratch, so a link whose account row cannot be found is
			// dropped from the record, though not from the database.
			finanzamt.FinanzamtBankkontos = new List<FinanzamtBankkontoPoco>();

			List<FinanzamtBankkontoPoco> finanzamtBankkontos = GetCacheValue(this._FinanzamtBankkontos, finanzamt.IdFinanzamt, () => this.PelriroAllgemeinDataLayer.GetAllFinanzamtBankkonto(conn, finanzamt.IdFinanzamt).ToList());

			if (finanzamtBankkontos != null)
			{
				foreach (FinanzamtBankkontoPoco finanzamtBankkonto in finanzamtBankkontos)
				{
					BankkontoPoco bankkontPoco = GetCacheValue(this._BankkontosOfFinanzamt, finanzamtBankkonto.flBankkonto, () => this.PelriroAllgemeinDataLayer.GetAllBankkonto(conn, finanzamtBankkonto.flBankkonto).SingleOrDefault());

					if (bankkontPoco == null)
					{
						continue;
					}

					// The bank is queried only when no cache is filled; on the cached path the
					// account's Bank is left as the cached object holds it.
					if (this._BankkontosOfFinanzamt == null)
					{
						bankkontPoco.Bank = this.PelriroAllgemeinDataLayer.GetAllBank(conn, bankkontPoco.Ba_Id).SingleOrDefault();
					}

					finanzamtBankkonto.Bankkonto = bankkontPoco;
					finanzamt.FinanzamtBankkontos.Add(finanzamtBankkonto);
				}
			}
		}

		internal void DeleteFinanzamt(FinanzamtPoco finanzamt, IDatabaseConnection conn)
		{
			// A null office is a no-op; the caller owns the connection and any transaction around
			// these deletes.
			if (finanzamt == null)
			{
				return;
			}

			// Child rows go first and the office row last, so nothing is left pointing at a
			// deleted office.
			if (finanzamt.FinanzamtBankkontos != null)
			{
				finanzamt.FinanzamtBankkontos.ForEach((FinanzamtBankkontoPoco finanzamtBankkonto) => this.DeleteFinanzamtBankkonto(finanzamtBankkonto, conn));
			}

			// Addresses are deleted only when their Adresse is loaded, because
			// DeleteFinanzamtAdresse also removes that address row.
			if (finanzamt.HausAddresse != null && finanzamt.HausAddresse.Adresse != null)
			{
				this.DeleteFinanzamtAdresse(finanzamt.HausAddresse, conn);
			}
			if (finanzamt.PostAddresse != null && finanzamt.PostAddresse.Adresse != null)
			{
				this.DeleteFinanzamtAdresse(finanzamt.PostAddresse, conn);
			}
			if (finanzamt.FinanzamtKommunikations != null)
			{
				finanzamt.FinanzamtKommunikations.ForEach((FinanzamtKommunikationPoco finanzamtKommunikation) => this.DeleteFinanzamtKommunikation(finanzamtKommunikation, conn));
			}
			if (finanzamt.FinanzamtAnsprechpartners != null)
			{
				finanzamt.FinanzamtAnsprechpartners.ForEach((FinanzamtAnsprechpartnerPoco finanzamtAnsprechpartner) => this.DeleteFinanzamtAnsprechpartner(finanzamtAnsprechpartner, conn));
			}

			this.PelriroAllgemeinDataLayer.DeletePreparedFinanzamt(conn, finanzamt.AsEnumerable());
			return;
		}

		private void DeleteFinanzamtAdresse(FinanzamtAdressePoco finanzamtAdresse, IDatabaseConnection conn)
		{
			// The link row is removed before the address row it refers to.
			this.PelriroAllgemeinDataLayer.DeletePreparedFinanzamtAdresse(conn, finanzamtAdresse.AsEnumerable());
			this.PelriroAllgemeinDataLayer.DeletePreparedAdresse(conn, finanzamtAdresse.Adresse.AsEnumerable());
		}

		internal void DeleteFinanzamtBankkonto(FinanzamtBankkontoPoco finanzamtBankkonto, IDatabaseConnection conn)
		{
			this.PelriroAllgemeinDataLayer.DeletePreparedFinanzamtBankkonto(conn, finanzamtBankkonto.AsEnumerable());
			// Bankkonto must be set, since the account row itself is deleted along with the link.
			this.PelriroAllgemeinDataLayer.DeletePreparedBankkonto(conn, finanzamtBankkonto.Bankkonto.AsEnumerable());
		}

		internal void DeleteFinanzamtKommunikation(FinanzamtKommunikationPoco finanzamtKommunikation, IDatabaseConnection conn)
		{
			this.PelriroAllgemeinDataLayer.DeletePreparedFinanzamtKommunikation(conn, finanzamtKommunikation.AsEnumerable());
			this.PelriroAllgemeinDataLayer.DeletePreparedKommunikation(conn, finanzamtKommunikation.Kommunikation.AsEnumerable());
		}

		internal void DeleteFinanzamtAnsprechpartner(FinanzamtAnsprechpartnerPoco finanzamtAnsprechpartner, IDatabaseConnection conn)
		{
			this.PelriroAllgemeinDataLayer.DeletePreparedFinanzamtAnsprechpartner(conn, finanzamtAnsprechpartner.AsEnumerable());
			// Each contact needs Personalie, Person and PersonKommunikations set, or these calls
			// throw.
			this.PelriroAllgemeinDataLayer.DeletePreparedPersonalie(conn, finanzamtAnsprechpartner.Ansprechpartner.Personalie.AsEnumerable());

			// The person-communication links are read fresh from the database by person id, so
			// links missing from the in-memory list are removed as well.
			IEnumerable<PersonKommunikationPoco> persKommunikations = this.PelriroAllgemeinDataLayer.GetAllPersonKommunikationByPsId(conn, finanzamtAnsprechpartner.Ansprechpartner.Person.Ps_Id);
			this.PelriroAllgemeinDataLayer.DeletePreparedPersonKommunikation(conn, persKommunikations);

			// The communication rows themselves come from the in-memory list, so only those loaded
			// into the record are deleted.
			IEnumerable<KommunikationPoco> kommunikations = finanzamtAnsprechpartner.Ansprechpartner.PersonKommunikations.Select(persKommunikation => persKommunikation.Kommunikation);
			this.PelriroAllgemeinDataLayer.DeletePreparedKommunikation(conn, kommunikations);

			// The person row is deleted after every row that carries its Ps_Id.
			this.PelriroAllgemeinDataLayer.DeletePreparedPerson(conn, finanzamtAnsprechpartner.Ansprechpartner.Person.AsEnumerable());

			// The time range is found through flZeit, which was set when the contact was first
			// saved.
			IEnumerable<ZeitraumPoco> zeitraums = this.PelriroAllgemeinDataLayer.GetAllZeitraum(conn, finanzamtAnsprechpartner.flZeit);
			this.PelriroAllgemeinDataLayer.DeletePreparedZeitraum(conn, zeitraums);
		}

		internal FinanzamtPoco InsertOrUpdateFinanzamt(FinanzamtPoco finanzamt, IDatabaseConnection conn)
		{

			// A zero id marks a new office. GetValueOrDefault turns a null lookup into 0, and that
			// value is then saved as the id.
			if (finanzamt.IdFinanzamt == 0)
			{
				finanzamt.IdFinanzamt = this.PelriroAllgemeinDataLayer.GetLookupIdFinanzamt(conn, false).GetValueOrDefault();
			}

			// Each save stamps the office with the current employee id held by the helper.
			finanzamt.flMitarbeiter = this.MitarbeiterId;
			// Finanzbezirk must be set, since its id becomes the stored district reference.
			finanzamt.flFinanzbezirk = finanzamt.Finanzbezirk.IdFinanzbezirk;

			FinanzamtPoco result = this.PelriroAllgemeinDataLayer.InsertOrUpdateFinanzamt(conn, finanzamt);

			// When the data layer returns no row, none of the child rows are written.
			if (result == null)
			{
				return null;
			}


			// The children are saved only after the office row, using finanzamt.IdFinanzamt as
			// their link target.
			if (finanzamt.HausAddresse != null && finanzamt.HausAddresse.Adresse != null)
			{
				this.InsertOrUpdateFinanzamtAdresse(finanzamt.HausAddresse, (int)FinanzamtAdresseType.Haus, finanzamt.IdFinanzamt, conn);
			}

			if (finanzamt.PostAddresse != null && finanzamt.PostAddresse.Adresse != null)
			{
				this.InsertOrUpdateFinanzamtAdresse(finanzamt.PostAddresse, (int)FinanzamtAdresseType.Post, finanzamt.IdFinanzamt, conn);
			}

			this.InsertOrUpdateFinanzamtKommunikations(finanzamt, conn);

			this.InsertOrUpdateFinanzamtAnsprechpartners(finanzamt, conn);

			this.InsertOrUpdateFinanzamtBankkontos(finanzamt, conn);

			// The result is rebuilt through InitializePoco, so the caller gets child lists and ids
			// as stored rather than as sent.
			this.InitializePoco(conn, result);
			return result;
		}

		private void InsertOrUpdateFinanzamtAnsprechpartners(FinanzamtPoco finanzamt, IDatabaseConnection conn)
		{
			if (finanzamt == null || finanzamt.FinanzamtAnsprechpartners == null || finanzamt.FinanzamtAnsprechpartners.Count == 0)
			{
				return;
			}

			foreach (FinanzamtAnsprechpartnerPoco finanzamtAnsprechpartner in finanzamt.FinanzamtAnsprechpartners)
			{
				ZeitraumPoco zeitraum = null;

				// A zero Pl_Id marks a new contact, and it alone triggers new link ids and a new
				// time range; existing contacts keep their flZeit.
				if (finanzamtAnsprechpartner.Ansprechpartner.Personalie.Pl_Id == 0)
				{
					finanzamtAnsprechpartner.Ansprechpartner.Personalie.Pl_Id = this.PelriroAllgemeinDataLayer.GetLookupIdPersonalie(conn, false).GetValueOrDefault();
					finanzamtAnsprechpartner.flFinanzamt = finanzamt.IdFinanzamt;
					finanzamtAnsprechpartner.flPlIDAsp = finanzamtAnsprechpartner.Ansprechpartner.Personalie.Pl_Id;
					zeitraum = new ZeitraumPoco();
					zeitraum.Zt_Id = this.PelriroAllgemeinDataLayer.GetLookupIdZeitraum(conn, false).GetValueOrDefault();
					// A new contact's time range covers the whole calendar year in which it is
					// first saved, from 1 January to 31 December.
					zeitraum.Zt_Von = new DateTime(DateTime.Now.Year, 1, 1); // vom Ersterfassungsjahr ab..
					zeitraum.Zt_Bis = new DateTime(DateTime.Now.Year, 12, 31); // ..bis zum Ende des Ersterfassungsjahres
					finanzamtAnsprechpartner.flZeit = zeitraum.Zt_Id;

					finanzamtAnsprechpartner.idFaAsp = this.PelriroAllgemeinDataLayer.GetLookupIdFinanzamtAnsprechpartner(conn, false).GetValueOrDefault();
				}

				if (finanzamtAnsprechpartner.Ansprechpartner.Person.Ps_Id == 0)
				{
					finanzamtAnsprechpartner.Ansprechpartner.Person.Ps_Id = this.PelriroAllgemeinDataLayer.GetLookupIdPerson(conn, false).GetValueOrDefault();
					// The personalie row carries the person id, so it must be set before
					// InsertOrUpdatePersonalie below.
					finanzamtAnsprechpartner.Ansprechpartner.Personalie.Ps_Id = finanzamtAnsprechpartner.Ansprechpartner.Person.Ps_Id;
				}

				// The default contact is stored as -1 and every other contact as 0.
				finanzamtAnsprechpartner.dbDefault = finanzamtAnsprechpartner.Ansprechpartner.IsStandartAnsprechspartner ? (short)-1 : (short)0;

				// Person and time range are written before the personalie and link rows that refer
				// to their ids.
				this.PelriroAllgemeinDataLayer.InsertOrUpdatePerson(conn, finanzamtAnsprechpartner.Ansprechpartner.Person);
				if (zeitraum != null)
				{
					this.PelriroAllgemeinDataLayer.InsertOrUpdateZeitraum(conn, zeitraum);
				}
				this.PelriroAllgemeinDataLayer.InsertOrUpdatePersonalie(conn, finanzamtAnsprechpartner.Ansprechpartner.Personalie);
				this.PelriroAllgemeinDataLayer.InsertOrUpdateFinanzamtAnsprechpartner(conn, finanzamtAnsprechpartner);

				// PersonKommunikations must not be null here; InitializeAnsprechpartners supplies
				// an empty list for loaded contacts.
				foreach (PersonKommunikationPoco persKommunikation in finanzamtAnsprechpartner.Ansprechpartner.PersonKommunikations)
				{
					// A new communication entry gets an id and a link row tied to the contact's
					// person and time range; an existing one only has its communication row
					// updated, and its link row is left as is.
					if (persKommunikation.Kommunikation.Km_Id == 0)
					{
						persKommunikation.Kommunikation.Km_Id = this.PelriroAllgemeinDataLayer.GetLookupIdKommunikation(conn, false).GetValueOrDefault();
						persKommunikation.Km_Id = persKommunikation.Kommunikation.Km_Id;
						persKommunikation.Ps_Id = finanzamtAnsprechpartner.Ansprechpartner.Person.Ps_Id;
						persKommunikation.Zt_Id = finanzamtAnsprechpartner.flZeit;

						this.PelriroAllgemeinDataLayer.InsertOrUpdateKommunikation(conn, persKommunikation.Kommunikation);
						this.PelriroAllgemeinDataLayer.InsertOrUpdatePersonKommunikation(conn, persKommunikation);
					}
					else
					{
						this.PelriroAllgemeinDataLayer.InsertOrUpdateKommunikation(conn, persKommunikation.Kommunikation);
					}
				}
			}
		}

		private void InsertOrUpdateFinanzamtKommunikations(FinanzamtPoco finanzamt, IDatabaseConnection conn)
		{
			if (finanzamt == null || finanzamt.FinanzamtKommunikations == null || finanzamt.FinanzamtKommunikations.Count == 0)
			{
				return;
			}

			finanzamt.FinanzamtKommunikations.ForEach((FinanzamtKommunikationPoco finanzamtKommunikation) =>
			{
				// Link ids are set only for new entries; existing links keep their stored ids, and
				// both rows are written on every save.
				if (finanzamtKommunikation.Kommunikation.Km_Id == 0)
				{
					finanzamtKommunikation.Kommunikation.Km_Id = this.PelriroAllgemeinDataLayer.GetLookupIdKommunikation(conn, false).GetValueOrDefault();
					finanzamtKommunikation.flFinanzamt = finanzamt.IdFinanzamt;
					finanzamtKommunikation.flKommunikation = finanzamtKommunikation.Kommunikation.Km_Id;
				}
				this.PelriroAllgemeinDataLayer.InsertOrUpdateKommunikation(conn, finanzamtKommunikation.Kommunikation);
				this.PelriroAllgemeinDataLayer.InsertOrUpdateFinanzamtKommunikation(conn, finanzamtKommunikation);
			});
		}

		private void InsertOrUpdateFinanzamtBankkontos(FinanzamtPoco finanzamt, IDatabaseConnection conn)
		{
			if (finanzamt == null || finanzamt.FinanzamtBankkontos == null || finanzamt.FinanzamtBankkontos.Count == 0)
			{
				return;
			}

			foreach (FinanzamtBankkontoPoco bankkonto in finanzamt.FinanzamtBankkontos)
			{
				// Accounts without a Bank are skipped entirely, so none of their rows are written.
				if (bankkonto.Bankkonto.Bank != null)
				{
					if (bankkonto.Bankkonto.Bk_Id == 0)
					{
						bankkonto.Bankkonto.Bk_Id = this.PelriroAllgemeinDataLayer.GetLookupIdBankkonto(conn, false).GetValueOrDefault();
						bankkonto.flFinanzamt = finanzamt.IdFinanzamt;
						bankkonto.flBankkonto = bankkonto.Bankkonto.Bk_Id;
					}

					// The bank id is copied from the attached Bank on every save, so changing the
					// bank in the record changes the stored account.
					bankkonto.Bankkonto.Ba_Id = bankkonto.Bankkonto.Bank.IdBank;

					this.PelriroAllgemeinDataLayer.InsertOrUpdateBankkonto(conn, bankkonto.Bankkonto);
					this.PelriroAllgemeinDataLayer.InsertOrUpdateFinanzamtBankkonto(conn, bankkonto);
				}
			}
		}

		private void InsertOrUpdateFinanzamtAdresse(FinanzamtAdressePoco finanzamtAdresse, int adrTyp, int finanzamtId, IDatabaseConnection conn)
		{
			// A zero Adr_Id marks a new address: it gets an id, and a link row with the given type
			// and office is written after the address row.
			if (finanzamtAdresse.Adresse.Adr_Id == 0)
			{
				finanzamtAdresse.Adresse.Adr_Id = this.PelriroAllgemeinDataLayer.GetLookupIdAdresse(conn, false).GetValueOrDefault();
				finanzamtAdresse.diAdrTyp = adrTyp; // 0 = Haus, 1 = Post
				finanzamtAdresse.fiFinanzamt = finanzamtId;
				finanzamtAdresse.fiAdresse = finanzamtAdresse.Adresse.Adr_Id;

				this.PelriroAllgemeinDataLayer.InsertOrUpdateAdresse(conn, finanzamtAdresse.Adresse);

				this.PelriroAllgemeinDataLayer.InsertOrUpdateFinanzamtAdresse(conn, finanzamtAdresse);
			}
			else
			{
				// For an existing address only the address row is written; the link row and its
				// diAdrTyp stay as stored.
				this.PelriroAllgemeinDataLayer.InsertOrUpdateAdresse(conn, finanzamtAdresse.Adresse);
			}
		}
	}
}
#pragma warning restore 1591
