using System;
using System.IO;
using PeldaNor;
using UnityEngine;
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
