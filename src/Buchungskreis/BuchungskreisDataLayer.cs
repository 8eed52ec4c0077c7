/*
 * Concrete Buchungskreis data layer that declares no members of its own, so every behavior it
 * offers is inherited from BuchungskreisDataLayerBase.
 */
using Microsoft.Practices.ServiceLocation;
using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;
using Daltetec.Framework.Shared.Core.SharedFunctions;
using System.Data.Common;

namespace Daltetec.Pelriro.Server.Modules.Allgemein.Buchungskreis
{
    public class BuchungskreisDataLayer : BuchungskreisDataLayerBase
    {
        /// <summary>
        /// Hands all three injected services to the base constructor as-is and adds no setup of its
        /// own.
        /// </summary>
        public BuchungskreisDataLayer(IServiceLocator serviceLocator, IDatabaseConnectionsManager databaseConnectionsManager, IExceptionManager exceptionManager)
            : base(serviceLocator, databaseConnectionsManager, exceptionManager)
        {
        }
    }
}
