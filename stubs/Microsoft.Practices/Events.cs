// Stand-in for Prism 2's event aggregation (Microsoft.Practices.Composite.Events and
// .Presentation.Events): subscribe with a weak or strong reference, publish on the publisher's
// thread, unsubscribe by token.
using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.Practices.Composite.Events;

namespace Microsoft.Practices.Composite.Events
{
    public class SubscriptionToken { }
}

namespace Microsoft.Practices.Composite.Presentation.Events
{
    public class CompositePresentationEvent<TPayload>
    {
        private sealed class Subscription
        {
            public SubscriptionToken Token;
            public Action<TPayload> Strong;
            public WeakReference Target;
            public MethodInfo Method;
        }

        private readonly List<Subscription> _Subscriptions = new List<Subscription>();

        /// <summary>Without keepSubscriberReferenceAlive the subscriber is held weakly and dropped once collected.</summary>
        public SubscriptionToken Subscribe(Action<TPayload> action, bool keepSubscriberReferenceAlive)
        {
            var subscription = new Subscription { Token = new SubscriptionToken(), Method = action.Method };
            if (keepSubscriberReferenceAlive || action.Target == null) subscription.Strong = action;
            else subscription.Target = new WeakReference(action.Target);
            lock (_Subscriptions) _Subscriptions.Add(subscription);
            return subscription.Token;
        }

        public void Unsubscribe(SubscriptionToken token)
        {
            lock (_Subscriptions) _Subscriptions.RemoveAll(s => s.Token == token);
        }

        /// <summary>Calls every live subscriber in turn; what a subscriber throws reaches the publisher.</summary>
        public void Publish(TPayload payload)
        {
            var actions = new List<Action<TPayload>>();
            lock (_Subscriptions)
            {
                foreach (var subscription in _Subscriptions.ToArray())
                {
                    var target = subscription.Target?.Target;
                    if (subscription.Strong != null) actions.Add(subscription.Strong);
                    else if (target != null) actions.Add((Action<TPayload>)subscription.Method.CreateDelegate(typeof(Action<TPayload>), target));
                    else _Subscriptions.Remove(subscription);
                }
            }
            foreach (var action in actions) action(payload);
        }
    }
}
