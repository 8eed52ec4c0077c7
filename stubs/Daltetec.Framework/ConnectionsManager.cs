// Stand-in for the Daltetec framework's connection manager: opens connections on the SQL Server
// stand-in, on the database file the host's setting names.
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
    }
}
