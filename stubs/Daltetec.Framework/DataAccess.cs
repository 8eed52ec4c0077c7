// Stand-in for the Daltetec framework's data access layer: the connection and command
// contracts that the data layers call. The SQL Server stand-in (stubs/SqlServer) implements them.
using System;
using System.Data;
using System.Data.Common;

namespace Daltetec.Framework.Server.Core.Infrastructure.DataAccess
{
    public interface IDatabaseCommand : IDisposable
    {
        /// <summary>Sets the value of the named parameter for the next execution.</summary>
        object this[string parameterName] { get; set; }

        void Prepare();
    }

    public interface IDatabaseConnection : IDisposable
    {
        Version GetDatabaseVersion();

        void BeginTransaction();
        void Commit();
        void Rollback();

        DbParameter CreateParameter(string parameterName, DbType type, int size, byte precision, byte scale);
        DbParameter CreateParameter(string parameterName, Func<object> valueFunction, DbType type, int size, byte precision, byte scale);
        DbParameter CreateParameter(string name, Func<object> value);
        DbParameter CreateParameter(string name, DbType dbType, ParameterDirection direction);

        IDatabaseCommand CreateCommand(string commandText, CommandType commandType, params DbParameter[] parameters);

        DbDataReader ExecuteReader(IDatabaseCommand command);
        DbDataReader ExecuteReader(string commandText, CommandType commandType, CommandBehavior behavior, params DbParameter[] parameters);
        int ExecuteNonQuery(IDatabaseCommand command);
        int ExecuteNonQuery(string commandText, CommandType commandType, params DbParameter[] parameters);
        T ExecuteScalar<T>(string commandText, params DbParameter[] parameters);
    }
}
