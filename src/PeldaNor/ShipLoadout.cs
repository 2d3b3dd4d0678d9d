/*
 * Serializable choice of parts for each kind, plus component modifiers such as unit upgrades,
 * authored through Ship.loadout.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PeldaNor {
    [System.Serializable]
    public class ShipLoadout {
        public Turret[] turrets;
        public RangedWeapon[] rangedWeapons;
        public SpawnWeapon[] spawnWeapons;
        public SkillWeapon[] skillWeapons;
        public List<IComponentModifier> modifiers;
    }
}
