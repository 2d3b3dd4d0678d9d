/*
 * Runs timed unit effects. When an effect component registers, it is stamped with a start time,
 * bound to its object and announced. Each update counts how many whole periods of the effect's
 * frequency have passed and applies the effect that many times. When the duration runs out, the
 * component is dropped from the set and destroyed, and an expired event is raised; permanent
 * effects never expire. All times come from Clock.GetNormalizedTime, and lastAppliedTime carries
 * progress from one update to the next.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PeldaNor
{
    public class OverTimeUnitEffectSystem : SimpleSystem
    {
        public OverTimeUnitEffectSystem()
        {
        }

        private readonly HashSet<OverTimeUnitEffectComponent> overTimeComponents = new HashSet<OverTimeUnitEffectComponent>();

        public override void OnComponentRegistered(SystemComponent component)
        {
            // InitializeEffect accepts a null result from AddComponent and then starts nothing.
            ProcessComponents(
                () => InitializeEffect(AddComponent<OverTimeUnitEffectComponent>(component, overTimeComponents))
                );
        }

        public override void OnComponentUnregistered(SystemComponent component)
        {
            RemoveComponent<OverTimeUnitEffectComponent>(component, overTimeComponents);
        }

        public override void Update()
        {
            if (overTimeComponents.Count > 0)
            {
                // Iterates a copy because ApplyOverTime can remove the component from the set
                // through ExpireEffect.
                foreach (OverTimeUnitEffectComponent overTimeComponent in overTimeComponents.ToList())
                {
                    ApplyOverTime(overTimeComponent, Clock.GetNormalizedTime());
                }
            }
        }

        private OverTimeUnitEffectComponent InitializeEffect(OverTimeUnitEffectComponent overTimeComponent)
        {
            if (overTimeComponent != null)
            {
                StartEffect(overTimeComponent);
            }

            return overTimeComponent;
        }

        private void StartEffect(OverTimeUnitEffectComponent overTimeComponent)
        {
            overTimeComponent.startTime = Clock.GetNormalizedTime();
            overTimeComponent.lastAppliedTime = overTimeComponent.startTime;
            overTimeComponent.unitEffect.SetTarget(overTimeComponent.gameObject);

            SystemEventBus.OverTimeUnitEffectStartedEvent.Invoke(new OverTimeUnitSkillStartedEventData
            {
                overTimeUnitEffectComponent = overTimeComponent
            });
        }

        private void ExpireEffect(OverTimeUnitEffectComponent overTimeComponent)
        {
            overTimeComponents.Remove(overTimeComponent);

            // In the editor the component is removed at once; otherwise Destroy defers it to the
            // end of the frame.
            if (Application.isEditor)
            {
                GameObject.DestroyImmediate(overTimeComponent);
            }
            else
            {
                GameObject.Destroy(overTimeComponent);
            }


            SystemEventBus.OverTimeUnitEffectExpiredEvent.Invoke(new OverTimeUnitSkillExpiredEventData
            {
                overTimeUnitEffectComponent = overTimeComponent
            });
        }

        private void ApplyOverTime(OverTimeUnitEffectComponent overTimeComponent, float currentTime)
        {
            float timeLeft = GetTimeLeft(overTimeComponent, currentTime);
            float unappliedTime = currentTime - overTimeComponent.lastAppliedTime;
            // With 2 left and 0.5 unapplied, 0.5 is used; with -0.3 left and 0.5 unapplied, only
            // 0.2 counts.
            float timeToBeApplied = timeLeft > 0 ? Mathf.Min(unappliedTime, timeLeft) : unappliedTime + timeLeft; // During last tick the time to be applied is negative (so we can remove the amount exceeding duration).
            // Truncation drops partial ticks: 0.5 over a frequency of 0.2 gives 2, and a zero or
            // negative span gives no ticks.
            int applyAmount = (int)(timeToBeApplied / overTimeComponent.unitEffect.GetConfiguration().frequency);

            for (int i = 0; i < applyAmount; i++)
            {
                overTimeComponent.unitEffect.ApplyOverTime();
            }

            // Time keeps building up until at least one tick fires; then the whole span up to
            // currentTime counts as applied, including any remainder below one tick.
            if (applyAmount > 0)
            {
                overTimeComponent.lastAppliedTime = currentTime;
            }

            // Expiry waits until time left is strictly negative, after that update's last ticks
            // have been applied.
            if (timeLeft < 0)
            {
                ExpireEffect(overTimeComponent);
            }
        }

        private float GetTimeLeft(OverTimeUnitEffectComponent overTimeComponent, float currentTime)
        {
            if (overTimeComponent.unitEffect.GetConfiguration().permanent)
            {
                // Being positive, this keeps permanent effects from expiring and lets the
                // unapplied span be used in full unless it exceeds 100.
                return 100f; // Cheat result a bit.
            }

            // Example: started at 10 with a duration of 5, at time 16 this returns -1.
            return overTimeComponent.startTime + overTimeComponent.unitEffect.GetConfiguration().GetDuration() - currentTime;
        }
    }
}
