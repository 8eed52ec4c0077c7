namespace Daltetec.Pelriro.Server.Modules.Allgemein.ExternalApplications
{
    using Microsoft.Practices.ServiceLocation;
    using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;
    using Daltetec.Framework.Shared.Core.SharedFunctions;

    /// <summary>
    /// Class for the basic data services
    /// </summary>
    public class ExternalApplicationsDataLayer : ExternalApplicationsDataLayerBase
    {
        /// <summary>
        /// initializes a new ExternalApplicationsDataLayer
        /// </summary>
        /// <param name="serviceLocator">The ServiceLocator</param>
        /// <param name="databaseConnectionsManager">The DatabaseConnectionsManager</param>
        /// <param name="exceptionManager">The ExceptionManager</param>
        public ExternalApplicationsDataLayer(IServiceLocator serviceLocator, IDatabaseConnectionsManager databaseConnectionsManager, IExceptionManager exceptionManager)
            : base(serviceLocator, databaseConnectionsManager, exceptionManager)
        {
        }
    }
}
