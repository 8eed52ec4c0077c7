// Stand-in for the Daltetec framework's table watcher: polls its query while it lives and raises
// DataChanged with the change kind and the rows whenever rows are inserted, updated or deleted.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Threading;
using Microsoft.Practices.ServiceLocation;

namespace Daltetec.Framework.Server.Core.Infrastructure.DataAccess
{
    public enum ChangeKind { Insert, Update, Delete }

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
        private Dictionary<string, string> _Rows;
        private Dictionary<string, T> _Pocos;
        private int _Polling;

        protected WatcherBase(IServiceLocator serviceLocator)
        {
            _ServiceLocator = serviceLocator;
            _Timer = new Timer(_ => Poll(), null, TimeSpan.Zero, PollInterval);
        }

        public event EventHandler<DataChangedEventArgs<T>> DataChanged;

        protected abstract string Sql { get; }

        protected abstract IEnumerable<T> Fill(DbDataReader dbDataReader);

        /// <summary>The key of a row: the Poco's first property, as the first column of its table.</summary>
        private static readonly PropertyInfo KeyProperty = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)[0];

        /// <summary>Runs the query and compares its rows with the last run.</summary>
        private void Poll()
        {
            if (Interlocked.Exchange(ref _Polling, 1) == 1) return;
            try
            {
                List<T> pocos;
                using (var connection = _ServiceLocator.GetInstance<IDatabaseConnectionsManager>().CreateConnection())
                using (var reader = connection.ExecuteReader(Sql, CommandType.Text, CommandBehavior.Default))
                {
                    pocos = Fill(reader).ToList();
                }
                var rows = new Dictionary<string, string>();
                var byKey = new Dictionary<string, T>();
                foreach (var poco in pocos)
                {
                    var key = Convert.ToString(KeyProperty.GetValue(poco));
                    rows[key] = JsonSerializer.Serialize(poco);
                    byKey[key] = poco;
                }
                var previous = _Rows;
                var previousPocos = _Pocos;
                _Rows = rows;
                _Pocos = byKey;
                if (previous == null) return;
                Raise(ChangeKind.Insert, rows.Keys.Where(k => !previous.ContainsKey(k)).Select(k => byKey[k]));
                Raise(ChangeKind.Update, rows.Keys.Where(k => previous.ContainsKey(k) && previous[k] != rows[k]).Select(k => byKey[k]));
                Raise(ChangeKind.Delete, previous.Keys.Where(k => !rows.ContainsKey(k)).Select(k => previousPocos[k]));
            }
            catch (ObjectDisposedException)
            {
            }
            finally
            {
                Interlocked.Exchange(ref _Polling, 0);
            }
        }

        private void Raise(ChangeKind changeKind, IEnumerable<T> data)
        {
            var list = data.ToList();
            var handler = DataChanged;
            if (list.Count > 0 && handler != null && _Timer != null)
            {
                handler(this, new DataChangedEventArgs<T>(changeKind, list));
            }
        }

        public void Dispose()
        {
            var timer = Interlocked.Exchange(ref _Timer, null);
            if (timer != null) timer.Dispose();
        }
    }
}
