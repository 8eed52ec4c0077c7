using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Practices.Composite.Logging;
using Pelriro.Host;

namespace Pelriro.Tests
{
    /// <summary>The host as the start builds it, on a new database file, with its log kept.</summary>
    public sealed class TestHost : IDisposable, ILoggerFacade
    {
        public TestHost(int userId = 7)
        {
            File = Path.Combine(Path.GetTempPath(), "pelriro-" + Guid.NewGuid().ToString("N") + ".db");
            Host = new ApplicationHost(new HostSettings { DatabaseFile = File, UserId = userId }, this);
        }

        public string File { get; private set; }
        public ApplicationHost Host { get; private set; }
        public List<string> Log { get; } = new List<string>();

        public T Get<T>() { return Host.Container.GetInstance<T>(); }

        void ILoggerFacade.Log(string message, Category category, Priority priority)
        {
            lock (Log) Log.Add(message);
        }

        public void Dispose()
        {
            Host.Dispose();
            foreach (var suffix in new[] { "", "-wal", "-shm" })
            {
                try { System.IO.File.Delete(File + suffix); } catch (IOException) { }
            }
        }
    }
}
