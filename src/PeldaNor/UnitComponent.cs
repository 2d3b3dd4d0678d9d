/*
 * Tags a GameObject with one of seven UnitType values, held in a public field.
 */
using UnityEngine;

namespace PeldaNor {
    [DisallowMultipleComponent]
    public class UnitComponent : SystemComponent {
        public UnitType unitType;

        public enum UnitType {
            Asteroid,
            Fighter,
            Corvette,
            Cruiser,
            Industrial,
            Frigate,
            Destroyer
        }
    }
}
