// Stand-in for Unity's Application, Debug, Resources, SceneManager/Scene, Animator and IMGUI label.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.SceneManagement;


namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's Application, Debug, Resources, Animator, GUI and SceneManager, handing
    /// quits and scene loads to Engine.
    /// </summary>
    public enum RuntimePlatform { LinuxPlayer, WindowsPlayer, OSXPlayer, IPhonePlayer, Android, WebGLPlayer }

    public static class Application
    {
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
        public static bool isEditor => false;
        public static bool isMobilePlatform => platform == RuntimePlatform.IPhonePlayer || platform == RuntimePlatform.Android;
        public static string version => "1.0";
        public static string identifier => "PeldaNor";
        public static string persistentDataPath { get; set; } = Path.Combine(Path.GetTempPath(), "PeldaNor");
        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
        public static void Quit() => Engine.QuitRequested = true;
    }

    public static class Debug
    {
        public static void Log(object message) { if (!Engine.Quiet) Console.Out.WriteLine(message); }
        public static void Log(object message, Object context) => Log(message);
        public static void LogWarning(object message) => Console.Error.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
        public static void LogException(Exception e)
        {
            Engine.Exceptions.Add(e);
            Console.Error.WriteLine("Exception: " + e);
        }
    }

    public static class Resources
    {
        internal static readonly Dictionary<(string, Type), Object> cache = new Dictionary<(string, Type), Object>();

        // A blank prefab of the asked type: a dormant GameObject named after the path, its fields filled with placeholders.
        public static T Load<T>(string path) where T : Object
        {
            // Unlike Unity, which gives null for a path with no asset, every path yields a
            // placeholder, cached per path and type.
            if (cache.TryGetValue((path, typeof(T)), out var o)) return (T)o;
            var name = Path.GetFileName(path);
            if (typeof(T) == typeof(GameObject) || typeof(Component).IsAssignableFrom(typeof(T)))
            {
                var go = new GameObject(name, true) { asset = true };
                o = typeof(T) == typeof(GameObject) ? go : (Object)go.AddComponent(typeof(T));
                foreach (var c in go.components.ToArray()) Cloner.Fill(c, 0);
            }
            else o = Cloner.Placeholder(typeof(T), name, null, 0);
            return (T)(cache[(path, typeof(T))] = o);
        }

        public static ResourceRequest LoadAsync<T>(string path) where T : Object
        {
            var request = new ResourceRequest { progress = 0.9f, load = () => Load<T>(path) };
            Engine.Track(request);
            return request;
        }
    }

    public class Animator : Behaviour
    {
        /// <summary>Host data: state name → the animation events its clip sends, in order.</summary>
        public static readonly Dictionary<string, string[]> ClipEvents = new Dictionary<string, string[]>();
        readonly Queue<string> pending = new Queue<string>();
        int playFrame;

        public void Play(string stateName)
        {
            // Unity plays the state's animation, but here Play only queues the clip's events, and
            // Update sends one per frame, starting the frame after Play.
            pending.Clear();
            playFrame = Time.frameCount;
            if (ClipEvents.TryGetValue(stateName, out var events)) foreach (var e in events) pending.Enqueue(e);
        }

        void Update()
        {
            if (pending.Count > 0 && Time.frameCount > playFrame) SendMessage(pending.Dequeue(), null, SendMessageOptions.DontRequireReceiver);
        }
    }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public class GUIStyleState { public Color textColor; }

    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    public static class GUI
    {
        /// <summary>Stand-in: the labels drawn by the last frame's OnGUI calls, for the host.</summary>
        public static readonly List<string> Labels = new List<string>();
        /// <summary>
        /// Position and style are ignored and nothing is drawn.
        /// </summary>
        public static void Label(Rect position, string text, GUIStyle style) => Labels.Add(text);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal Scene(int buildIndex, string name) { this.buildIndex = buildIndex; this.name = name; }
        public int buildIndex { get; }
        public string name { get; }
    }

    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        internal static void OnLoaded(Scene scene) => sceneLoaded?.Invoke(scene, LoadSceneMode.Single);
        public static Scene GetActiveScene() => Engine.activeScene;
        public static void LoadScene(int sceneBuildIndex) => Engine.RequestLoad(sceneBuildIndex, false);
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => Engine.RequestLoad(sceneBuildIndex, true);
    }
}
