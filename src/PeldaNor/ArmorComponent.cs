/*
 * One-per-object SystemComponent that holds a single integer armor value.
 */
using UnityEngine;

namespace PeldaNor {
  [DisallowMultipleComponent]
  public class ArmorComponent : SystemComponent {
    public int armor;
  }
}
