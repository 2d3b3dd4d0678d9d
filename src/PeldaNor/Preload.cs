/*
 * Loads the GameInstance prefab from Resources, instantiates it, then loads the main menu scene.
 * Progress is shown on one dialog bar: the prefab load fills 0 to 0.5 and the scene load 0.5 to 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace PeldaNor
{
  public class Preload : MonoBehaviour
  {
    private const string GAME_INSTANCE_PREFAB = "GameInstance";

    [Header("Configuration")]
    [SerializeField]
    private PreloadDialog preloadDialog;

    public void Start()
    {
      preloadDialog.SetProgress(0);
      StartCoroutine(LoadGameInstanceAsync());
    }

    private System.Collections.IEnumerator LoadGameInstanceAsync()
    {
      // Waiting until the end of the frame lets the dialog draw its zero progress before loading
      // starts.
      yield return new WaitForEndOfFrame();
      ResourceRequest resourceRequest = Resources.LoadAsync<GameInstance>(GAME_INSTANCE_PREFAB);
      while (!resourceRequest.isDone)
      {
        preloadDialog.SetProgress(Mathf.Clamp01(resourceRequest.progress * 0.5f));
        yield return null;
      }
      Instantiate(resourceRequest.asset as GameInstance);
      StartCoroutine(LoadMainMenuAsync());
    }

    private System.Collections.IEnumerator LoadMainMenuAsync()
    {
      AsyncOperation asyncOperation = SceneManager.LoadSceneAsync(SceneLoader.SCENE_MAIN_MENU);
      while (!asyncOperation.isDone)
      {
        // Example: scene progress 0.6 shows 0.5 + 0.3 = 0.8 on the bar.
        preloadDialog.SetProgress(Mathf.Clamp01(.5f + asyncOperation.progress * .5f));
        yield return null;
      }
    }
  }
}
