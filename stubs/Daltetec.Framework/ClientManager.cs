// Stand-in for the Daltetec framework's topic-based client manager (TopicBasedPublishSubscribeModule):
// the sessions logged on to the host.
using System.Collections.Generic;

namespace Daltetec.Framework.Shared.Core.BasicServices.Common
{
    public class LoggedOnUserPoco
    {
        public string UserName { get; set; }
        public string PcName { get; set; }
    }

    public interface ITopicBasedClientManager
    {
        List<LoggedOnUserPoco> GetLoggedOnUsers();
    }

    public class TopicBasedClientManager : ITopicBasedClientManager
    {
        private readonly List<LoggedOnUserPoco> _Sessions = new List<LoggedOnUserPoco>();

        public void Add(LoggedOnUserPoco session)
        {
            lock (_Sessions) _Sessions.Add(session);
        }

        public List<LoggedOnUserPoco> GetLoggedOnUsers()
        {
            lock (_Sessions) return new List<LoggedOnUserPoco>(_Sessions);
        }
    }
}
