/*
 * Holds an energy pool with its recharge amount and frequency; lastRechargeTime is runtime state
 * hidden from the Inspector.
 */
using UnityEngine;

namespace PeldaNor {
    [DisallowMultipleComponent]
    public class EnergyComponent : SystemComponent {
        public int currentEnergy;
        public int maxEnergy;
        public int rechargeAmount;
        public float rechargeFrequency;

        [HideInInspector] public float lastRechargeTime;

        /// <summary>
        /// Adds energy up to maxEnergy.
        /// </summary>
        public void Recharge(int amount) {
            // Only the upper bound is clamped, e.g. 90 + 20 with max 100 gives 100.
            currentEnergy = Mathf.Min(currentEnergy + amount, maxEnergy);
        }
    }
}
