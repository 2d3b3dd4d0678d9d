/*
 * Payload carrying a goal target's current and maximum health.
 */
using UnityEngine;

namespace PeldaNor
{
    public class GoalTargetHealthUpdatedEventData
    {
        public int currentHealth;
        public int maxHealth;
    }
}
