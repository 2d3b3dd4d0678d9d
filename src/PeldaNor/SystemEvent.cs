/*
 * Typed publish-subscribe channel. Invoke runs each subscribed handler synchronously, in the order
 * they subscribed. The no-op initial handler keeps the delegate non-null, so Invoke works with no
 * subscribers.
 */
using System;

namespace PeldaNor
{
    public class SystemEvent<T>
    {
        private event Action<T> handlers = _ => { };

        public void Invoke(T eventData)
        {
            handlers(eventData);
        }

        public void Subscribe(Action<T> handler)
        {
            handlers += handler;
        }
        public void Unsubscribe(Action<T> handler)
        {
            // Removing a handler that was never added leaves the subscriptions unchanged.
            handlers -= handler;
        }
    }
}
