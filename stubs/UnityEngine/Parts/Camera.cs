// Stand-in for Unity's Camera and Screen: a plain perspective projection along the camera's forward; nothing is drawn.
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public RenderTexture targetTexture { get; set; }

        // The first live enabled camera whose GameObject is tagged "MainCamera", as in Unity.
        public static Camera main
        {
            get
            {
                foreach (var c in FindObjectsOfType<Camera>()) if (c.isActiveAndEnabled && c.CompareTag("MainCamera")) return c;
                return null;
            }
        }

        public void Render() { }

        float TanHalf => (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
        static float Aspect => (float)Screen.width / Screen.height;

        // x, y: 0..1 across the view (mirrored behind the camera, as in Unity); z: distance along the camera's forward.
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3(0.5f + 0.5f * p.x / (p.z * TanHalf * Aspect), 0.5f + 0.5f * p.y / (p.z * TanHalf), p.z);
        }

        public Vector3 ViewportToScreenPoint(Vector3 position) =>
            new Vector3(position.x * Screen.width, position.y * Screen.height, position.z);

        // From the camera's position through the screen point (pixels, origin bottom left).
        public Ray ScreenPointToRay(Vector3 position)
        {
            float x = (position.x / Screen.width * 2f - 1f) * TanHalf * Aspect, y = (position.y / Screen.height * 2f - 1f) * TanHalf;
            return new Ray(transform.position, transform.rotation * new Vector3(x, y, 1f));
        }
    }

    public struct Resolution
    {
        public int width, height;
    }

    public static class Screen
    {
        // Set by the host (stand-in setters); 1920x1080 by default.
        public static int width { get; set; } = 1920;
        public static int height { get; set; } = 1080;
        public static Resolution currentResolution => new Resolution { width = width, height = height };
    }
}
