/*
 * Draws a frame rate and frame time label with the immediate-mode GUI.
 */
using UnityEngine;

public class DisplayFPS : MonoBehaviour
{
#pragma warning disable 0649

  [Header ("Configuration")]
  [SerializeField]
  private Vector2 position = new Vector2 (25, 20);

#pragma warning restore 0649

  private float deltaTime;

  void Update()
  {
    // Exponential moving average with factor 0.1, e.g. an estimate of 0.016 s and a frame of 0.033
    // s give 0.0177 s; unscaled time ignores timeScale.
    deltaTime += (Time.unscaledDeltaTime - deltaTime) * 0.1f;
  }

  void OnGUI()
  {
    GUIStyle style = new GUIStyle();

    Rect rect = new Rect(position.x, position.y, Screen.width, Screen.height * 2f / 100f);
    style.alignment = TextAnchor.UpperLeft;
    // Integer division, e.g. a screen height of 1080 gives 36.
    style.fontSize = Screen.height * 2 / 60;
    style.normal.textColor = new Color(1, 1, 1, 1);
    float msec = deltaTime * 1000.0f;
    float fps = 1.0f / deltaTime;
    string text = string.Format("{0:0.} fps ({1:0.0} ms)", fps, msec);
    GUI.Label(rect, text, style);
  }
}
