/*
 * Turns a one-shot amount effect into a repeating one. The over-time effect holds an inner
 * AmountUnitEffect and forwards target get and set to it. Each ApplyOverTime call runs the inner
 * effect's Apply once. ToAmountConfiguration lets subclasses build the inner effect from the same
 * amount, so every tick applies the full configured amount.
 */
using System;
using UnityEngine;

namespace PeldaNor
{
    [Serializable]
    public class AmountOverTimeUnitEffectConfiguration : OverTimeUnitEffectConfiguration
    {
        public int amount;
    }

    public abstract class AmountOverTimeUnitEffect<T> : OverTimeUnitEffect
            where T : AmountUnitEffect
    {
        private readonly T unitEffect;
        private GameObject target;

        protected AmountOverTimeUnitEffect(OverTimeUnitEffectConfiguration configuration, T unitEffect)
                : base(configuration)
        {
            this.unitEffect = unitEffect;
        }

        public T GetUnitEffect()
        {
            return unitEffect;
        }

        public override void SetTarget(GameObject target)
        {
            unitEffect.SetTarget(target);
        }

        public override GameObject GetTarget()
        {
            return unitEffect.GetTarget();
        }

        public override void ApplyOverTime()
        {
            unitEffect.Apply();
        }

        /// <summary>
        /// Only amount is copied; frequency, ticks and permanent stay with the over-time
        /// configuration and never reach the inner effect.
        /// </summary>
        protected static AmountUnitEffectConfiguration ToAmountConfiguration(
                AmountOverTimeUnitEffectConfiguration configuration)
        {
            return new AmountUnitEffectConfiguration
            {
                    amount = configuration.amount
            };
        }
    }
}
