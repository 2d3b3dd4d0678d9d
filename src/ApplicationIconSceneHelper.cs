/*
 * On start, runs a MEC coroutine that waits one frame, then renders the main camera to a 1024x1024
 * PNG: default_icon normally, or, with the android flag, android_foreground with the background
 * hidden and android_background with the foreground hidden. CancelWith stops the coroutine if this
 * game object is destroyed.
 */
using System.Collections.Generic;
using System.IO;
using MEC;
using UnityEngine;

/// <summary>
/// Script used to generate the application icon.
/// Boot the app, and a 1024x1024 PNG will be generated on the application folder.
/// </summary>
public class ApplicationIconSceneHelper : MonoBehaviour
{
#region INSPECTOR

    [Header("Configuration")]
    public bool android;

    [Header("Component")]
    public Camera mainCamera;
    public GameObject background;
    public GameObject foreground;

#endregion

#region UNITY

    private void Start()
    {
        if (android)
        {
            Timing.RunCoroutine(_CaptureAndroidIcon().CancelWith(gameObject));
        }
        else
        {
            Timing.RunCoroutine(_CaptureIcon().CancelWith(gameObject));
        }
    }

#endregion

#region COROUTINES

    private IEnumerator<float> _CaptureIcon()
    {
        // Wait a single frame...
        yield return Timing.WaitForOneFrame;

        // Capture app icon
        SaveScreen("default_icon");
    }

    private IEnumerator<float> _CaptureAndroidIcon()
    {
        // Wait a single frame...
        yield return Timing.WaitForOneFrame;

        // Capture foreground
        background.SetActive(false);
        SaveScreen("android_foreground");
        // Re-enabled right away so the background capture below still shows it.
        background.SetActive(true);

        // Capture background
        foreground.SetActive(false);
        SaveScreen("android_background");
        foreground.SetActive(true);
    }

#endregion

#region PRIVATE_METHODS

    private void SaveScreen(string file)
    {
        int width = 1024;
        int height = 1024;

        // The camera draws into this texture instead of the screen until targetTexture is cleared
        // below.
        var renderTexture = new RenderTexture(width, height, -1, RenderTextureFormat.ARGB32);
        mainCamera.targetTexture = renderTexture;
        mainCamera.farClipPlane = 1000;

        var texture2D = new Texture2D(width, height, TextureFormat.ARGB32, false);

        mainCamera.Render();

        // ReadPixels copies from the active render texture, which is why it is set just before
        // that call.
        RenderTexture.active = renderTexture;
        texture2D.ReadPixels(new Rect(0, 0, width, height), 0, 0, false);

        mainCamera.targetTexture = null;
        RenderTexture.active = null;

        Object.Destroy(renderTexture);

        var bytes = texture2D.EncodeToPNG();
        Object.Destroy(texture2D);
        // A relative path, so the file lands in the process's working directory.
        var destination = file + ".png";
        File.WriteAllBytes(destination, bytes);

        Debug.Log("Image generated: " + destination);
    }

#endregion
}
