// Stand-in for the Daltetec framework's list layout contracts: the Poco, the service contract and
// the data layer interface that the list layout module implements.
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.ServiceModel;
using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;
using Daltetec.Framework.Shared.Core.BasicServices;
using Daltetec.Framework.Shared.Core.BusinessEntities;

namespace Daltetec.Framework.Shared.Core.BasicServices
{
    /// <summary>A stored list layout (table SYSt_ListenLayoutVerwaltung); no principal: shared.</summary>
    public class ListenLayoutVerwaltungPoco : PocoBase
    {
        public Guid SYSt_ListenLayoutVerwaltung_Id { get; set { field = value; SetValid(); } }
        public Int32? AS_Id { get; set { field = value; SetValid(); } }
        public Int32 DokV_Id { get; set { field = value; SetValid(); } }
        public Guid ErstelltDurch { get; set { field = value; SetValid(); } }
        public Guid? BearbeitetDurch { get; set { field = value; SetValid(); } }
        public Guid? SYSt_Principal_Id { get; set { field = value; SetValid(); } }
        public String Titel { get; set { field = value; SetValid(); } }
        public DateTime ErstelltAm { get; set { field = value; SetValid(); } }
        public DateTime? BearbeitetAm { get; set { field = value; SetValid(); } }
        public String Einstellungen { get; set { field = value; SetValid(); } }
        public Byte[] RowVersion { get; set { field = value; SetValid(); } }
    }
}

namespace Daltetec.Framework.Server.Core.ListenLayoutVerwaltung
{
    [ServiceContract]
    public interface IListenLayoutVerwaltungService
    {
        [OperationContract]
        List<ListenLayoutVerwaltungPoco> GetListenLayoutVerwaltung(Guid principal_Id);

        [OperationContract]
        List<ListenLayoutVerwaltungPoco> GetAllListenLayoutVerwaltung();

        [OperationContract]
        List<ListenLayoutVerwaltungPoco> WriteGetListenLayoutVerwaltung(List<ListenLayoutVerwaltungPoco> pocos);

        [OperationContract]
        ListenLayoutVerwaltungPoco WriteGetListeLayoutVerwaltung(ListenLayoutVerwaltungPoco poco);

        [OperationContract]
        void DeleteListeLayoutVerwaltung(List<ListenLayoutVerwaltungPoco> pocos);
    }

    public interface IListenLayoutVerwaltungDataLayer
    {
        string GetSYSt_ListenLayoutVerwaltungDefaulSqlColums { get; }
        string GetSYSt_ListenLayoutVerwaltungDefaulSqlColumsFromTemplate(ListenLayoutVerwaltungPoco template);
        ListenLayoutVerwaltungPoco CreateNewSYSt_ListenLayoutVerwaltungPoco(DbDataReader dbDataReader);
        ListenLayoutVerwaltungPoco CreateNewSYSt_ListenLayoutVerwaltungPocoByTemplate(DbDataReader dbDataReader, ListenLayoutVerwaltungPoco template);
        IDatabaseTableColumnInformation GetSYSt_ListenLayoutVerwaltungDatabaseTableColumnInformation { get; }
        IEnumerable<ListenLayoutVerwaltungPoco> GetListenLayoutVerwaltungByTemplate(IDatabaseConnection connection, ListenLayoutVerwaltungPoco template);
        Stream GetListenLayoutVerwaltungByTemplateAsStream(ListenLayoutVerwaltungPoco template, Action<object, object> extendedDataAction = null, object extendedDataContext = null);
        DatabaseConditionResult GetListenLayoutVerwaltungFilterCondition(IDatabaseConnection connection, ListenLayoutVerwaltungPoco filterTemplate, bool includePermissions = true);
        IEnumerable<ListenLayoutVerwaltungPoco> GetAllListenLayoutVerwaltungByPrincipal(Guid? sYSt_Principal_Id);
        IEnumerable<ListenLayoutVerwaltungPoco> GetAllListenLayoutVerwaltung();
        ListenLayoutVerwaltungPoco InsertOrUpdateListenLayoutVerwaltung(ListenLayoutVerwaltungPoco poco);
        IEnumerable<ListenLayoutVerwaltungPoco> InsertOrUpdatePreparedListenLayoutVerwaltung(IEnumerable<ListenLayoutVerwaltungPoco> pocos);
        void DeletePreparedListenLayoutVerwaltung(IEnumerable<ListenLayoutVerwaltungPoco> pocos);
    }
}
