// Stand-in for the Daltetec framework's SQL text helpers: IN lists with one parameter per value.
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Text;

namespace Daltetec.Framework.Server.Core.Infrastructure.DataAccess
{
    public static class SqlGeneratorHelper
    {
        /// <summary>Appends format with {0} as "(@prefix0, @prefix1, ...)" when values has any, and adds their parameters.</summary>
        public static void AddInStatementIfListHasValues<T>(StringBuilder sb, IList<T> values, string format, List<DbParameter> parameters, string prefix, IDatabaseConnection connection)
        {
            if (values == null || values.Count == 0) return;
            var names = values.Select((v, i) => "@" + prefix + (parameters.Count + i)).ToList();
            parameters.AddRange(values.Select((v, i) => connection.CreateParameter(names[i], () => v)));
            sb.AppendFormat(format, "(" + String.Join(", ", names) + ")");
        }
    }
}
