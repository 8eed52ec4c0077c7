// Stand-in for the Daltetec framework's table watcher: reads its query when created, then polls it
// while it lives and raises DataChanged with the change kind and the rows whenever rows are
// inserted, updated or deleted.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using Daltetec.Framework.Server.Core.Infrastructure.DataAccess.SqlServer;
using System.Threading;
using Daltetec.Framework.Shared.Core.SharedFunctions;
using Microsoft.Practices.ServiceLocation;

namespace Daltetec.Framework.Server.Core.Infrastructure.DataAccess
{
    public enum ChangeKind { Insert, Update, Delete, Created = Insert, Changed = Update }

    public class DataChangedEventArgs<T> : EventArgs
    {
        public DataChangedEventArgs(ChangeKind changeKind, IList<T> data)
        {
            ChangeKind = changeKind;
            Data = data;
        }

        public ChangeKind ChangeKind { get; private set; }
        public IList<T> Data { get; private set; }
    }

    public abstract class WatcherBase<T> : IDisposable
    {
        /// <summary>How often the query is run.</summary>
        public static TimeSpan PollInterval = TimeSpan.FromMilliseconds(200);

        private readonly IServiceLocator _ServiceLocator;
        private Timer _Timer;
        private ResultSet _Rows;
        private int _Polling;

        /// <summary>Reads the rows as they are now; changes from here on are raised.</summary>
        protected WatcherBase(IServiceLocator serviceLocator)
        {
            _ServiceLocator = serviceLocator;
            _Rows = Query();
            _Timer = new Timer(_ => Poll(), null, PollInterval, PollInterval);
        }

        public event EventHandler<DataChangedEventArgs<T>> DataChanged;

        protected abstract string Sql { get; }

        protected abstract IEnumerable<T> Fill(DbDataReader dbDataReader);

        private ResultSet Query()
        {
            using (var connection = _ServiceLocator.GetInstance<IDatabaseConnectionsManager>().CreateConnection())
            {
                return ((SqlServerDataReader)connection.ExecuteReader(Sql, CommandType.Text, CommandBehavior.Default)).Sets[0];
            }
        }

        /// <summary>
        /// Runs the query and compares its rows with the last run, each keyed by its first column;
        /// what fails goes to the exception manager, and the next run tries again.
        /// </summary>
        private void Poll()
        {
            if (Interlocked.Exchange(ref _Polling, 1) == 1) return;
            try
            {
                _ServiceLocator.GetInstance<IExceptionManager>().Process(() =>
                {
                    var previous = _Rows;
                    var rows = Query();
                    var before = previous.Rows.ToDictionary(r => Convert.ToString(r[0]), Text);
                    var now = rows.Rows.ToDictionary(r => Convert.ToString(r[0]), Text);
                    _Rows = rows;
                    Raise(ChangeKind.Insert, rows, r => !before.ContainsKey(Convert.ToString(r[0])));
                    Raise(ChangeKind.Update, rows, r => before.ContainsKey(Convert.ToString(r[0])) && before[Convert.ToString(r[0])] != Text(r));
                    Raise(ChangeKind.Delete, previous, r => !now.ContainsKey(Convert.ToString(r[0])));
                });
            }
            finally
            {
                Interlocked.Exchange(ref _Polling, 0);
            }
        }

        private static string Text(object[] row)
        {
            return String.Join("\u0001", row.Select(v => v is byte[] ? Convert.ToBase64String((byte[])v) : Convert.ToString(v)));
        }

        /// <summary>Raises the change for the rows it selects, as the Pocos that Fill makes of them.</summary>
        private void Raise(ChangeKind changeKind, ResultSet rows, Func<object[], bool> select)
        {
            var changed = rows.With(rows.Rows.Where(select));
            var handler = DataChanged;
            if (changed.Rows.Count > 0 && handler != null && _Timer != null)
            {
                handler(this, new DataChangedEventArgs<T>(changeKind, Fill(new SqlServerDataReader(new List<ResultSet> { changed }, 0)).ToList()));
            }
        }

        public void Dispose()
        {
            var timer = Interlocked.Exchange(ref _Timer, null);
            if (timer != null) timer.Dispose();
        }
    }
}
