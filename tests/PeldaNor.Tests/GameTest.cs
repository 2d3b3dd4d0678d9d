using System;
using System.IO;
using System.Linq;
using I2.Loc;
using PeldaNor;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is one static player loop, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PeldaNor.Tests
{
    /// <summary>
    /// Each test gets a fresh engine and its own save folder.
    /// </summary>
    public abstract class GameTest : IDisposable
    {
        protected const float Step = 1f / 30f;

        protected GameTest()
        {
            Engine.Reset();
            Engine.Quiet = true;
            LocalizationManager.CurrentLanguageCode = "en";
            Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "peldanor-test-" + Guid.NewGuid());
            Directory.CreateDirectory(Application.persistentDataPath);
        }

        public void Dispose()
        {
            // The scene roots destroy their own World; a World that a test started is destroyed here.
            Engine.Reset();
            Context.World?.Destroy();
            Context.World = null;
            Directory.Delete(Application.persistentDataPath, true);
        }

        /// <summary>A World that runs the given systems, as a game mode's World runs its own.</summary>
        protected static World StartWorld(params ISystem[] systems)
        {
            Context.SystemEventBus = new SystemEventBus();
            Context.World = new World(Context.SystemEventBus);
            Context.World.Start(new Mode(systems));
            return Context.World;
        }

        private class Mode : IGameMode
        {
            private readonly ISystem[] systems;
            public Mode(ISystem[] systems) { this.systems = systems; }
            public System.Collections.Generic.List<ISystem> GetSystems() => new System.Collections.Generic.List<ISystem>(systems);
            public IGameModeConfiguration Configuration => null;
        }

        /// <summary>The player's start: the host's scene table, the preload, GameInstance.</summary>
        protected static void Boot()
        {
            // Context outlives a test; it is cleared so that only this start can fill it.
            foreach (var field in typeof(Context).GetFields()) field.SetValue(null, null);
            Program.SetUp();
            Engine.Boot();
        }

        /// <summary>A restart of the player on the same save folder, up to the main menu.</summary>
        protected static void StartPlayer()
        {
            Engine.Reset();
            Engine.Quiet = true;
            Boot();
            Wait(1f);
        }

        /// <summary>Frames of the player, whose scene roots tick their own World.</summary>
        protected static void Wait(float seconds)
        {
            for (float t = 0; t < seconds; t += Step) Engine.Frame(Step);
        }

        protected static T Find<T>(string name) where T : Component =>
            Engine.LiveRootObjects().SelectMany(g => g.GetComponentsInChildren<T>()).Last(c => c.name == name);

        protected static Button[] Buttons(string name) =>
            Engine.LiveRootObjects().SelectMany(g => g.GetComponentsInChildren<Button>()).Where(c => c.name == name).ToArray();

        /// <summary>A player's press: nothing happens on a button that is not interactable.</summary>
        protected static void Press(Button button)
        {
            button.OnPointerClick(null);
            Engine.Frame(Step);
        }

        protected static void Click(string name) => Press(Find<Button>(name));

        protected static string Scene() => SceneManager.GetActiveScene().name;

        protected static string Notification() =>
            UnityEngine.Object.FindObjectsOfType<TextNotificationWidget>().LastOrDefault()?.GetComponentInChildren<Text>().text;

        protected static bool Saved(string file) => File.Exists(Path.Combine(Application.persistentDataPath, file));

        protected static void Run(float seconds)
        {
            // The World is ticked once a frame, as a scene root's Update does.
            for (float t = 0; t < seconds; t += Step)
            {
                Context.World?.Update();
                Engine.Frame(Step);
            }
        }
    }
}
