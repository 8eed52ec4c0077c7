/*
 * Exposes ListenLayoutVerwaltung reads, writes and deletes as a service. Each operation resolves
 * IListenLayoutVerwaltungDataLayer from the service locator, forwards the call to it and copies
 * enumerable results into lists. Besides the locator, the service keeps only the timeout settings,
 * and its ServiceBehavior lets concurrent calls run on the same instance.
 */
namespace Daltetec.Pelriro.Server.Modules.Allgemein.ListenLayoutVerwaltung
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.ServiceModel;

    using Microsoft.Practices.ServiceLocation;

    using Daltetec.Framework.Shared.Core.SharedFunctions;
    using Daltetec.Framework.Shared.Core.BasicServices;
    using Daltetec.Framework.Server.Core.ListenLayoutVerwaltung;

    /// <summary>
    /// Multiple concurrency lets calls overlap on one instance. Because each method takes its own
    /// data layer from the locator, no per-call state passes through fields.
    /// </summary>
    [ServiceBehavior(ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class ListenLayoutVerwaltungService : IListenLayoutVerwaltungService, IModuleServiceContract
    {
        private ITimeoutSettings _TimeoutSettings;

        /// <summary>
        /// Gets or sets the ServiceLocator
        /// </summary>
        protected IServiceLocator ServiceLocator { get; private set; }
        /// <summary>
        /// Initializes a new instance of the <see cref="ListenLayoutVerwaltungService" /> class.
        /// </summary>
        /// <param name="serviceLocator">The ServiceLocator</param>
        public ListenLayoutVerwaltungService(IServiceLocator serviceLocator)
        {
            this.ServiceLocator = serviceLocator;
        }

        /// <summary>
        /// Returns the entries the data layer finds for the given principal Id, and ToList copies
        /// them into the List the signature requires.
        /// </summary>
        public List<ListenLayoutVerwaltungPoco> GetListenLayoutVerwaltung(Guid principal_Id)
        {
            var dal = ServiceLocator.GetInstance<IListenLayoutVerwaltungDataLayer>();
            return dal.GetAllListenLayoutVerwaltungByPrincipal(principal_Id).ToList();       
        }

        public List<ListenLayoutVerwaltungPoco> GetAllListenLayoutVerwaltung()
        {
            var dal = ServiceLocator.GetInstance<IListenLayoutVerwaltungDataLayer>();
            return dal.GetAllListenLayoutVerwaltung().ToList();
        }

        /// <summary>
        /// Hands the whole list to the data layer's prepared insert-or-update and returns, as a new
        /// list, the records the data layer gives back after writing.
        /// </summary>
        public List<ListenLayoutVerwaltungPoco> WriteGetListenLayoutVerwaltung(List<ListenLayoutVerwaltungPoco> pocos)
        {
            var dal = ServiceLocator.GetInstance<IListenLayoutVerwaltungDataLayer>();
            return dal.InsertOrUpdatePreparedListenLayoutVerwaltung(pocos).ToList();
        }

        public ListenLayoutVerwaltungPoco WriteGetListeLayoutVerwaltung(ListenLayoutVerwaltungPoco poco)
        {
            var dal = ServiceLocator.GetInstance<IListenLayoutVerwaltungDataLayer>();
            return dal.InsertOrUpdateListenLayoutVerwaltung(poco);
        }

        public void DeleteListeLayoutVerwaltung(List<ListenLayoutVerwaltungPoco> pocos)
        {
            var dal = ServiceLocator.GetInstance<IListenLayoutVerwaltungDataLayer>();
            dal.DeletePreparedListenLayoutVerwaltung(pocos);
        }

        public void SetTimeoutSettings(ITimeoutSettings settings)
        {
            this._TimeoutSettings = settings;
        }
    }
}
