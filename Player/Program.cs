// The host program: it plays Unity's part for the game's scripts. It holds the scene table and the
// data that Unity's editor would hold (which root objects each scene has, the references between them,
// the dialogs' animation events), starts the game as the Unity player does and runs its frames,
// reading a player's commands on standard input.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using PeldaNor;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    const float FrameStep = 1f / 30f;
    const int TestScene = 99;

    public static void Main()
    {
        Application.persistentDataPath = Environment.GetEnvironmentVariable("PELDANOR_DATA")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".peldanor");
        Directory.CreateDirectory(Application.persistentDataPath);
        SetUp();
        Engine.Boot();
        Engine.Frame(FrameStep);

        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            try { Run(line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries)); }
            catch (Exception e) { Console.WriteLine("! " + e.Message); }
        }
    }

    /// <summary>The scene table and the clips' animation events, as the editor holds them.</summary>
    public static void SetUp()
    {
        // The dialogs' SlideOut clip is SlideIn played backwards, so its events come in reverse order.
        Animator.ClipEvents["SlideIn"] = new[] { "SlideInStarted", "SlideInFinished" };
        Animator.ClipEvents["SlideOut"] = new[] { "SlideInFinished", "SlideInStarted" };

        Engine.AddScene(SceneLoader.SCENE_PRELOAD, "Preload", () =>
        {
            var canvas = Canvas();
            Link(Root<Preload>("Preload"), "preloadDialog", Child<PreloadDialog>(canvas, "PreloadDialog"));
        });
        Engine.AddScene(SceneLoader.SCENE_MAIN_MENU, "MainMenu", () =>
        {
            Root<MainMenu>("MainMenu");
            var canvas = Canvas();
            Child<MainMenuPanel>(canvas, "MainMenuPanel");
            Child<AccountPanel>(canvas, "AccountPanel");
        });
        Engine.AddScene(SceneLoader.SCENE_PLAYER_HOME, "PlayerHome", () =>
        {
            Root<PlayerHome>("PlayerHome");
            var camera = Root<PlayerHomeCamera>("Main Camera");
            camera.tag = "MainCamera";
            camera.gameObject.AddComponent<Camera>();
            Link(camera, "movementComponent", camera.gameObject.AddComponent<MovementComponent>());
            Canvas();
        });
        Engine.AddScene(SceneLoader.SCENE_COMBAT_MISSION, "CombatMission", () =>
        {
            var camera = Root<GamePlayCamera>("Main Camera");
            camera.tag = "MainCamera";
            var canvas = Canvas();
            Root<MissionLoader>("MissionLoader");
            Link(Root<CombatMission>("CombatMission"), "canvas", canvas.GetComponent<Canvas>());
            Child<ShipStatePanel>(canvas, "ShipStatePanel");
            Child<ShipActionPanel>(canvas, "ShipActionPanel");
            Child<PlayerGoalPanel>(canvas, "PlayerGoalPanel");
            Child<OptionsButton>(canvas, "OptionsButton");
        });
    }

    static void Run(string[] words)
    {
        switch (words[0])
        {
            case "click":
                var button = Find<Button>(words[1]);
                if (!button.interactable) throw new InvalidOperationException(words[1] + " is not interactable");
                button.onClick.Invoke();
                break;
            case "type":
                Find<InputField>(words[1]).text = words.Length > 2 ? words[2] : "";
                break;
            case "choose":
                Find<Dropdown>(words[1]).value = int.Parse(words[2]);
                break;
            case "toggle":
                var toggle = Find<Toggle>(words[1]);
                toggle.isOn = !toggle.isOn;
                break;
            case "tap":
                var rest = words[2].Split(' ');
                Input.SetTouch(new Vector2(float.Parse(words[1]), float.Parse(rest[0])));
                Engine.Frame(FrameStep);
                Input.ClearTouches();
                break;
            case "wait":
                for (float t = 0; t < float.Parse(words[1]) && !Engine.QuitRequested; t += FrameStep)
                    Engine.Frame(FrameStep);
                return;
            case "show":
                Console.Write(Show());
                return;
            case "scene":
                var types = string.Join(" ", words.Skip(1)).Split(' ');
                Engine.AddScene(TestScene, "Test", () =>
                {
                    var root = new GameObject("Test");
                    foreach (var name in types)
                        root.AddComponent(typeof(World).Assembly.GetType("PeldaNor." + name) ?? typeof(World).Assembly.GetType(name)
                                          ?? throw new ArgumentException("no component " + name));
                });
                SceneManager.LoadScene(TestScene);
                break;
            default:
                throw new ArgumentException("unknown command " + words[0]);
        }
        Engine.Frame(FrameStep);
    }

    /// <summary>The loaded scene, each active dialog or panel with the texts and buttons under it.</summary>
    public static string Show()
    {
        var text = new StringBuilder("scene " + SceneManager.GetActiveScene().name + "\n");
        foreach (var root in Engine.LiveRootObjects())
            foreach (var holder in root.GetComponentsInChildren<MonoBehaviour>().Where(IsDialogOrPanel))
            {
                text.Append("  [" + holder.GetType().Name + "] " + holder.name + "\n");
                foreach (var part in holder.GetComponentsInChildren<Component>()
                             .Where(c => c.GetComponentsInParent<MonoBehaviour>().First(IsDialogOrPanel) == holder))
                {
                    if (part is Text label && label.text.Length > 0) text.Append("    " + label.name + ": " + label.text + "\n");
                    else if (part is Button) text.Append("    (" + part.name + ")\n");
                    else if (part is Slider slider) text.Append("    " + part.name + ": " + slider.value.ToString("0.00") + "\n");
                }
            }
        return text.ToString();
    }

    static bool IsDialogOrPanel(MonoBehaviour m) =>
        m.GetType().Name.EndsWith("Dialog") || m.GetType().Name.EndsWith("Panel") || m.GetType().Name.EndsWith("Controller");

    static T Find<T>(string name) where T : Component =>
        Engine.LiveRootObjects().SelectMany(g => g.GetComponentsInChildren<T>()).LastOrDefault(c => c.name == name)
        ?? throw new ArgumentException("no active " + typeof(T).Name + " " + name);

    static T Root<T>(string name) where T : Component => new GameObject(name).AddComponent<T>();

    static T Child<T>(GameObject parent, string name) where T : Component
    {
        var component = Root<T>(name);
        component.transform.SetParent(parent.transform, false);
        return component;
    }

    static GameObject Canvas()
    {
        var canvas = Root<Canvas>("Canvas").gameObject;
        canvas.AddComponent<CanvasScaler>();
        Root<UnityEngine.EventSystems.EventSystem>("EventSystem");
        return canvas;
    }

    /// <summary>A reference that the editor sets between two objects of a scene.</summary>
    static void Link(Component owner, string field, object value) =>
        owner.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(owner, value);
}
