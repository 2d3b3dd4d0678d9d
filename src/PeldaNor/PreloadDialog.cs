/*
 * Preload screen built like the loading screen: callers toggle its visibility and push progress
 * into the slider, which they can read back.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PeldaNor
{
  public class PreloadDialog : MonoBehaviour
  {
    [Header("Component")]
    [SerializeField] Slider progressBar;

    public void Show()
    {
      this.gameObject.SetActive(true);
    }

    public void Hide()
    {
      this.gameObject.SetActive(false);
    }

    public void SetProgress(float progress)
    {
      progressBar.value = progress;
    }

    public float GetProgress()
    {
      return progressBar.value;
    }
  }
}
