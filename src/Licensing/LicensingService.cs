using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Presentation.Events;
using Microsoft.Practices.ServiceLocation;
using Daltetec.Framework.Server.Core.Infrastructure;
using Daltetec.Framework.Shared.Core.AccessControl;
using Daltetec.Framework.Shared.Core.BasicServices;
using Daltetec.Framework.Shared.Core.BasicServices.Common;
using Daltetec.Framework.Shared.Core.BasicServices.Configuration;
using Daltetec.Framework.Shared.Core.SharedFunctions;
using Daltetec.Pelriro.Shared.Core.Allgemein;

namespace Daltetec.Pelriro.Server.Modules.Allgemein.Licensing
{
	/// <summary>
	///     Der Service, mit dem die Lizenzvorgaben abgefragt werden.
	/// </summary>
	public class LicensingService : ContainerLifetimeBase, ILicensingService, IContainerInitialized
	{
		private readonly Lazy<LicensingDataLayer> _DataLayer;
		private readonly IExceptionManager _ExceptionManager;
		private LicenseInfoPoco _LicenseInfo;
		private LicenseData _LicenseData;
		private ServerOperationModeChangedEvent _ServerOperationModeChangedEvent;
		private SubscriptionToken _ServerOperationModeChangedSubscriptionToken;
		private Dictionary<string, string> _Modules;
		private readonly IServiceLocator _ServiceLocator;
		private SubscriptionToken _LogOnValidationToken;
		private LogOnValidationEvent _LogOnValidationEvent;
		private ITimeoutSettings _TimeoutSettings;
		private PelriroAllgemeinDataLayer _PelriroAllgemeinDataLayer;

		/// <summary>
		///     Initializes a new instance of the <see cref="LicensingService"/> class.
		/// </summary>
		/// <param name="serviceLocator">Die ZugriffsComponente des Containers.</param>
		public LicensingService(IServiceLocator serviceLocator) : base(serviceLocator)
		{
			_ServiceLocator = serviceLocator;
			_ExceptionManager = _ServiceLocator.GetInstance<IExceptionManager>();
			_DataLayer = new Lazy<LicensingDataLayer>(() => _ServiceLocator.GetInstance<LicensingDataLayer>());
			_PelriroAllgemeinDataLayer = ServiceLocator.GetInstance<PelriroAllgemeinDataLayer>();
		}

		#region [    Public Methods    ]

		/// <summary>
		///     Prueft die Einhaltung der Lizenzvorgaben.
		/// </summary>
		/// <param name="licenseCheckMethod">
		///     der Prueifname.
		/// </param>
		/// <returns>
		///     <c>true</c>, wenn die Einhaltung gegeben ist; <c>false</c> sonst.
		/// </returns>
		public bool CheckActivity(string licenseCheckMethod)
		{
			// License data is loaded on the first check and cached until
			// ContainerInitializeInstance or a server operation mode change clears it.
			if (_LicenseData == null)
			{
				// Allgemein - Lizenzdaten abholen
				_LicenseData = _ExceptionManager.Process(() => _DataLayer.Value.GetLicenseData(), null);
			}

			// The check name must be one of these exact strings. Any other name throws
			// InvalidOperationException instead of returning false.
			switch (licenseCheckMethod)
			{
				case "CreateNewCompany":
					return this.CanCreateNewCompany(CompanyType.Company);
				case "CreateNewOffice":
					return this.CanCreateNewCompany(CompanyType.Office);
				case "NumberOfActiveWorkstations":
					return this.CheckNumberOfActiveWorkstations();
				case "LicenseRestricted":
					// This returns the Restricted flag itself, so true means restricted and not
					// that the check passed.
					return this._LicenseData.Restricted;
				case "LicenseExpired":
					return this.IsLicenseExpired();
				default:
					throw new InvalidOperationException();
			}
		}

