/*
 * Defines instant effects that change an integer amount on one component of a target object. The
 * non-generic base lets other code hold any amount effect without knowing its component type. The
 * generic subclass resolves the component of type T when the target is set. Apply then runs the
 * subclass's ApplyIfValid on that component and, when fireEvent is true, publishes the returned
 * effect type with the configured amount on the component's event bus. SetTarget must be called
 * before Apply.
 */
using System;
using UnityEngine;

namespace PeldaNor
{
    [Serializable]
    public class AmountUnitEffectConfiguration
    {
        public int amount;
    }

    public abstract class AmountUnitEffect : IUnitEffect
    {
        public abstract GameObject GetTarget();
        public abstract void SetTarget(GameObject target);

        public abstract void Apply();
    }

    public abstract class AmountUnitEffect<T> : AmountUnitEffect where T : SystemComponent
    {
        private readonly bool fireEvent;
        private GameObject target;
        private T targetComponent;

        public AmountUnitEffectConfiguration Configuration { get; }

        protected AmountUnitEffect(AmountUnitEffectConfiguration configuration, bool fireEvent = true)
        {
            Configuration = configuration;
            this.fireEvent = fireEvent;
        }

        public override void SetTarget(GameObject target)
        {
            this.target = target;
            // The component is looked up once, here, so a T added to the target later is not seen;
            // if the object has no T, Apply does nothing.
            targetComponent = target.GetComponent<T>();
        }

        public override GameObject GetTarget()
        {
            return target;
        }

        public bool GetFireEvent()
        {
            return fireEvent;
        }

        protected abstract UnitEffectType ApplyIfValid(T component);

        public override void Apply()
        {
            if (targetComponent != null)
            {
                if (fireEvent)
                {
                    // ApplyIfValid runs first and its returned effect type becomes part of the
                    // event, so the event reports a change that has already been applied.
                    FireEvent(ApplyIfValid(targetComponent));
                }
                else
                {
                    ApplyIfValid(targetComponent);
                }
            }
        }

        private void FireEvent(UnitEffectType effectType)
        {
            if (targetComponent != null)
            {
                targetComponent.SystemEventBus.UnitSkillAppliedEvent.Invoke(
                        new UnitEffectAppliedEventData
                        {
                                effectType = effectType,
                                unitEffect = this,
                                amount = Configuration.amount
                        });
            }
        }
    }
}
