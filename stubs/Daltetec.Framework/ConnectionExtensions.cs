// Stand-in for the Daltetec framework's shorter connection calls: parameters without precision or
// scale, and readers on plain text.
using System;
using System.Data;
using System.Data.Common;

namespace Daltetec.Framework.Server.Core.Infrastructure.DataAccess
{
    public static class ConnectionExtensions
    {
        public static DbParameter CreateParameter(this IDatabaseConnection connection, string parameterName, Func<object> valueFunction, DbType type, int size, byte precision = 0)
        {
            return connection.CreateParameter(parameterName, valueFunction, type, size, precision, 0);
        }

        public static DbParameter CreateParameter(this IDatabaseConnection connection, string parameterName, DbType type, int size, byte precision = 0)
        {
            return connection.CreateParameter(parameterName, type, size, precision, 0);
        }

        public static DbDataReader ExecuteReader(this IDatabaseConnection connection, string commandText, CommandType commandType = CommandType.Text)
        {
            return connection.ExecuteReader(commandText, commandType, CommandBehavior.Default);
        }
    }
}
