/*
 * Empty MonoBehaviour base class; the entity classes here derive from it and declare their parts
 * through required components.
 */
using UnityEngine;

namespace PeldaNor {
    public class Archetype : MonoBehaviour {
    }
}
