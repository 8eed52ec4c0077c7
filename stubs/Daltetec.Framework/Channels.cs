// Stand-in for the Daltetec framework's Cmc channel tokens: the way a Cmc reaches its service, in a
// transaction mode; the server token hands out the service instance of the host's container.
using System;
using Microsoft.Practices.ServiceLocation;

namespace Daltetec.Framework.Shared.Core.SharedFunctions
{
    public enum ChannelTransactionMode { Required }

    public abstract class ChannelTokenBase<T> : IDisposable
    {
        public abstract T Channel { get; }

        public virtual void Dispose()
        {
        }
    }
}

namespace Daltetec.Framework.Server.Core.Infrastructure
{
    using Daltetec.Framework.Shared.Core.SharedFunctions;

    public class ServerChannelToken<T> : ChannelTokenBase<T>
    {
        private readonly IServiceLocator _ServiceLocator;

        public ServerChannelToken(ChannelTransactionMode mode, IServiceLocator serviceLocator)
        {
            _ServiceLocator = serviceLocator;
        }

        public override T Channel
        {
            get { return _ServiceLocator.GetInstance<T>(); }
        }
    }
}
