/*
 * Serializable set of attachment transforms grouped by part kind, authored through
 * Ship.hardpoints.
 */
using UnityEngine;

namespace PeldaNor {
    [System.Serializable]
    public class ShipHardpoints {
        public Transform[] turrets;
        public Transform[] rangedWeapons;
        public Transform[] spawnWeapons;
        public Transform[] skillWeapons;
        public Transform[] thrusters;
    }
}
