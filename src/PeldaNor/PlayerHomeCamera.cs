/*
 * Lets other code pause, resume and reset a camera that spins through a MovementComponent's
 * angular velocity. Awake records the starting velocity and rotation. Stop zeroes the velocity and
 * Continue restores the recorded one. Reset snaps back to the starting rotation without changing
 * the spin.
 */
using UnityEngine;

namespace PeldaNor {
  public class PlayerHomeCamera : MonoBehaviour {
    [Header("Component")]
    [SerializeField]
    private MovementComponent movementComponent;

    private Vector3 originalAngularVelocity;
    private Quaternion originalRotation;

    private void Awake() {
      originalAngularVelocity = movementComponent.angularVelocity;
      originalRotation = transform.rotation;
    }

    public void Stop() {
      movementComponent.angularVelocity = Vector3.zero;
    }

    public void Continue() {
      movementComponent.angularVelocity = originalAngularVelocity;
    }

    public void Reset() {
      transform.rotation = originalRotation;
    }
  }
}
