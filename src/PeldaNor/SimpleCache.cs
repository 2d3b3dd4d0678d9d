/*
 * In-memory cache with expiry, keyed by any object. Add stores a value with a lifetime in
 * milliseconds, and Get returns it only while that lifetime has not run out. Expired entries stay
 * in the dictionary until Add overwrites them.
 */
using System;
using System.Collections.Generic;

namespace PeldaNor {
    public class SimpleCache {
        private readonly Dictionary<object, CacheValue> cache;

        public SimpleCache() {
            this.cache = new Dictionary<object, CacheValue>();
        }

        public void Add(object key, object value, long duration) {
            // Adding a key that already exists updates that entry in place and restarts its
            // lifetime from now.
            if (cache.TryGetValue(key, out CacheValue cacheValue)) {
                cacheValue.Value = value;
                cacheValue.CreationDate = DateTime.Now;
                cacheValue.Duration = duration;
            }
            else {
                cache.Add(key, new CacheValue(value, DateTime.Now, duration));
            }
        }

        public T Get<T>(object key) {
            if (cache.TryGetValue(key, out CacheValue cacheValue)) {
                // Expiry is strict: with a Duration of 5000, a read 5000 ms after creation still
                // hits, while a read at 5001 ms misses. A missing or expired key leaves null to be
                // cast to T.
                if ((DateTime.Now - cacheValue.CreationDate).TotalMilliseconds > cacheValue.Duration) {
                    cacheValue = null;
                }
            }

            return (T)cacheValue?.Value;
        }

        private class CacheValue {
            public object Value { get; set; }
            public DateTime CreationDate { get; set; }
            public long Duration { get; set; }

            public CacheValue(object value, DateTime creationDate, long duration) {
                this.Value = value;
                this.CreationDate = creationDate;
                this.Duration = duration;
            }
        }
    }
}
