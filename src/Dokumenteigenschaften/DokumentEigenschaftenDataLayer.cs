/*
 * Exposes the document-property data layer through the IDokumentEigenschaftenDataLayer interface
 * by forwarding every interface member to the same-named member inherited from
 * DokumentEigenschaftenDataLayerBase. No member here adds logic of its own. SQL column lists, poco
 * construction from a DbDataReader, template queries, stream output and filter conditions all come
 * from the base class, so any change in behaviour belongs there.
 */
using Daltetec.Framework.Server.Core.DokumentEigenschaften;
using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;
using Daltetec.Framework.Shared.Core.AccessControl;
using Daltetec.Framework.Shared.Core.BasicServices;
using Daltetec.Framework.Shared.Core.SharedFunctions;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using Microsoft.Practices.ServiceLocation;

namespace Daltetec.Pelriro.Server.Modules.Allgemein.DokumentEigenschaften
{
    /// <summary>
    /// The interface members are implemented explicitly, so they can only be reached through an
    /// IDokumentEigenschaftenDataLayer reference; the base-class members keep their own
    /// accessibility.
    /// </summary>
    public class DokumentEigenschaftenDataLayer : DokumentEigenschaftenDataLayerBase, IDokumentEigenschaftenDataLayer
    {
        /// <summary>
        /// The service locator, connection manager and exception manager are only handed on to the
        /// base constructor, and this class holds no fields of its own.
        /// </summary>
        public DokumentEigenschaftenDataLayer(IServiceLocator serviceLocator, IDatabaseConnectionsManager databaseConnectionsManager, IExceptionManager exceptionManager) : base(serviceLocator, databaseConnectionsManager, exceptionManager)
        {
        }

        string IDokumentEigenschaftenDataLayer.GetREt_DokumentEigenschaftDefaulSqlColums => REt_DokumentEigenschaftDefaulSqlColums;

        string IDokumentEigenschaftenDataLayer.GetREt_DokumentEigenschaftDefaulSqlColumsFromTemplate(DokumentEigenschaftPoco template)
        {
            return GetREt_DokumentEigenschaftDefaulSqlColumsFromTemplate(template);
        }

        DokumentEigenschaftPoco IDokumentEigenschaftenDataLayer.CreateNewREt_DokumentEigenschaftPoco(DbDataReader dbDataReader)
        {
            return CreateNewREt_DokumentEigenschaftPoco(dbDataReader);
        }

        DokumentEigenschaftPoco IDokumentEigenschaftenDataLayer.CreateNewREt_DokumentEigenschaftPocoByTemplate(DbDataReader dbDataReader, DokumentEigenschaftPoco template)
        {
            return CreateNewREt_DokumentEigenschaftPocoByTemplate(dbDataReader, template);
        }

        IDatabaseTableColumnInformation IDokumentEigenschaftenDataLayer.GetREt_DokumentEigenschaftDatabaseTableColumnInformation => GetREt_DokumentEigenschaftDatabaseTableColumnInformation;

        IEnumerable<DokumentEigenschaftPoco> IDokumentEigenschaftenDataLayer.GetDokumentEigenschaftByTemplate(IDatabaseConnection connection, DokumentEigenschaftPoco template)
        {
            return GetDokumentEigenschaftByTemplate(connection, template);
        }

        /// <summary>
        /// Unlike the other query members, this one takes no IDatabaseConnection; the template, the
        /// callback and its context are passed through unchanged.
        /// </summary>
        Stream IDokumentEigenschaftenDataLayer.GetDokumentEigenschaftByTemplateAsStream(DokumentEigenschaftPoco template, Action<object, object> extendedDataAction, object extendedDataContext)
        {
            return GetDokumentEigenschaftByTemplateAsStream(template, extendedDataAction, extendedDataContext);
        }

        DatabaseConditionResult IDokumentEigenschaftenDataLayer.GetDokumentEigenschaftFilterCondition(IDatabaseConnection connection, DokumentEigenschaftPoco filterTemplate, bool includePermissions)
        {
            return GetDokumentEigenschaftFilterCondition(connection, filterTemplate, includePermissions);
        }
    }
}
