/*
 * Holds one amount-over-time effect configuration, at most one per object.
 */
using UnityEngine;

namespace PeldaNor {
    [DisallowMultipleComponent]
    public class RechargeOverTimeComponent : SystemComponent {
        public AmountOverTimeUnitEffectConfiguration configuration;
    }
}
