using UnityEngine;

namespace PeldaNor
{
    public static class UiLogic
    {
        /// <summary>
        /// Positive Z means in front of the camera, and the 0 to 1 X and Y range is the visible
        /// viewport; the edges count as off screen.
        /// </summary>
        public static bool IsOnScreen(Camera camera, GameObject gameObject)
        {
            Vector3 position = camera.WorldToViewportPoint(gameObject.transform.position);

            // Check if the object is within the camera's view frustum
            return position.z > 0 && position.x > 0 && position.x < 1 && position.y > 0 && position.y < 1;
        }

        /// <summary>
        /// Returns a screen point for an on-screen marker, clamped inside the screen by the margin
        /// in pixels.
        /// </summary>
        public static Vector3 GetScreenPosition(Camera camera, GameObject gameObject, float edgeMargin = 0)
        {
            var worldPosition = new Vector3(
                    gameObject.transform.position.x,
                    gameObject.transform.position.y,
                    gameObject.transform.position.z);

            worldPosition = camera.WorldToViewportPoint(worldPosition);

            // Behind the camera the viewport point is mirrored, so it is flipped back and pushed
            // to the edge to point the right way.
            if (worldPosition.z < 0)
            {
                worldPosition.x = 1 - worldPosition.x;
                worldPosition.y = 1 - worldPosition.y;
                worldPosition.z = 0;
                worldPosition = Vector3Maximize(worldPosition);
            }

            worldPosition = camera.ViewportToScreenPoint(worldPosition);
            worldPosition.x = Mathf.Clamp(worldPosition.x, edgeMargin, Screen.width - edgeMargin);
            worldPosition.y = Mathf.Clamp(worldPosition.y, edgeMargin, Screen.height - edgeMargin);

            return worldPosition;
        }

        /// <summary>
        /// Scales the vector so its largest component becomes 1, e.g. (0.4, 0.8, 0) becomes (0.5,
        /// 1, 0).
        /// </summary>
        private static Vector3 Vector3Maximize(Vector3 vector)
        {
            var result = vector;
            // Starting at 0 means that if no component is positive the division is by zero.
            float max = 0;

            max = vector.x > max ? vector.x : max;
            max = vector.y > max ? vector.y : max;
            max = vector.z > max ? vector.z : max;

            return result / max;
        }
    }
}
