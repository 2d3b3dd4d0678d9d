using UnityEngine;

/**
 * <summary>
 * Useful if we got objects with same hierarchy level. This will bring this Gameobject to the front
 * when it is set to active.
 * </summary>
 */
public class BringToFront : MonoBehaviour
{
  void OnEnable()
  {
    // The last sibling draws last, so it renders above same-level siblings.
    transform.SetAsLastSibling();
  }
}
