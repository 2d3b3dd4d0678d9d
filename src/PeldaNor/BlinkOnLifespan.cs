/*
 * Blinks a mesh and a light near the end of an object's lifespan. Start waits for the lifespan
 * minus blinkTime. The coroutine then toggles both components blinks times, spread over blinkTime.
 */
using System.Collections;
using UnityEngine;

namespace PeldaNor
{
  public class BlinkOnLifespan : MonoBehaviour
  {
#pragma warning disable 0649

    [Header("Configuration")]
    [Tooltip ("Total time blinking")]
    [SerializeField]
    private float blinkTime = 1.5f;
    [SerializeField]
    private int blinks = 10;

    [Header("Component")]
    [SerializeField]
    private LifespanComponent lifespanComponent;
    [SerializeField]
    private Renderer blinkingMesh;
    [SerializeField]
    private Light blinkingLight;

#pragma warning restore 0649

    private bool objectVisible = true;

    private void Start()
    {
      StartCoroutine(StartBlinkingCoroutine(lifespanComponent.lifespan - blinkTime));
    }

    private void ToggleBlink()
    {
      blinkingMesh.enabled = !objectVisible;
      blinkingLight.enabled = !objectVisible;

      objectVisible = !objectVisible;
    }

    private IEnumerator StartBlinkingCoroutine(float time)
    {
      yield return new WaitForSeconds(time);

      // Dividing by blinks + 1 leaves spare time: with 1.5 s and 10 blinks each step is about
      // 0.136 s, so the loop takes about 1.36 s.
      float timePerBlink = blinkTime / (blinks + 1);
      // Starting visible, an even count ends with both components enabled and an odd count ends
      // with them disabled.
      for (var i = 0; i < blinks; i++)
      {
        ToggleBlink();
        yield return new WaitForSeconds(timePerBlink);
      }
    }

  }
}
