/*
 * Abstract base for systems typed by their configuration. The constructor stores the
 * configuration; registration later supplies the event bus and clock, then calls a protected hook
 * that derived classes override. The remaining lifecycle and component hooks are empty. The
 * helpers let a derived class route components into typed collections.
 */
using System;
using System.Collections.Generic;

namespace PeldaNor
{
    public abstract class System<C> : ISystem where C : ISystemConfiguration
    {
        /// <summary>
        /// Set once by the constructor and exposed read-only through Configuration.
        /// </summary>
        private C configuration;
        /// <summary>
        /// Null until OnSystemRegistered(bus, clock) runs, so SystemEventBus and Clock are unusable
        /// inside a derived constructor.
        /// </summary>
        private SystemEventBus systemEventBus;
        private ISystemClock systemClock;

        protected System(C configuration)
        {
            this.configuration = configuration;
        }

        protected C Configuration{ get { return configuration; } }
        protected SystemEventBus SystemEventBus { get { return systemEventBus; } }

        protected ISystemClock Clock { get { return systemClock; } }

        /// <summary>
        /// An override that skips this base call leaves the event bus and clock unset.
        /// </summary>
        public virtual void OnSystemRegistered(SystemEventBus systemEventBus, ISystemClock systemClock)
        {
            this.systemEventBus = systemEventBus;
            this.systemClock = systemClock;

            // Called after both fields are assigned, so the parameterless hook can use them.
            OnSystemRegistered();
        }

        protected virtual void OnSystemRegistered()
        {

        }

        public virtual void OnSystemUnRegistered()
        {

        }

        public virtual void OnComponentRegistered(SystemComponent component)
        {

        }

        public virtual void OnComponentUnregistered(SystemComponent component)
        {

        }

        public virtual void Start()
        {
        }

        public virtual void Update()
        {
        }

        public virtual void Stop()
        {
        }

        /** Helper method to execute given component processors functions in the given order until one of the processors returns a component.*/
        protected void ProcessComponents(params Func<SystemComponent>[] actions)
        {
            foreach (var action in actions)
            {
                // Each processor runs at most once, and the first non-null result stops the loop;
                // if the second of three returns a component, the third never runs.
                if (action() != null)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Returns the cast result even when the filter rejects it, so a rejected but matching
        /// component still counts as handled in ProcessComponents.
        /// </summary>
        protected T AddComponent<T>(SystemComponent component, ICollection<T> collection, Predicate<T> filter = null) where T : SystemComponent
        {
            var result = component as T;
            if (result != null && (filter == null || filter(result)))
            {
                collection.Add(result);
            }

            return result;
        }

        /// <summary>
        /// Mirrors AddComponent: removal happens only for a matching type accepted by the filter,
        /// and the cast result is returned either way.
        /// </summary>
        protected T RemoveComponent<T>(SystemComponent component, ICollection<T> collection, Predicate<T> filter = null) where T : SystemComponent
        {
            var result = component as T;
            if (result != null && (filter == null || filter(result)))
            {
                collection.Remove(result);
            }

            return result;
        }

    }

}
