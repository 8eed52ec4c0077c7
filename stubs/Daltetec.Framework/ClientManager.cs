// Stand-in for the Daltetec framework's topic-based client manager (TopicBasedPublishSubscribeModule):
// the sessions logged on to the host and the changes published to them by topic.
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Threading.Tasks;
using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;

namespace Daltetec.Framework.Shared.Core.BasicServices.Common
{
    public class LoggedOnUserPoco
    {
        public string UserName { get; set; }
        public string PcName { get; set; }
    }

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

        public void Add(LoggedOnUserPoco session)
        {
            lock (_Sessions) _Sessions.Add(session);
        }

        public List<LoggedOnUserPoco> GetLoggedOnUsers()
        {
            lock (_Sessions) return new List<LoggedOnUserPoco>(_Sessions);
        }

        /// <summary>What was sent to the sessions, by topic, in order.</summary>
        public List<KeyValuePair<string, List<ChangeInfo>>> Published { get; } = new List<KeyValuePair<string, List<ChangeInfo>>>();

        public Task PublishAsync(string topic, List<ChangeInfo> changes)
        {
            lock (Published) Published.Add(new KeyValuePair<string, List<ChangeInfo>>(topic, changes));
            return Task.CompletedTask;
        }
    }
}
