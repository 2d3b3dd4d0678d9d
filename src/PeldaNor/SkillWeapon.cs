/*
 * Skill weapon archetype that caches its SkillWeaponComponent and ConsumableComponent in Awake, so
 * other code can use the public fields without further GetComponent calls.
 */
using UnityEngine;

namespace PeldaNor {
    [DisallowMultipleComponent]
    [RequireComponent(typeof(SkillWeaponComponent))]
    [RequireComponent(typeof(ConsumableComponent))]
    public class SkillWeapon : Archetype {
        [HideInInspector]
        public SkillWeaponComponent skillWeaponComponent;
        [HideInInspector]
        public ConsumableComponent consumableComponent;

        private void Awake() {
            skillWeaponComponent = GetComponent<SkillWeaponComponent>();
            consumableComponent = GetComponent<ConsumableComponent>();
        }
    }
}
