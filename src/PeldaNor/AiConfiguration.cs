/*
 * Plain serializable settings holders, one per AI behavior, each deriving from an empty base so it
 * can serve as the type constraint of AiShipConfiguration. The field defaults match the values
 * that the matching agents' parameterless constructors pass on.
 */
using System;
using UnityEngine;

namespace PeldaNor
{
    // Configurations for different ai agents

    public class AiConfiguration
    {
    }

    [Serializable]
    public class AttackRunAiConfiguration : AiConfiguration
    {
        public float distanceToAttack = 3;
        /// <summary>
        /// Degrees, checked against the absolute value of Mathf.DeltaAngle, which never exceeds
        /// 180.
        /// </summary>
        public float angleToRotate = 135;
        public int roundsToFire = 3;
        public float attackLinearVelocity = 1.25f;
        public float escapeLinearVelocity = 2;
        public float angularVelocity = 120;
    }

    [Serializable]
    public class PassByDefenseAiConfiguration : AiConfiguration
    {
        public float linearVelocity = 0.75f;
        public float timeToAttack = 6;
        public float attackDuration = 5;
        public int shotsPerBurst = 2;
        public float waitBetweenBursts = 0.5f;
    }

    [Serializable]
    public class PassByRunAiConfiguration : AiConfiguration
    {
        public float linearVelocity = 0.85f;
    }

    [Serializable]
    public class SideAttackSwitchAiConfiguration : AiConfiguration
    {
        public float linearSpeed = 1.5f;
        public float attackDuration = 2;
        public bool useShield = true;
    }
}
