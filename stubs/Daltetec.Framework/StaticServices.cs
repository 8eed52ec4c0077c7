// Stand-in for the Daltetec framework's static access to the host's services: the connection
// manager and the exception manager that the container built last.
using System;
using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;
using Daltetec.Framework.Shared.Core.SharedFunctions;

namespace Daltetec.Framework.Server.Core.Infrastructure
{
    public static class DatabaseConnectionsManager
    {
        public static IDatabaseConnectionsManager Current { get; set; }

        public static IDatabaseConnection CreateConnection()
        {
            return Current.CreateConnection();
        }
    }

    public static class ExceptionManager
    {
        public static IExceptionManager Current { get; set; }

        public static T Process<T>(Func<T> method, T onException)
        {
            return Current.Process(method, onException);
        }
    }
}