		/// <summary>
		///     Prueft die Einhaltung der Modullizenzvorgaben.
		/// </summary>
		/// <param name="moduleName">
		///     der Prueifname.
		/// </param>
		/// <returns>
		///     <c>true</c>, wenn das Modul lizensiert ist; <c>false</c> sonst.
		/// </returns>
		public bool CheckModule(string moduleName)
		{
			var lizensiert = false;

			// The module list is loaded once and cached. A null result leaves it null, so the next
			// call tries to load it again.
			if (_Modules == null)
			{
				_Modules = _ExceptionManager.Process(() => _DataLayer.Value.GetModules(), null);
			}

			// With no module list, every module counts as unlicensed.
			if (_Modules != null)
				lizensiert = _Modules.ContainsKey(moduleName);

			return lizensiert;
		}


		/// <summary>
		///     Liest die Lizenzinformationen.
		/// </summary>
		/// <returns>
		///     Die Lizenzinformationen.
		/// </returns>
		public LicenseInfoPoco GetLicenseInfo()
		{
			// The license info is cached until one of the reset points sets it back to null.
			return _LicenseInfo ?? (_LicenseInfo = _ServiceLocator.GetInstance<LicensingDataLayer>().GetLicenseInfo());
		}

		/// <summary>
		/// Führt innerhalb einer Instanz die initialen Schritt aus.
		/// </summary>
		public void ContainerInitializeInstance()
		{
			// These caches are cleared so the next check reads fresh license data.
			_LicenseData = null;
			_LicenseInfo = null;
			_Modules = null;

			// The event is subscribed only once, even if this method runs again.
			if (_ServerOperationModeChangedEvent == null)
			{
				_ServerOperationModeChangedEvent = _ServiceLocator.GetInstance<ServerOperationModeChangedEvent>();
				// Passing false to Subscribe keeps only a weak reference to this subscriber.
				_ServerOperationModeChangedSubscriptionToken = _ServerOperationModeChangedEvent.Subscribe(this.OnServerOperationModeChanged, false);
			}

			if (_LogOnValidationEvent == null) 
			{
				_LogOnValidationEvent = _ServiceLocator.GetInstance<LogOnValidationEvent>();
				// Passing true to Subscribe keeps a strong reference, so this instance stays alive
				// while subscribed.
				_LogOnValidationToken = _LogOnValidationEvent.Subscribe(OnLogOnValidation, true);
			}
		}

		/// <summary>
		///     Gets called when the operation mode of the server changed.
		/// </summary>
		/// <param name="args">Contains information about the operation mode of the server.</param>
		private void OnServerOperationModeChanged(ServerOperationModeEventArgs args)
		{
			if (args != null)
			{
				// These modes drop the cached license data. Any other mode keeps it.
				switch (args.OperationMode)
				{
					case ServerOperationMode.Startup:
					case ServerOperationMode.Ready:
					case ServerOperationMode.AdministrationMode:
					case ServerOperationMode.AdministrationModeFinalization:
					case ServerOperationMode.AdministrationModeFinished:
						{
							this._LicenseData = null;
							this._LicenseInfo = null;
							this._Modules = null;
							break;
						}
				}
			}
		}

		/// <summary>
		///		Wird aufgerufen, um das Anmelden eines Benutzers zu überprüfen.
		/// </summary>
		/// <param name="args"></param>
		private void OnLogOnValidation(EventArgs args)
		{
			// The workstation limit is checked before expiry. Throwing the fault rejects the
			// logon.
			if (!CheckActivity("NumberOfActiveWorkstations"))
			{
				var captionData = new List<ErrorInfo>();
				captionData.Add(new ErrorInfo("ProductName", "Daltetec.Framework.Client.Modules.OemResources.Views.OemResources"));

				throw new ErrorInfo("LicenseNumberOfWorkstations", "Daltetec.Pelriro.Client.Modules.Startup.ManualDefinedResources", captionData)
				{
					Severity =
						ErrorInfoSeverity.Error
				}.CreateFaultException();
			}

			// A restricted license whose expiration date has passed also rejects the logon.
			if (CheckActivity("LicenseExpired"))
			{
				var captionData = new List<ErrorInfo>();
				captionData.Add(new ErrorInfo("ProductName", "Daltetec.Framework.Client.Modules.OemResources.Views.OemResources"));
				captionData.Add(new ErrorInfo("ProductNameMMC", "Daltetec.Framework.Client.Modules.OemResources.Views.OemResources"));

				throw new ErrorInfo("LicenseExpirationDate", "Daltetec.Pelriro.Client.Modules.Startup.ManualDefinedResources", captionData)
					{
						Severity =
							ErrorInfoSeverity.Error
					}.CreateFaultException();
			}
		}

