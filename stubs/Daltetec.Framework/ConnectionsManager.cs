// Stand-in for the Daltetec framework's connection manager: opens connections on the SQL Server
// stand-in, on the database file the host's setting names; runs work within one transaction.
using System;
using Daltetec.Framework.Server.Core.Infrastructure.DataAccess.SqlServer;

namespace Daltetec.Framework.Server.Core.Infrastructure.DataAccess
{
    /// <summary>The host's database setting.</summary>
    public class DatabaseSettings
    {
        public string DatabaseFile { get; set; }
    }

    public interface IDatabaseConnectionsManager
    {
        IDatabaseConnection CreateConnection();
        T ProcessWithinTransaction<T>(Func<IDatabaseConnection, T> work);
    }

    public class DatabaseConnectionsManager : IDatabaseConnectionsManager
    {
        private readonly DatabaseSettings _Settings;

        public DatabaseConnectionsManager(DatabaseSettings settings)
        {
            _Settings = settings;
        }

        IDatabaseConnection IDatabaseConnectionsManager.CreateConnection()
        {
            return new SqlServerConnection(_Settings.DatabaseFile);
        }

        /// <summary>Commits what the work wrote when it returns; rolls it back when it throws.</summary>
        public T ProcessWithinTransaction<T>(Func<IDatabaseConnection, T> work)
        {
            using (var connection = new SqlServerConnection(_Settings.DatabaseFile))
            {
                connection.BeginTransaction();
                try
                {
                    var result = work(connection);
                    connection.Commit();
                    return result;
                }
                catch
                {
                    connection.Rollback();
                    throw;
                }
            }
        }
    }
}
