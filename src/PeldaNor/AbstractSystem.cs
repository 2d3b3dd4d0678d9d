/*
 * Base for configurable systems. Assigning Configuration restarts a clock and then calls the
 * subclass hook, so subclasses can rebuild themselves and read the seconds since the latest
 * assignment through TimePassed.
 */
using System;
using UnityEngine;

namespace PeldaNor
{
    [Serializable]
    public class SystemConfiguration
    {
    }

    public abstract class AbstractSystem<T> : AbstractComponent where T : SystemConfiguration
    {
        [SerializeField]
        private T configuration;
        /// <summary>
        /// Stays 0 until a configuration is assigned, so until then TimePassed measures from game
        /// start.
        /// </summary>
        private float startTime;

        public T Configuration
        {
            get => configuration;
            set
            {
                // The clock is reset before the hook runs, so TimePassed reads about zero inside
                // OnConfigurationSet.
                startTime = Time.time;
                configuration = value;
                OnConfigurationSet();
            }
        }

        protected abstract void OnConfigurationSet();

        protected float TimePassed()
        {
            return Time.time - startTime;
        }
    }
}
