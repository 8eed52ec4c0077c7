// Stand-in for the Daltetec framework's container lifetime parts: a base class told when its
// container is disposed, and the step the host runs on every instance once all modules are loaded.
using Microsoft.Practices.ServiceLocation;

namespace Daltetec.Framework.Shared.Core.SharedFunctions
{
    public interface IContainerInitialized
    {
        void ContainerInitializeInstance();
    }

    public abstract class ContainerLifetimeBase
    {
        protected ContainerLifetimeBase(IServiceLocator serviceLocator)
        {
            ServiceLocator = serviceLocator;
            ((ServiceContainer)serviceLocator).Disposing += (sender, e) => OnServiceLocatorDisposing();
        }

        protected IServiceLocator ServiceLocator { get; private set; }

        protected abstract void OnServiceLocatorDisposing();
    }
}
