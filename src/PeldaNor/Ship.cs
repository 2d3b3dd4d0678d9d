/*
 * Ship archetype whose required components cover health, energy, armor, movement, jumping,
 * clicking and effects. Its hardpoints and loadout are authored in the inspector, while the hidden
 * arrays hold the ship's resolved parts, which upgrades such as RangedWeaponDamageIncrease walk
 * through.
 */
using UnityEngine;

namespace PeldaNor {
    [DisallowMultipleComponent]
    [RequireComponent(typeof(CollisionComponent))]
    [RequireComponent(typeof(HealthComponent))]
    [RequireComponent(typeof(DamageComponent))]
    [RequireComponent(typeof(EnergyComponent))]
    [RequireComponent(typeof(RechargeOverTimeComponent))]
    [RequireComponent(typeof(VisualFxComponent))]
    [RequireComponent(typeof(SoundFxComponent))]
    [RequireComponent(typeof(MovementComponent))]
    [RequireComponent(typeof(JumpDriveComponent))]
    [RequireComponent(typeof(ClickableComponent))]
    [RequireComponent(typeof(UnitComponent))]
    [RequireComponent(typeof(ArmorComponent))]
    public class Ship : Archetype {
        public ShipHardpoints hardpoints;

        [Space(5)]
        public ShipLoadout loadout;

        [HideInInspector]
        public Turret[] turrets;
        [HideInInspector]
        public RangedWeapon[] rangedWeapons;
        [HideInInspector]
        public SpawnWeapon[] spawnWeapons;
        [HideInInspector]
        public SkillWeapon[] skillWeapons;

        [HideInInspector]
        public bool initialized = false;

        /// <summary>
        /// Start calls UnitLogic.Initialize only while initialized is false, so code that sets the
        /// flag before the first frame keeps the ship from being initialized a second time here.
        /// </summary>
        private void Start() {
            if (!initialized) {
                UnitLogic.Initialize(this);
            }
        }
    }
}
