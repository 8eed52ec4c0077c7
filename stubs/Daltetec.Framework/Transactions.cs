// Stand-in for the Daltetec framework's transaction manager: a connection with a transaction that
// commits when its token is disposed, or rolls back when it is disposed during an exception, and work
// run within a transaction that rolls back on failure.
using System;
using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;

namespace Daltetec.Framework.Server.Core.DataAccess
{
    public interface ITransactionToken<T> : IDisposable
    {
        T Connection { get; }
    }

    public interface ITransactionManager<T>
    {
        ITransactionToken<T> GetConnection(bool startTransaction);
    }

    public class TransactionManager : ITransactionManager<IDatabaseConnection>
    {
        private readonly IDatabaseConnectionsManager _DatabaseConnectionsManager;

        public TransactionManager(IDatabaseConnectionsManager databaseConnectionsManager)
        {
            _DatabaseConnectionsManager = databaseConnectionsManager;
        }

        public ITransactionToken<IDatabaseConnection> GetConnection(bool startTransaction)
        {
            return new Token(_DatabaseConnectionsManager.CreateConnection(), startTransaction);
        }

        private sealed class Token : ITransactionToken<IDatabaseConnection>
        {
            private readonly bool _Transaction;

            public Token(IDatabaseConnection connection, bool startTransaction)
            {
                Connection = connection;
                _Transaction = startTransaction;
                if (startTransaction) connection.BeginTransaction();
            }

            public IDatabaseConnection Connection { get; private set; }

            public void Dispose()
            {
                try
                {
                    // Disposed while an exception is on its way out: what the work wrote goes.
                    if (_Transaction && System.Runtime.InteropServices.Marshal.GetExceptionPointers() != IntPtr.Zero) Connection.Rollback();
                    else if (_Transaction) Connection.Commit();
                }
                finally
                {
                    Connection.Dispose();
                }
            }
        }
    }
}

namespace Daltetec.Framework.Server.Core.Infrastructure.DataAccess
{
    public static class TransactionExtensions
    {
        /// <summary>Runs the work in a transaction on a new connection: committed when it returns true, else rolled back.</summary>
        public static bool ProcessWithinTransaction(this IDatabaseConnectionsManager manager, Func<IDatabaseConnection, bool> work)
        {
            using (var connection = manager.CreateConnection())
            {
                connection.BeginTransaction();
                try
                {
                    var done = work(connection);
                    if (done) connection.Commit(); else connection.Rollback();
                    return done;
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
