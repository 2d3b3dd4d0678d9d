/*
 * Wraps a C# event that starts with an empty handler, so Invoke never hits a null delegate, even
 * with no subscribers or after all of them leave. Handlers run synchronously in the order they
 * were added.
 */
using System;

namespace PeldaNor {
  public class GameEvent<T> {

    private event Action<T> handlers = (T eventData) => { };

    public void Invoke(T eventData) {
      handlers(eventData);
    }

    public void Subscribe(Action<T> handler) {
      handlers += handler;
    }

    public void Unsubscribe(Action<T> handler) {
      handlers -= handler;
    }
  }
}
