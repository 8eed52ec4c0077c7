// Stand-in for the Daltetec framework's topic-based client manager (TopicBasedPublishSubscribeModule):
// the sessions logged on to the host, and the messages published to them by topic.
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Threading.Tasks;
using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;
using Daltetec.Framework.Shared.Core.BasicServices.Common;

namespace Daltetec.Framework.Shared.Core.BasicServices.Common
{
    public class LoggedOnUserPoco
    {
        public string UserName { get; set; }
        public string PcName { get; set; }
    }
}

namespace Daltetec.Framework.Shared.Core.BasicServices
{
    public class IdInfo
    {
        public IdInfo(Func<object> id) { Id = id(); }
        public object Id { get; set; }
    }

    /// <summary>A change sent to clients: its kind, the ids it concerns and its data as JSON.</summary>
    public class ChangeInfo
    {
        public ChangeKind ChangeKind { get; set; }
        public List<IdInfo> Ids { get; set; }
        public string Data { get; set; }

        public void Serialize(object data)
        {
            Data = JsonSerializer.Serialize(data, data.GetType());
        }
    }

    public interface ITopicBasedClientManager
    {
        List<LoggedOnUserPoco> GetLoggedOnUsers();
        Task PublishAsync(string topic, List<ChangeInfo> changes);
    }

    public class TopicBasedClientManager : ITopicBasedClientManager
    {
        private readonly List<LoggedOnUserPoco> _Sessions = new List<LoggedOnUserPoco>();

        /// <summary>Raised for every message, as the sessions subscribed to its topic receive it.</summary>
        public event Action<string, List<ChangeInfo>> Published;

        public void Add(LoggedOnUserPoco session)
        {
            lock (_Sessions) _Sessions.Add(session);
        }

        public List<LoggedOnUserPoco> GetLoggedOnUsers()
        {
            lock (_Sessions) return new List<LoggedOnUserPoco>(_Sessions);
        }

        public Task PublishAsync(string topic, List<ChangeInfo> changes)
        {
            Published?.Invoke(topic, changes);
            return Task.CompletedTask;
        }
    }
}
