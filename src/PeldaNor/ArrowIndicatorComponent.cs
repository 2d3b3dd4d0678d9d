/*
 * Holds the arrow marker instanced for this object, hidden from the inspector.
 */
using UnityEngine;

namespace PeldaNor {
    public class ArrowIndicatorComponent : SystemComponent {
        [HideInInspector] public ArrowMarker instancedArrowMarker;
    }
}
