/*
 * Toggles an Image forever at a fixed interval. Each coroutine waits, flips the image, and then
 * starts the next coroutine, so only one wait is pending at a time.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace PeldaNor
{
  public class BlinkImage : MonoBehaviour
  {
#pragma warning disable 0649

    [Header("Configuration")]
    [Tooltip ("Total time blinking")]
    [SerializeField]
    private float blinkFrequency = 0.35f;

    [Header("Component")]
    [SerializeField]
    private Image blinkingImage;

#pragma warning restore 0649

    private bool objectVisible = true;

    private void Start()
    {
      StartCoroutine(StartBlinkingCoroutine(blinkFrequency));
    }

    private void ToggleBlink()
    {
      objectVisible = !objectVisible;

      blinkingImage.enabled = objectVisible;
      StartCoroutine (StartBlinkingCoroutine (blinkFrequency));
    }

    private IEnumerator StartBlinkingCoroutine(float time)
    {
      // The wait reads the field rather than the time argument, so a change to blinkFrequency
      // takes effect at the next toggle.
      yield return new WaitForSeconds(blinkFrequency);
      ToggleBlink();
    }

  }
}
