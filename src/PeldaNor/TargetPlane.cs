/*
 * Archetype for a clickable plane that requires only a ClickableComponent.
 */
using UnityEngine;

namespace PeldaNor {
    [DisallowMultipleComponent]
    [RequireComponent(typeof(ClickableComponent))]
    public class TargetPlane : Archetype {
    }
}
