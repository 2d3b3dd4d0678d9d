/*
 * Archetype with a MovementComponent and an HDR ambient colour, shown without alpha in the
 * inspector and defaulting to a bluish grey.
 */
using UnityEngine;

namespace PeldaNor {
    [DisallowMultipleComponent]
    [RequireComponent(typeof(MovementComponent))]
    public class Skycube : Archetype {
        [ColorUsage(false, true)]
        public Color ambientColor = new Color(.312f, .327f, .359f);
    }
}
