/*
 * Marker archetype whose required components give it collision, damage and invulnerability, with
 * no behaviour of its own.
 */
using UnityEngine;

namespace PeldaNor {
    [DisallowMultipleComponent]
    [RequireComponent(typeof(CollisionComponent))]
    [RequireComponent(typeof(InvulnerabilityComponent))]
    [RequireComponent(typeof(DamageComponent))]
    public class Barrier : Archetype {
    }
}
