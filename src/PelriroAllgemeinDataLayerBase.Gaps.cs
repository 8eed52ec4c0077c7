using System;
using System.Collections.Generic;
using System.Data.Common;
using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;
using Daltetec.Pelriro.Shared.Core.Allgemein;
using Microsoft.Practices.ServiceLocation;

namespace Daltetec.Pelriro.Server.Modules.Allgemein
{
    public abstract partial class PelriroAllgemeinDataLayerBase
    {
        private partial class DokumentInfoWatcher
        {
            public DokumentInfoWatcher(IServiceLocator serviceLocator, Func<DbDataReader, DokumentInfoPoco> createNew) : base(serviceLocator)
            {
                _CreateNew = createNew;
            }

            protected override string Sql
            {
                get { return string.Format("SELECT {0} FROM {1}", DokumentInfoDefaulSqlColums, DokumentInfoTableName); }
            }

            protected override IEnumerable<DokumentInfoPoco> Fill(DbDataReader dbDataReader)
            {
                return GetAll<DokumentInfoPoco>(dbDataReader, IsDokumentInfo, _CreateNew);
            }
        }
    }
}
