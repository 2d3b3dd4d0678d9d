using UnityEngine.SceneManagement;

namespace PeldaNor {
    /// <summary>
    /// Loads the game's scenes by build index. The combat scene holds both MissionLoader and
    /// CombatMission.
    /// </summary>
    public class SceneLoader {
        public const int SCENE_PRELOAD = 0;
        public const int SCENE_MAIN_MENU = 1;
        public const int SCENE_PLAYER_HOME = 2;
        public const int SCENE_COMBAT_MISSION = 3;

        public void LoadMainMenuScene() {
            SceneManager.LoadScene(SCENE_MAIN_MENU);
        }

        public void LoadPlayerHomeScene() {
            SceneManager.LoadScene(SCENE_PLAYER_HOME);
        }

        public void LoadCombatMissionScene() {
            SceneManager.LoadScene(SCENE_COMBAT_MISSION);
        }

        public void ReloadCurrentScene() {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }
    }
}