		/// <summary>
		/// Wird aufgerufen, wenn der <see cref="ServiceLocator"/> zerstört wird.
		/// </summary>
		protected override void OnServiceLocatorDisposing()
		{
			// Both subscriptions are released here so the event aggregator no longer calls this
			// instance.
			if (_ServerOperationModeChangedEvent != null)
			{
				_ServerOperationModeChangedEvent.Unsubscribe(_ServerOperationModeChangedSubscriptionToken);
				_ServerOperationModeChangedSubscriptionToken = null;
			}

			_ServerOperationModeChangedEvent = null;

			if (_LogOnValidationEvent != null)
			{
				_LogOnValidationEvent.Unsubscribe(_LogOnValidationToken);
				_LogOnValidationToken = null;
			}

			_LogOnValidationEvent = null;

		}

		/// <summary>
		/// Prüft ob die Lizens abgelaufen ist.
		/// </summary>
		/// <returns>True wenn die Lizenz abgelaufen ist sonst false.</returns>
		private bool IsLicenseExpired()
		{
			// Only a restricted license can expire.
			if (!this._LicenseData.Restricted)
			{
				return false;
			}
			else if (this._LicenseData.ExpirationDate.Date < DateTime.Now.Date)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		///     Prueft, ob die Anzahl der aktiven Arbeitsplätze noch lizensiert ist.
		/// </summary>
		/// <returns>
		///     <c>true</c>, wenn die Anzahl der aktiven Arbeitsplätze noch lizensiert ist; Andernfalls <c>false</c>.
		/// </returns>
		private bool CheckNumberOfActiveWorkstations()
		{
			var activeUsers = this._ExceptionManager.Process(() => _ServiceLocator.GetInstance<ITopicBasedClientManager>().GetLoggedOnUsers(), null);

			// The count must stay below the maximum. With a maximum of 5, four signed-on users
			// pass and a fifth fails. A null user list also fails.
			if (activeUsers != null && activeUsers.Count < _LicenseData.MaximumWorkstationCount)
			{
				return true;
			}

			// Every failed check writes a warning listing the signed-on users.
			WriteProtLoggedOnUsers(activeUsers);
			return false;
		}

		/// <summary>
		/// Schreibt im Event-Log die maximale Anzahl von lizenzierten 
		/// Arbeitsplätzen, die Benutzernummer und die verwendete Arbeitsplatzkennzeichnung
		/// wenn die Anzahl aller lizenzierten Arbeitsplätze verwendet wird.
		/// </summary>
		/// <param name="activeUsers">Anzahl aller derzeit angemeldeten Benutzer</param>
		private void WriteProtLoggedOnUsers(List<LoggedOnUserPoco> activeUsers)
		{
			var users = ServiceLocator.GetInstance<IPrincipalCmc>().GetAllUsers();

			var userNumber = (int?)null;

			var message = string.Format("{0}Die maximale Anzahl von {1} lizenzierten Arbeitsplätzen wird bereits verwendet. Folgende Benutzer sind angemeldet:{2}", Environment.NewLine, _LicenseData.MaximumWorkstationCount.ToString(), Environment.NewLine);

			// A null user list still produces the header line of the message.
			foreach (var user in activeUsers ?? new List<LoggedOnUserPoco>())
			{
				// Names are matched case-insensitively against Ps_KurzName. A user with no match
				// is logged with number 0.
				userNumber = users.Find(search => search.Person.Ps_KurzName.ToLower() == user.UserName.ToLower())?.Person.Ps_Nr;
				message += string.Format("- Benutzer Nr. {0} angemeldet an Arbeitsplatz {1}{2}", userNumber ?? 0, user.PcName, Environment.NewLine);
			}

			LoggingHelper.Write(TraceEventType.Warning,
				message);

		}

		/// <summary>
		///     Prueft, ob die Anzahl der am System angelegten Mandanten / Kanzleien noch lizensiert ist.
		/// </summary>
		/// <param name="companyType">Der Firmentyp.</param>
		/// <returns>
		///     <c>true</c>, wenn die Anzahl der am System angelegten Mandanten / Kanzleien noch lizensiert ist; Andernfalls <c>false</c>.
		/// </returns>
		private bool CanCreateNewCompany(CompanyType companyType)
		{
			// Any type other than Company uses the office limit.
			var maximumCount = (companyType == CompanyType.Company) ? _LicenseData.MaximumCompanyCount : _LicenseData.MaximumOfficeCount;

			// A limit of 0 or 999 allows creation without counting.
			if (maximumCount.EqualsAny(0, 999))  // 0 == ausgeschaltet; 999 == unbegrenzt
				return true;

			// The existing count must be below the limit, so once the limit is reached, creation
			// is denied.
			return _DataLayer.Value.GetCountAkten(companyType) < maximumCount;
		}

        /// <summary>
        /// Wird aufgerufen um einmalig die Timeout-Einstellungen zu setzen.
        /// </summary>
        /// <param name="settings"></param>
        public void SetTimeoutSettings(ITimeoutSettings settings)
        {
            _TimeoutSettings = settings;
        }

        /// <summary>
        /// Lesen der Dokumentvorlagen, die nicht lizensiert sind.
        /// </summary>
        /// <returns></returns>
        public List<int> GetNichtLizensierteDokumentvorlagen()
        {
            return _PelriroAllgemeinDataLayer.GetAllNichtLizensierteDokumentvorlagen().ToList();
        }

        /// <summary>
        /// Lesen der Sachgebiete, die nicht lizensiert sind.
        /// </summary>
        /// <returns></returns>
        public List<int> GetNichtLizensierteSachgebiete()
        {
            return _PelriroAllgemeinDataLayer.GetAllNichtLizensierteSachgebiete().ToList();
        }

		/// <summary>
		/// Lesen der Funktionsrechte, die nicht lizenziert sind.
		/// </summary>
		/// <returns></returns>
		public List<int> GetNichtLizensierteFunktionsRechte()
		{
			var nichtLizensiert = new List<int>();
			// Without this module, this fixed set of right numbers is reported as unlicensed.
			if (!CheckModule("Docuware-Anbindung"))
			{
				nichtLizensiert.AddRange(new List<int>()
				{
					54,55,56,57,58,59,60,61,62
				});
			}
			return nichtLizensiert;
		}

		/// <summary>
		/// Ruft die aktuell lizenzierten Module ab.
		/// </summary>
		/// <returns></returns>
		public List<string> GetLicensedModules()
		{
			List<string> clientModules = new List<string>
			{
				"Archivieren",
				"Automotive",
				"Devisenbuchhaltung",
				"E-Bilanz",
				"JobAgent",
				"Kassenbuch",
				"Konzernbuchhaltung",
				"Kostenrechnung",
				"Kostenstellenaufbauten",
				"OP-Buchhaltung",
				"Opti.Tax",
				"Plan-Buchhaltung",
				"DALTETEC iDokument",
				"Zahlungsverkehr",
                "Docuware-Anbindung",
				"TopControl business",
				"TopControl compact",
				"sba",
				"dsgvo",
                "Desktop Toolbox"
			};
			var activeModules = new List<string>();
			// The result keeps the order of the list above and contains only names from that list.
			foreach (var module in clientModules)
			{
				if (CheckModule(module))
				{
					activeModules.Add(module);
				}
			}
			return activeModules;
		}

		#endregion
	}
}
