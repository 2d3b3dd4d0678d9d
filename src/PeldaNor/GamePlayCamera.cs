/*
 * Moves the camera farther out once in Awake, by scaling its y position, on displays narrower than
 * 3:2.
 */
using UnityEngine;

namespace PeldaNor {
  [RequireComponent(typeof(Camera))]
  public class GamePlayCamera : MonoBehaviour {

    [Header("Configuration")]
    [SerializeField]
    private float tabletDistanceMultiplier = 1.35f;

    private void Awake() {
      // Uses the display resolution rather than the window size. Example: 2048x1536 gives about
      // 1.33, below 1.5, so y is multiplied by 1.35. 1920x1080 gives 1.78 and leaves the camera
      // unchanged.
      if (((float)Screen.currentResolution.width / (float)Screen.currentResolution.height) < 3f / 2f) {
        Camera cam = GetComponent<Camera>();
        cam.transform.position = new Vector3 (cam.transform.position.x,
                                              cam.transform.position.y * tabletDistanceMultiplier,
                                              cam.transform.position.z);
      }
    }
  }
}
