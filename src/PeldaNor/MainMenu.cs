/*
 * Owns the menu scene's World. It is created in Awake, started in Start with the default scene
 * mode and a looping track, updated every frame, and destroyed and cleared from Context in
 * OnDestroy.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace PeldaNor {
  public class MainMenu : MonoBehaviour {
    private void Awake() {
      Context.World = new World(Context.SystemEventBus);
    }

    private void Start() {
      Context.World.Start(SceneGameMode.Default(Context.AudioPrefabRepository.lightYearsV001Looping));
    }

    private void Update() {
      Context.World.Update();
    }

    private void OnDestroy() {
      Context.World.Destroy();
      Context.World = null;
    }
  }
}
