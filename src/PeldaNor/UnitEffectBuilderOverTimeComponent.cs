/*
 * Takes its over-time unit effect from a serialized builder in Initialize; the cast throws when
 * the builder holds another effect type.
 */
using UnityEngine;

namespace PeldaNor
{
    public class UnitEffectBuilderOverTimeComponent : OverTimeUnitEffectComponent
    {
        [HideInSubClass]
        [Expandable]
        [SerializeField]
        private OverTimeUnitEffectBuilder effect;

        protected override void Initialize()
        {
            UnitEffect = (OverTimeUnitEffect)effect.UnitEffect;
        }
    }
}
