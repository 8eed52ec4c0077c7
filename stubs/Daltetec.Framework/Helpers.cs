// Stand-in for the Daltetec framework's small helpers: value comparisons, the logging helper,
// which writes to the logger the host sets, and a reader on text with parameters.
using System;
using System.Threading;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Linq;
using Microsoft.Practices.Composite.Logging;

namespace Daltetec.Framework.Shared.Core.SharedFunctions
{
    public static class ValueExtensions
    {
        public static bool EqualsAny<T>(this T value, params T[] values)
        {
            return values.Contains(value);
        }

        public static bool IsNullOrEmpty(this string value)
        {
            return String.IsNullOrEmpty(value);
        }

        public static bool ToBool(this IConvertible value)
        {
            return value != null && Convert.ToBoolean(value);
        }
    }

    public static class LoggingHelper
    {
        private static readonly AsyncLocal<ILoggerFacade> _Logger = new AsyncLocal<ILoggerFacade>();

        /// <summary>The logger of the host that set it, for the calls that flow from there.</summary>
        public static ILoggerFacade Logger { get { return _Logger.Value; } set { _Logger.Value = value; } }

        public static void Write(TraceEventType type, string message, params object[] args)
        {
            if (args.Length > 0) message = String.Format(message, args);
            var category = type <= TraceEventType.Error ? Category.Exception : type == TraceEventType.Warning ? Category.Warn : type == TraceEventType.Information ? Category.Info : Category.Debug;
            Logger?.Log(message, category, type <= TraceEventType.Warning ? Priority.High : Priority.Low);
        }
    }
}

namespace Daltetec.Framework.Server.Core.Infrastructure.DataAccess
{
    public static class ConnectionReaderExtensions
    {
        public static DbDataReader ExecuteReader(this IDatabaseConnection connection, string commandText, params DbParameter[] parameters)
        {
            return connection.ExecuteReader(commandText, CommandType.Text, CommandBehavior.Default, parameters ?? new DbParameter[0]);
        }
    }
}
