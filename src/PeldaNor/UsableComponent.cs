/*
 * Shared data for usable components: activation duration, cooldown and energy cost from the
 * Inspector, plus hidden owner and last activation time.
 */
using UnityEngine;

namespace PeldaNor
{
    [DisallowMultipleComponent]
    public abstract class UsableComponent : AbstractComponent
    {
        [Header("Weapon")]
        public float activationDuration = 0.0F;
        public float cooldown;
        public int energyCost = 0;

        [HideInInspector]
        public MonoBehaviour owner;

        [HideInInspector]
        public float lastActivationTime;
    }
}
