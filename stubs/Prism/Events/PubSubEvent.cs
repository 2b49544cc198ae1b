// Stands in for Prism.Events.PubSubEvent<T> (Prism is not served here): publish a payload to the subscribers.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Prism.Events
{
    /// <summary>
    /// Subscribers are called synchronously on the publishing thread, in subscription order.
    /// A subscriber that is a method of an object is held weakly, as Prism does, so a closed view or
    /// view model is not kept alive by the event and stops receiving once it is collected; static
    /// methods and lambdas over captured locals are held strongly.
    /// </summary>
    public class PubSubEvent<TPayload> : EventBase
    {
        private readonly List<Subscription> _subscriptions = new List<Subscription>();

        public void Subscribe(Action<TPayload> action)
        {
            if (action == null)
                throw new ArgumentNullException(nameof(action));
            lock (_subscriptions)
            {
                _subscriptions.Add(new Subscription(action));
            }
        }

        public void Publish(TPayload payload)
        {
            List<Action<TPayload>> actions = new List<Action<TPayload>>();
            lock (_subscriptions)
            {
                // Subscribers whose target has been collected are dropped here.
                _subscriptions.RemoveAll(s => !s.TryGetAction(out _));
                foreach (Subscription subscription in _subscriptions)
                {
                    if (subscription.TryGetAction(out Action<TPayload> action))
                        actions.Add(action);
                }
            }
            foreach (Action<TPayload> action in actions)
            {
                action(payload);
            }
        }

        private sealed class Subscription
        {
            private readonly Action<TPayload> _strong;
            private readonly WeakReference _target;
            private readonly MethodInfo _method;

            public Subscription(Action<TPayload> action)
            {
                object target = action.Target;
                if (target == null || target.GetType().IsDefined(typeof(CompilerGeneratedAttribute), false))
                {
                    _strong = action;
                }
                else
                {
                    _target = new WeakReference(target);
                    _method = action.Method;
                }
            }

            public bool TryGetAction(out Action<TPayload> action)
            {
                if (_strong != null)
                {
                    action = _strong;
                    return true;
                }
                object target = _target.Target;
                action = target == null ? null : (Action<TPayload>)_method.CreateDelegate(typeof(Action<TPayload>), target);
                return action != null;
            }
        }
    }
}
