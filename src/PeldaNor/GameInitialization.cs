using UnityEngine;
using UnityEngine.SceneManagement;

namespace PeldaNor
{
    /// <summary>
    /// Ensures the shared GameInstance exists whichever scene the game is started from.
    /// </summary>
    public class GameInitialization
    {
        private const string GAME_INSTANCE_PREFAB = "GameInstance";

        /* This function is run before any Awake() functions. This ensures that we, no matter what scene we load, will
        always have the GameInstance loaded in memory. */
        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
        public static void InitializeBeforeSceneLoad()
        {
            var scene = SceneManager.GetActiveScene();

            // The preload scene is skipped, so an instance is spawned only when play starts in
            // another scene; starting from preload relies on that scene providing it.
            if (scene.buildIndex != SceneLoader.SCENE_PRELOAD)
            {
                // Resources.Load returns null if no "GameInstance" prefab sits under a Resources
                // folder, and Instantiate then throws.
                MonoBehaviour.Instantiate(Resources.Load<GameInstance>(GAME_INSTANCE_PREFAB));
            }

            Debug.Log("BeforeSceneLoad Completed.");
        }

        /* This gets called after all scripts have been loaded and all Awake() functions have been called. */
        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.AfterSceneLoad)]
        public static void InitializeAfterSceneLoad()
        {
           
        }
    }
}
