/*
 * Destroys objects whose lifespan has run out. On registration, a lifespan component is added to
 * the set, stamped with the clock's current normalized time and announced. Each Update checks
 * every stored start time plus lifespan against the clock. Expired components are removed from the
 * set, their objects are scheduled for destruction and the expiry is announced.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PeldaNor
{
    public class LifespanSystem : SimpleSystem
    {
        private readonly HashSet<LifespanComponent> lifespanComponents;

        public LifespanSystem()
        {
            lifespanComponents = new HashSet<LifespanComponent>();
        }

        public override void OnComponentRegistered(SystemComponent component)
        {
            // InitializeLifespan receives whatever AddComponent returns, and only a non-null
            // result is stamped and announced.
            this.ProcessComponents(() => InitializeLifespan(AddComponent(component, lifespanComponents)));
        }

        public override void OnComponentUnregistered(SystemComponent component)
        {
            RemoveComponent(component, lifespanComponents);
        }

        private LifespanComponent InitializeLifespan(LifespanComponent lifespanComponent)
        {
            if (lifespanComponent != null)
            {
                // The start time comes from the same clock as the expiry check, so lifespan is
                // measured in that normalized time.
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
            // Iterates a copy because expired lifespans are removed inside the loop.
            foreach (LifespanComponent lifespanComponent in lifespanComponents.ToList())
            {
                DestroyExpired(lifespanComponent);
            }
        }

        private void DestroyExpired(LifespanComponent lifespanComponent)
        {
            float timeLeft = ComponentLogic.GetTimeLeft(lifespanComponent, Clock.GetNormalizedTime());

            // Once expired, the lifespan leaves the set, so Destroy and the event happen once
            // although the object stays until its destroy runs.
            if (timeLeft <= 0)
            {
                lifespanComponents.Remove(lifespanComponent);
                // Destruction is delayed by one frame's deltaTime, so the expiry event below goes
                // out while the object still exists.
                Object.Destroy(lifespanComponent.gameObject, Time.deltaTime);

                SystemEventBus.LifespanExpiredEvent.Invoke(new LifespanExpiredEventData
                {
                        lifespanComponent = lifespanComponent
                });
            }
        }
    }
}
