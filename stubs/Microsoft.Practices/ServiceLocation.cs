// Stand-in for the Common Service Locator 1.x contract (Microsoft.Practices.ServiceLocation),
// which no registry serves under this namespace: the called members only.
using System;

namespace Microsoft.Practices.ServiceLocation
{
    public interface IServiceLocator : IServiceProvider
    {
        object GetInstance(Type serviceType);
        TService GetInstance<TService>();
        TService GetInstance<TService>(string key);
    }

    public class ActivationException : Exception
    {
        public ActivationException(string message, Exception innerException = null) : base(message, innerException) { }
    }
}
