/*
 * Base for effects that act repeatedly rather than once. Apply does not change the target itself;
 * it attaches an OverTimeUnitEffectComponent to the target that carries this effect. Subclasses
 * supply the per-tick work in ApplyOverTime. The configuration holds the tick frequency and the
 * tick count.
 */
using System;
using UnityEngine;

namespace PeldaNor
{
    [Serializable]
    public class OverTimeUnitEffectConfiguration
    {
        public float frequency;
        public bool permanent;
        public int ticks;

        public float GetDuration()
        {
            // For example, frequency 0.5 with 4 ticks gives a duration of 2.
            return frequency * ticks;
        }
    }

    public abstract class OverTimeUnitEffect : IUnitEffect
    {
        private readonly OverTimeUnitEffectConfiguration configuration;

        public abstract void SetTarget(GameObject target);

        public abstract GameObject GetTarget();

        public abstract void ApplyOverTime();

        protected OverTimeUnitEffect(OverTimeUnitEffectConfiguration configuration)
        {
            this.configuration = configuration;
        }

        public OverTimeUnitEffectConfiguration GetConfiguration()
        {
            return configuration;
        }

        public void Apply()
        {
            // GetTarget must return an object here, and each call adds another component to it.
            var overTimeUnitEffectComponent = GetTarget().AddComponent<OverTimeUnitEffectComponent>();
            overTimeUnitEffectComponent.unitEffect = this;
        }
    }
}
