using System.Collections.Generic;
using UnityEngine;

namespace PeldaNor
{
    public class SceneGameModeConfiguration : IGameModeConfiguration
    {
        public MusicSystemConfiguration Music { get; set; }
    }

    /// <summary>
    /// Mode of the menu and hangar scenes: plays their music and moves what has a MovementComponent
    /// (the hangar's camera and skycube).
    /// </summary>
    public class SceneGameMode : IGameMode
    {
        private readonly SceneGameModeConfiguration configuration;

        private SceneGameMode(SceneGameModeConfiguration configuration)
        {
            this.configuration = configuration;
        }

        public IGameModeConfiguration Configuration
        {
            get { return configuration; }
        }

        public List<ISystem> GetSystems()
        {
            return new List<ISystem>
            {
                new MovementSystem(),
                new MusicSystem(configuration.Music)
            };
        }

        /// <summary>
        /// Loops the given clip on the game's music source.
        /// </summary>
        public static SceneGameMode Default(AudioClip music)
        {
            return new SceneGameMode(new SceneGameModeConfiguration
            {
                Music = new MusicSystemConfiguration
                {
                    musicAudioSource = GameInstance.Instance().GetMusicAudioSource(),
                    audioClips = new List<AudioClip> { music }
                }
            });
        }
    }
}
