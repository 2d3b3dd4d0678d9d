/*
 * Owns one game session: it takes the list of systems from a game mode, connects them to the
 * shared event bus and clock, and forwards component registrations to every system. Systems is
 * null until Start assigns it and again after Destroy, so Update belongs between those two calls.
 * Components that register before Start are held in a set and replayed to all systems once they
 * are registered and started. Destroy detaches from the static component events, stops the systems
 * and then unregisters them.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PeldaNor
{
    public class World
    {
        private SystemEventBus systemEventBus;
        /// <summary>
        /// Components seen while Systems is null; AddComponentsNotRegistered replays and then
        /// clears them.
        /// </summary>
        private readonly HashSet<SystemComponent> componentsNotRegistered;

        private IGameMode gameMode;
        private ISystemClock systemClock;
        private float lastStartTime;

        public World(SystemEventBus systemEventBus)
        {
            this.systemEventBus = systemEventBus;

            componentsNotRegistered = new HashSet<SystemComponent>();
            systemClock = new WorldSystemClock(this);

            // These are static events, so components register here even before Start; Destroy
            // removes both handlers.
            SystemComponent.ComponentRegistered += OnComponentRegistered;
            SystemComponent.ComponentUnregistered += OnComponentUnregistered;
        }

        public void Start(IGameMode gameMode)
        {
            this.gameMode = gameMode;
            Systems = gameMode.GetSystems();

            // Systems subscribe to the bus and start before the waiting components reach them.
            RegisterCurrentSystems();
            StartCurrentSystems();
            AddComponentsNotRegistered();

            Debug.Log("World started: " + gameMode.GetType().Name);
        }

        public void Destroy()
        {
            SystemComponent.ComponentRegistered -= OnComponentRegistered;
            SystemComponent.ComponentUnregistered -= OnComponentUnregistered;

            StopCurrentSystems();
            UnRegisterCurrentSystems();

            Systems.Clear();
            Systems = null;

            systemEventBus = null;
            gameMode = null;
            systemClock = null;

            Debug.Log("World destroyed.");
        }

        public void Update()
        {
            foreach (var system in Systems)
                system.Update();
        }

        private void RegisterCurrentSystems()
        {
            foreach (var system in Systems)
                system.OnSystemRegistered(systemEventBus, systemClock);
        }

        private void StartCurrentSystems()
        {
            foreach (var system in Systems)
                system.Start();

            // Marks time zero for GetNormalizedTime, e.g. a start at Time.time 12.5 makes 20 read
            // as 7.5.
            lastStartTime = Time.time;
        }

        private void StopCurrentSystems()
        {
            foreach (var system in Systems)
                system.Stop();
        }

        private void UnRegisterCurrentSystems()
        {
            foreach (var system in Systems)
                system.OnSystemUnRegistered();
        }

        public IGameMode GetGameMode()
        {
            return gameMode;
        }

        public float GetNormalizedTime()
        {
            return Time.time - lastStartTime;
        }

        private void AddComponentsNotRegistered()
        {
            foreach (var component in componentsNotRegistered)
            foreach (var system in Systems)
                system.OnComponentRegistered(component);

            componentsNotRegistered.Clear();
        }

        private void OnComponentRegistered(SystemComponent component)
        {
            // Every component gets the bus, whether it is forwarded now or held for later.
            component.SystemEventBus = SystemEventBus;

            if (Systems != null)
            {
                foreach (var system in Systems)
                    system.OnComponentRegistered(component);
            }
            else
            {
                componentsNotRegistered.Add(component);
            }
        }

        private void OnComponentUnregistered(SystemComponent component)
        {
            if (Systems != null)
            {
                foreach (var system in Systems)
                    system.OnComponentUnregistered(component);
            }
            else
            {
                // Dropping a waiting component here stops it from being replayed at Start.
                componentsNotRegistered.Remove(component);
            }

            // The bus is detached only after every system has been told of the removal.
            component.SystemEventBus = null;
        }

        public SystemEventBus SystemEventBus
        {
            get { return systemEventBus; }
        }

        public ISystemClock SystemClock
        {
            get { return systemClock; }
        }

        public List<ISystem> Systems { get; private set; }
    }
}
