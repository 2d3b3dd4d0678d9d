// Stand-in for Unity's Input: the state of the player's touch, set by the host.
namespace UnityEngine
{
    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
    }

    public static class Input
    {
        static int pressFrame = -1;

        public static Vector3 mousePosition { get; private set; }
        public static Touch[] touches { get; private set; } = new Touch[0];

        // As on a phone, a touch also drives mouse button 0: down on the first frame after it began.
        public static bool GetMouseButtonDown(int button) => button == 0 && touches.Length > 0 && Time.frameCount == pressFrame + 1;

        // Stand-in: the host puts a finger on the screen (pixels, origin bottom left) before the next frame ...
        public static void SetTouch(Vector2 position)
        {
            touches = new[] { new Touch { fingerId = 0, position = position } };
            mousePosition = position;
            pressFrame = Time.frameCount;
        }

        // ... and lifts it.
        public static void ClearTouches() => touches = new Touch[0];
    }
}
