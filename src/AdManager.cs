/*
 * Wraps the Unity Monetization API for video ads. Start initializes the SDK with the platform's
 * game id when ads are enabled. PreloadVideo polls every quarter second until the placement is
 * ready and caches its content. ShowInterstitial shows whatever is cached, so it shows nothing
 * until a preload has finished.
 */
using System.Collections;
using UnityEngine;

public class AdManager : MonoBehaviour
{

#pragma warning disable 0649

  [Header("Configuration")]
  [SerializeField]
  private string androidGameId;
  [SerializeField]
  private string iOSGameId;
  [SerializeField]
  private string videoId;

  public bool adsEnabled = true;

#pragma warning restore 0649

  private UnityEngine.Monetization.ShowAdPlacementContent videoAd;

  private void Start()
  {
    if (HasAds())
    {
      UnityEngine.Monetization.Monetization.Initialize(GetGameId(), IsTestMode());
    }
    else
    {
      Debug.Log("AdManager Not Initialized");
    }
  }

  public void PreloadVideo()
  {
    // Clearing the field first means a show requested before the new preload finishes does
    // nothing, rather than using the previous content.
    videoAd = null;
    if (HasVideo())
    {
      StartCoroutine(PreloadAdCoroutine());
    }
    Debug.Log("Preload Video");
  }

  public void ShowInterstitial()
  {
    if (HasAds())
    {
      videoAd?.Show(null);
    }
    Debug.Log("Show Video");
  }

  private bool HasVideo()
  {
    return HasAds() && videoId != null;
  }

  private bool HasAds()
  {
    return adsEnabled && GetGameId() != null;
  }

  private string GetGameId()
  {
    // On platforms other than iPhone and Android this placeholder is returned, so in the editor
    // HasAds still holds while adsEnabled is true.
    string gameId = "YOUR_UNITY_ADS_GAME_ID";

    var plattform = Application.platform;
    if (plattform == RuntimePlatform.IPhonePlayer)
    {
      gameId = iOSGameId;
    }
    else if (plattform == RuntimePlatform.Android)
    {
      gameId = androidGameId;
    }

    return gameId;
  }

  private bool IsTestMode()
  {
    return Application.isEditor || !Application.isMobilePlatform;
  }

  private IEnumerator PreloadAdCoroutine()
  {
    // There is no timeout: if the placement never becomes ready, polling goes on for as long as
    // the coroutine runs.
    while (!UnityEngine.Monetization.Monetization.IsReady(videoId))
    {
      yield return new WaitForSeconds(0.25f);
    }
    // The as-cast yields null if the content is not a show-ad placement, and ShowInterstitial then
    // does nothing.
    videoAd = UnityEngine.Monetization.Monetization.GetPlacementContent(videoId) as UnityEngine.Monetization.ShowAdPlacementContent;
  }

}
