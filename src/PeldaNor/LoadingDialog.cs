/*
 * Loading screen whose progress bar is set from outside through SetProgress and read back through
 * GetProgress; Show and Hide only toggle the GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PeldaNor
{
  public class LoadingDialog : MonoBehaviour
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
