/*
 * Registers and implements the service for external application entries. Initializing the module
 * registers ExternalApplicationsService with a per-request lifetime. Each service call resolves
 * ExternalApplicationsDataLayer from the service locator and hands the read, write or delete on to
 * it. Reads combine the current employee's entries with the results of a second query made with a
 * null employee id.
 */
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.ServiceModel;
using Microsoft.Practices.Composite.Modularity;
using Microsoft.Practices.ServiceLocation;
using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;
using Daltetec.Framework.Server.Core.Infrastructure.Extensions;
using Daltetec.Framework.Shared.Core.AccessControl;
using Daltetec.Framework.Shared.Core.BasicServices;
using Daltetec.Framework.Shared.Core.BusinessEntities;
using Daltetec.Framework.Shared.Core.SharedFunctions;
using Daltetec.Pelriro.Server.Core.DataLayerInterfaces.Allgemein.ExternalApplications;
using Daltetec.Pelriro.Shared.Core.Allgemein.ExternalApplications;

namespace Daltetec.Pelriro.Server.Modules.Allgemein.ExternalApplications
{
    /// <summary>
    /// Because the module is marked OnDemand, Initialize runs only when this module is requested,
    /// not at startup.
    /// </summary>
    [Module(ModuleName = "Daltetec.Pelriro.Shared.Core.Allgemein.ExternalApplications", OnDemand = true)]
    [ModuleServiceContract(typeof(IExternalApplicationsService), ModuleServiceKind.Process)]
    public class ExternalApplicationsModule : IModule
    {

        protected IServiceLocator ServiceLocator { get; private set; }

        public ExternalApplicationsModule(IServiceLocator serviceLocator)
        {
            ServiceLocator = serviceLocator;
        }

        public void Initialize()
        {
            ServiceLocator.RegisterType<IExternalApplicationsService, ExternalApplicationsService>(
                             ContainerExtensions.LifetimePolicy.PerRequest);
        }
    }


    /// <summary>
    /// ConcurrencyMode.Multiple lets WCF run several calls on one instance at the same time; the
    /// only state an instance holds is the locator and the timeout settings.
    /// </summary>
    [ServiceBehavior(
        ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class ExternalApplicationsService : IExternalApplicationsService, IModuleServiceContract
    {
        protected IServiceLocator _ServiceLocator { get; private set; }

        public ExternalApplicationsService(IServiceLocator serviceLocator)
        {
            _ServiceLocator = serviceLocator;
        }

        #region IExternalApplicationsService Members

        public List<ExternalApplicationPoco> GetAllExternalApplications()
        {


            // The current principal is cast through object to IPrimaryKeyInfo<int>, and its first
            // key value is used as the employee id; the cast throws if the principal does not
            // implement that interface.
            int employeeId = ((IPrimaryKeyInfo<int>)(object)_ServiceLocator.GetInstance<IPrincipalCmc>().CurrentPrincipal)[0];
            IEnumerable<ExternalApplicationPoco> ownUserImports = _ServiceLocator.GetInstance<ExternalApplicationsDataLayer>().GetAllExternalApplicationByEmployee(employeeId);
            // A second query is made with null in place of an employee id, and its results are
            // appended after the employee's own.
            IEnumerable<ExternalApplicationPoco> allUserImports =
                _ServiceLocator.GetInstance<ExternalApplicationsDataLayer>().GetAllExternalApplicationByEmployee(null);

            // The list holds the employee's own entries first, then the null-query results; an
            // entry returned by both queries is not removed.
            return ownUserImports.Concat(allUserImports).ToList();
        }

        public ExternalApplicationPoco WriteExternalApplication(ExternalApplicationPoco poco)
        {
            // The single poco is passed to the batch method as a one-element sequence;
            // FirstOrDefault returns the first written poco, or null if the data layer returns
            // none.
            return _ServiceLocator.GetInstance<ExternalApplicationsDataLayer>().InsertOrUpdatePreparedExternalApplication(poco.AsEnumerable()).FirstOrDefault();
        }

        public void DeleteExternalApplication(ExternalApplicationPoco poco)
        {
            _ServiceLocator.GetInstance<ExternalApplicationsDataLayer>().DeletePreparedExternalApplication(poco.AsEnumerable());
        }

        public void SetTimeoutSettings(ITimeoutSettings settings)
        {
            _TimeoutSettings = settings;
        }

        #endregion

        #region IModuleService Members

        private ITimeoutSettings _TimeoutSettings;

        #endregion
    }
}
