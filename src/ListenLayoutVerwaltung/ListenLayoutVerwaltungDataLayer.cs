 /*
  * Exposes a data layer through IListenLayoutVerwaltungDataLayer by forwarding each interface
  * member, unchanged, to the like-named member inherited from ListenLayoutVerwaltungDataLayerBase.
  * The class adds no state or logic of its own, so results, null handling and failures come from
  * the base members.
  */
 using System;
using System.Collections.Generic;
using System.Data.Common;
using Microsoft.Practices.ServiceLocation;
using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;
using Daltetec.Framework.Server.Core.ListenLayoutVerwaltung;
using Daltetec.Framework.Shared.Core.BasicServices;
using Daltetec.Framework.Shared.Core.SharedFunctions;
using Daltetec.Pelriro.Server.Modules.Allgemein.ListenLayoutVerwaltung;

namespace Daltetec.Pelriro.Server.Modules.Allgemein.ListenLayoutVerwaltung
{
    /// <summary>
    /// Every interface member is implemented explicitly, so these wrappers are reachable only
    /// through an IListenLayoutVerwaltungDataLayer reference.
    /// </summary>
    public class ListenLayoutVerwaltungDataLayer : ListenLayoutVerwaltungDataLayerBase, IListenLayoutVerwaltungDataLayer
    {
        /// <summary>
        /// The three services go straight to the base constructor; nothing is stored here.
        /// </summary>
        public ListenLayoutVerwaltungDataLayer(IServiceLocator serviceLocator, IDatabaseConnectionsManager databaseConnectionsManager, IExceptionManager exceptionManager)
            : base(serviceLocator, databaseConnectionsManager, exceptionManager)
        {
        }

        /// <summary>
        /// Each read goes to the base property again; no value is cached in this class.
        /// </summary>
        string IListenLayoutVerwaltungDataLayer.GetSYSt_ListenLayoutVerwaltungDefaulSqlColums
        {
            get
            {
                return SYSt_ListenLayoutVerwaltungDefaulSqlColums;
            }
        }

        string IListenLayoutVerwaltungDataLayer.GetSYSt_ListenLayoutVerwaltungDefaulSqlColumsFromTemplate(ListenLayoutVerwaltungPoco template)
        {
            return GetSYSt_ListenLayoutVerwaltungDefaulSqlColumsFromTemplate(template);
        }

        /// <summary>
        /// The reader is passed on untouched; this wrapper neither advances, closes nor disposes
        /// it.
        /// </summary>
        ListenLayoutVerwaltungPoco IListenLayoutVerwaltungDataLayer.CreateNewSYSt_ListenLayoutVerwaltungPoco(DbDataReader dbDataReader)
        {
            return CreateNewSYSt_ListenLayoutVerwaltungPoco(dbDataReader);
        }

        ListenLayoutVerwaltungPoco IListenLayoutVerwaltungDataLayer.CreateNewSYSt_ListenLayoutVerwaltungPocoByTemplate(DbDataReader dbDataReader, ListenLayoutVerwaltungPoco template)
        {
            return CreateNewSYSt_ListenLayoutVerwaltungPocoByTemplate(dbDataReader, template);
        }

        IDatabaseTableColumnInformation IListenLayoutVerwaltungDataLayer.GetSYSt_ListenLayoutVerwaltungDatabaseTableColumnInformation
        {
            get
            {
                return GetSYSt_ListenLayoutVerwaltungDatabaseTableColumnInformation;
            }
        }

        /// <summary>
        /// The caller's connection is passed through as given; this wrapper opens or closes nothing
        /// itself.
        /// </summary>
        IEnumerable<ListenLayoutVerwaltungPoco> IListenLayoutVerwaltungDataLayer.GetListenLayoutVerwaltungByTemplate(IDatabaseConnection connection, ListenLayoutVerwaltungPoco template)
        {
            return GetListenLayoutVerwaltungByTemplate(connection, template);
        }

        /// <summary>
        /// Callers reach this method only through the interface, so any default they get for the
        /// two optional parameters comes from the interface declaration, not from the values
        /// written here.
        /// </summary>
        System.IO.Stream IListenLayoutVerwaltungDataLayer.GetListenLayoutVerwaltungByTemplateAsStream(ListenLayoutVerwaltungPoco template, Action<object, object> extendedDataAction = null, object extendedDataContext = null)
        {
            return GetListenLayoutVerwaltungByTemplateAsStream(template, extendedDataAction, extendedDataContext);
        }

        /// <summary>
        /// The includePermissions flag is forwarded as received; its default likewise comes from
        /// the interface declaration.
        /// </summary>
        DatabaseConditionResult IListenLayoutVerwaltungDataLayer.GetListenLayoutVerwaltungFilterCondition(IDatabaseConnection connection, ListenLayoutVerwaltungPoco filterTemplate, bool includePermissions = true)
        {
            return GetListenLayoutVerwaltungFilterCondition(connection, filterTemplate, includePermissions);
        }
    }
}
