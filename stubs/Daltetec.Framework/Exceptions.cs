// Stand-in for the Daltetec framework's exception handling: ExceptionManager.Process runs a call,
// logs what it throws and returns the fallback; ErrorInfo describes a fault sent to clients.
using System;
using System.ServiceModel;
using Daltetec.Framework.Shared.Core.BasicServices;
using Microsoft.Practices.Composite.Logging;

namespace Daltetec.Framework.Shared.Core.BasicServices
{
    public partial class ErrorInfo
    {
        public ErrorInfo(string message) { Message = message; }

        public string Message { get; set; }

        public FaultException<ErrorInfo> CreateFaultException()
        {
            return new FaultException<ErrorInfo>(this, Message);
        }
    }
}

namespace Daltetec.Framework.Shared.Core.SharedFunctions
{
    public interface IExceptionManager
    {
        T Process<T>(Func<T> method, T onException);
        T Process<T>(Func<T> method);
        bool Process(Action action);
    }

    public class ExceptionManager : IExceptionManager
    {
        private readonly ILoggerFacade _Logger;

        public ExceptionManager(ILoggerFacade logger)
        {
            _Logger = logger;
        }

        public T Process<T>(Func<T> method, T onException)
        {
            try
            {
                return method();
            }
            catch (Exception e)
            {
                _Logger.Log(e.ToString(), Category.Exception, Priority.High);
                return onException;
            }
        }

        public T Process<T>(Func<T> method)
        {
            return Process(method, default(T));
        }

        public bool Process(Action action)
        {
            return Process(() => { action(); return true; }, false);
        }
    }
}
