// Stand-in for the Daltetec framework's Cmc cache manager: the host's switch for the Cmc caches;
// whoever registers an action is told the switch's state at once and on every change.
using System;
using System.Collections.Generic;

namespace Daltetec.Framework.Shared.Core.BasicServices
{
    public interface ICmcCacheManager
    {
        void RegisterCacheAction(object owner, Action<bool> cacheAction);
    }

    public class CmcCacheManager : ICmcCacheManager
    {
        private readonly Dictionary<object, Action<bool>> _Actions = new Dictionary<object, Action<bool>>();
        private bool _IsEnabled;

        public bool IsEnabled
        {
            get { return _IsEnabled; }
            set
            {
                List<Action<bool>> actions;
                lock (_Actions)
                {
                    _IsEnabled = value;
                    actions = new List<Action<bool>>(_Actions.Values);
                }
                actions.ForEach(action => action(value));
            }
        }

        public void RegisterCacheAction(object owner, Action<bool> cacheAction)
        {
            lock (_Actions) _Actions[owner] = cacheAction;
            cacheAction(_IsEnabled);
        }
    }
}
