// Stand-in for the Daltetec framework's navigation context: the company the session works on,
// which the host sets.
using System;

namespace Daltetec.Framework.Shared.Core.BasicServices
{
    public interface IContext
    {
        Guid ContextId { get; }
    }

    public interface INavigationContext : IContext
    {
    }

    public interface INavigationContextProvider
    {
        INavigationContext Context { get; }
    }

    public class NavigationContext : INavigationContext
    {
        public Guid ContextId { get; set; }
    }

    public class NavigationContextProvider : INavigationContextProvider
    {
        public INavigationContext Context { get; set; }
    }
}
