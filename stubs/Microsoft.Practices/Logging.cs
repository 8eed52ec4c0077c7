// Stand-in for Prism 2's logging contract (Microsoft.Practices.Composite.Logging).
using System;

namespace Microsoft.Practices.Composite.Logging
{
    public enum Category { Debug, Exception, Info, Warn }

    public enum Priority { High, Low }

    public interface ILoggerFacade
    {
        void Log(string message, Category category, Priority priority);
    }

    /// <summary>Writes each entry as one line to a text writer (standard error by default).</summary>
    public class TextLogger : ILoggerFacade
    {
        public void Log(string message, Category category, Priority priority)
        {
            Console.Error.WriteLine("{0} {1}: {2}", category, priority, message);
        }
    }
}
