/*
 * Converts world positions to screen space for on-screen checks and edge-clamped indicators.
 * IsOnScreen tests the viewport point. GetScreenPosition returns a pixel position held inside the
 * screen by edgeMargin, and it flips points behind the camera so they land on the opposite side.
 */
using UnityEngine;

namespace PeldaNor
{
    public static class UiLogic
    {
        public static bool IsOnScreen(Camera camera, GameObject gameObject)
        {
            Vector3 position = camera.WorldToViewportPoint(gameObject.transform.position);

            // Check if the object is within the camera's view frustum
            return position.z > 0 && position.x > 0 && position.x < 1 && position.y > 0 && position.y < 1;
        }

        public static Vector3 GetScreenPosition(Camera camera, GameObject gameObject, float edgeMargin = 0)
        {
            var position = camera.WorldToViewportPoint(gameObject.transform.position);

            // Behind the camera the viewport coordinates come out mirrored, so x and y are
            // flipped. They are then scaled so the largest component is exactly 1, which puts the
            // point on the right or top edge.
            if (position.z < 0)
            {
                position.x = 1 - position.x;
                position.y = 1 - position.y;
                position.z = 0;
                position = Vector3Maximize(position);
            }

            position = camera.ViewportToScreenPoint(position);
            // Clamping keeps the result at least edgeMargin pixels inside every screen border.
            position.x = Mathf.Clamp(position.x, edgeMargin, Screen.width - edgeMargin);
            position.y = Mathf.Clamp(position.y, edgeMargin, Screen.height - edgeMargin);

            return position;
        }

        private static Vector3 Vector3Maximize(Vector3 vector)
        {
            float max = 0;

            max = vector.x > max ? vector.x : max;
            max = vector.y > max ? vector.y : max;
            max = vector.z > max ? vector.z : max;

            return vector / max;
        }
    }
}
