// Stand-in for the Daltetec framework's document property contracts: the Poco, the service
// contract and the data layer interface that the document properties module implements.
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
    /// <summary>A key and value of a folder structure (table REt_DokumentEigenschaft).</summary>
    public class DokumentEigenschaftPoco : PocoBase
    {
        public Guid REt_DokumentEigenschaft_Id { get; set { field = value; SetValid(); } }
        public Int32 AS_Id { get; set { field = value; SetValid(); } }
        public String Schluessel { get; set { field = value; SetValid(); } }
        public String Wert { get; set { field = value; SetValid(); } }
        public Byte[] RowVersion { get; set { field = value; SetValid(); } }
    }
}

namespace Daltetec.Framework.Server.Core.DokumentEigenschaften
{
    [ServiceContract]
    public interface IDokumentEigenschaftenService : IModuleServiceContract
    {
        [OperationContract]
        List<DokumentEigenschaftPoco> GetDokumentEigenschaften(Guid idFolderStructure);

        [OperationContract]
        List<DokumentEigenschaftPoco> WriteDokumentEigenschaften(List<DokumentEigenschaftPoco> pocos);
    }

    public interface IDokumentEigenschaftenDataLayer
    {
        string GetREt_DokumentEigenschaftDefaulSqlColums { get; }
        string GetREt_DokumentEigenschaftDefaulSqlColumsFromTemplate(DokumentEigenschaftPoco template);
        DokumentEigenschaftPoco CreateNewREt_DokumentEigenschaftPoco(DbDataReader dbDataReader);
        DokumentEigenschaftPoco CreateNewREt_DokumentEigenschaftPocoByTemplate(DbDataReader dbDataReader, DokumentEigenschaftPoco template);
        IDatabaseTableColumnInformation GetREt_DokumentEigenschaftDatabaseTableColumnInformation { get; }
        IEnumerable<DokumentEigenschaftPoco> GetDokumentEigenschaftByTemplate(IDatabaseConnection connection, DokumentEigenschaftPoco template);
        Stream GetDokumentEigenschaftByTemplateAsStream(DokumentEigenschaftPoco template, Action<object, object> extendedDataAction, object extendedDataContext);
        DatabaseConditionResult GetDokumentEigenschaftFilterCondition(IDatabaseConnection connection, DokumentEigenschaftPoco filterTemplate, bool includePermissions);
        IEnumerable<DokumentEigenschaftPoco> GetAllDokumentEigenschaftByAS_Id(Int32 aS_Id);
        IEnumerable<DokumentEigenschaftPoco> InsertOrUpdatePreparedDokumentEigenschaft(IEnumerable<DokumentEigenschaftPoco> pocos);
    }
}
