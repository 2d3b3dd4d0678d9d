using System.Collections.Generic;
using UnityEngine;

namespace PeldaNor
{
    /// <summary>
    /// Stamps each registered lifespan with the clock time and destroys its object once the
    /// lifespan has elapsed.
    /// </summary>
    public class LifespanSystem : SimpleSystem
    {
        private readonly HashSet<LifespanComponent> lifespanComponents;

        public LifespanSystem()
        {
            lifespanComponents = new HashSet<LifespanComponent>();
        }

        public override void OnComponentRegistered(SystemComponent component)
        {
            // The start time is taken at registration, so a lifespan counts from when the
            // component joins the system.
            this.ProcessComponents(() => InitializeLifespan(AddComponent(component, lifespanComponents)));
        }

        public override void OnComponentUnregistered(SystemComponent component)
        {
            RemoveComponent(component, lifespanComponents);
        }

        private LifespanComponent InitializeLifespan(LifespanComponent lifespanComponent)
        {
            // AddComponent can hand back null for components of other types, which are skipped
            // here without an event.
            if (lifespanComponent != null)
            {
                lifespanComponent.startTime = Clock.GetNormalizedTime();

                SystemEventBus.LifespanStartedEvent.Invoke(new LifespanStartedEventData
                {
                        lifespanComponent = lifespanComponent
                });
            }

            return lifespanComponent;
        }

        public override void Update()
        {
            foreach (LifespanComponent lifespanComponent in lifespanComponents)
            {
                DestroyExpired(lifespanComponent);
            }
        }

        /// <summary>
        /// The expired event fires in the same frame as the destroy request; the object itself goes
        /// away one frame later.
        /// </summary>
        private void DestroyExpired(LifespanComponent lifespanComponent)
        {
            float timeLeft = ComponentLogic.GetTimeLeft(lifespanComponent, Clock.GetNormalizedTime());

            // Once expired, this runs again each frame until the component is unregistered, so
            // Destroy and the event can repeat.
            if (timeLeft <= 0)
            {
                Object.Destroy(lifespanComponent.gameObject, Time.deltaTime);

                SystemEventBus.LifespanExpiredEvent.Invoke(new LifespanExpiredEventData
                {
                        lifespanComponent = lifespanComponent
                });
            }
        }
    }
}
