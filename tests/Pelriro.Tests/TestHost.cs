/*
 * Builds the same ApplicationHost the application start builds, on a new database file in the temp
 * folder, and acts as its logger. The test classes resolve services from its container through
 * Get. They seed and count rows with raw parameterised SQL through Sql and Count, and build filter
 * templates with the two Where helpers. Log collects every message the host logs, so tests can
 * search it. Dispose shuts the host down and then deletes the database file and its side files.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;
using Daltetec.Framework.Shared.Core.BasicServices;
using Daltetec.Framework.Shared.Core.BusinessEntities;
using Microsoft.Practices.Composite.Logging;
using Pelriro.Host;

namespace Pelriro.Tests
{
    /// <summary>The host as the start builds it, on a new database file, with its log kept.</summary>
    public sealed class TestHost : IDisposable, ILoggerFacade
    {
        /// <summary>
        /// userId defaults to 7, and the year-forward tests expect that value as the employee on
        /// the records they create.
        /// </summary>
        public TestHost(int userId = 7)
        {
            // A Guid in the name keeps the databases of parallel or repeated tests apart.
            File = Path.Combine(Path.GetTempPath(), "pelriro-" + Guid.NewGuid().ToString("N") + ".db");
            Host = new ApplicationHost(new HostSettings { DatabaseFile = File, UserId = userId }, this);
        }

        public string File { get; private set; }
        public ApplicationHost Host { get; private set; }
        public List<string> Log { get; } = new List<string>();

        public T Get<T>() { return Host.Container.GetInstance<T>(); }

        /// <summary>Runs T-SQL on the database, with the values as @p0, @p1, ...</summary>
        public void Sql(string sql, params object[] values)
        {
            using (var connection = Get<IDatabaseConnectionsManager>().CreateConnection())
                connection.ExecuteNonQuery(sql, CommandType.Text, values.Select((v, i) => connection.CreateParameter("@p" + i, () => v)).ToArray());
        }

        /// <summary>The number of rows of "table [WHERE ...]", with the values as @p0, @p1, ...</summary>
        public long Count(string sql, params object[] values)
        {
            using (var connection = Get<IDatabaseConnectionsManager>().CreateConnection())
                return connection.ExecuteScalar<long>("SELECT COUNT(*) FROM " + sql, values.Select((v, i) => connection.CreateParameter("@p" + i, () => v)).ToArray());
        }

        /// <summary>
        /// Adds one filter condition to the given template and returns the template, so several
        /// calls can be chained on the same instance.
        /// </summary>
        public static T Where<T>(T template, string property, ConditionOperator op, object value = null) where T : PocoBase
        {
            template.FilterConditions.Add(new FilterCondition { PropertyName = property, Operator = op, Value = value });
            return template;
        }

        public static T Where<T>(string property, object value) where T : PocoBase, new()
        {
            // Shortcut for a fresh template with a single equality condition.
            return Where(new T(), property, ConditionOperator.Equal, value);
        }

        void ILoggerFacade.Log(string message, Category category, Priority priority)
        {
            // Locking on the list serialises log calls that arrive at the same time, so no Add is
            // lost.
            lock (Log) Log.Add(message);
        }

        public void Dispose()
        {
            Host.Dispose();
            // Besides the database file itself, the -wal and -shm side files are removed too. An
            // IOException on any of them is swallowed so cleanup never fails a test.
            foreach (var suffix in new[] { "", "-wal", "-shm" })
            {
                try { System.IO.File.Delete(File + suffix); } catch (IOException) { }
            }
        }
    }
}
