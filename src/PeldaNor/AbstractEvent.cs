/*
 * Base for event payloads that carry the raising component as Source.
 */
using UnityEngine;

namespace PeldaNor
{
    public abstract class AbstractEvent<T> where T : AbstractComponent
    {
        public T Source { get; }

        protected AbstractEvent(T source)
        {
            Source = source;
        }
    }
}
