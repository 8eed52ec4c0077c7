/*
 * Serves Buchungskreis records and their Mandant rows over WCF, each method resolving a
 * BuchungskreisDataLayer from the injected service locator and returning the query results as
 * lists. GetAllBuchungskreiseMandanten joins every record from GetAllBuchungskreise with the
 * Mandant rows of the person taken from the current navigation context, matching idBukreis to
 * flBuKreisId. It returns only the records none of whose matching rows carries a nonzero
 * dbNichtBeruecksichtigen.
 */
using Microsoft.Practices.ServiceLocation;
using Daltetec.Framework.Shared.Core.BasicServices;
using Daltetec.Framework.Shared.Core.SharedFunctions;
using Daltetec.Pelriro.Server.Modules.Allgemein.Buchungskreis;
using Daltetec.Pelriro.Shared.Core.Allgemein;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;

namespace Daltetec.Pelriro.Server.Modules.Allgemein
{
	[ServiceBehavior(ConcurrencyMode = ConcurrencyMode.Multiple)]
	public class BuchungskreisService : IBuchungskreisService, IModuleServiceContract
	{

		#region Member-Variablen
		protected IServiceLocator _ServiceLocator;
		private ITimeoutSettings _TimeoutSettings;

		#endregion
		#region Constructor
		public BuchungskreisService(IServiceLocator serviceLocator)
		{
			_ServiceLocator = serviceLocator;
		}
		#endregion



		#region IAllgemeinService-Implementation
		public List<BuchungskreisPoco> GetAllBuchungskreise()
		{
			var BuchungskreisDataLayerServer = _ServiceLocator.GetInstance<BuchungskreisDataLayer>();

			var res = BuchungskreisDataLayerServer.GetAllBuchungskreis().ToList();
			return res;
		}

		public List<BuchungskreisPoco> GetBuchungskreiseFiltered(DateTime beginDatum, DateTime endeDatum)
		{
			var BuchungskreisDataLayerServer = _ServiceLocator.GetInstance<BuchungskreisDataLayer>();

			var res = BuchungskreisDataLayerServer.GetAllBuchungskreisFiltered(beginDatum, endeDatum).ToList();
			return res;
		}

		public List<BuchungskreisMandantPoco> GetAllBuchungskreisMandant()
		{
			var BuchungskreisDataLayerServer = _ServiceLocator.GetInstance<BuchungskreisDataLayer>();

			var res = BuchungskreisDataLayerServer.GetAllBuchungskreisMandant().ToList();
			return res;
		}

		public List<BuchungskreisPoco> GetAllBuchungskreiseMandanten()
		{
			List<BuchungskreisPoco> result = new List<BuchungskreisPoco>();

			var BuchungskreisDataLayerServer = _ServiceLocator.GetInstance<BuchungskreisDataLayer>();
			var buchungskreise = GetAllBuchungskreise();
			var context = _ServiceLocator.GetInstance<INavigationContextProvider>().Context;
			// The context is cast to IContext and its ContextId is converted with ToInteger to
			// select the person's Mandant rows; a context that does not implement IContext throws
			// InvalidCastException here.
			var buchungskreisMandanten = BuchungskreisDataLayerServer.GetAllBuchungskreisMandantByPerson(((IContext)context).ContextId.ToInteger()).ToList();

			foreach (var bk in buchungskreise)
			{
				// Example: matching rows with dbNichtBeruecksichtigen 0, 1, 0 set flag to false
				// and drop the record, although the two zero rows were already added to its list.
				bool flag = true;

				bk.BuchungskreisMandanten = new List<BuchungskreisMandantPoco>();
				foreach (BuchungskreisMandantPoco mandant in buchungskreisMandanten.Where(bkm => bk.idBukreis == bkm.flBuKreisId))
				{
					// Wenn auch nur ein Mandant existiert der nicht nicht berücksichtigt werden soll, wird der gesamte Buchungskreis ignoriert
					if (mandant.dbNichtBeruecksichtigen != 0)
					{
						flag = false;
					}
					else
					{
						bk.BuchungskreisMandanten.Add(mandant);
					}
				}

				// A record with no matching rows keeps flag true and is returned with an empty
				// BuchungskreisMandanten list.
				if (flag)
				{
					result.Add(bk);
				}
			}

			return result;
		}

		#endregion
		#region IModuleServiceContract Members

		public void SetTimeoutSettings(ITimeoutSettings settings)
		{
			this._TimeoutSettings = settings;
		}
		#endregion
	}
}
