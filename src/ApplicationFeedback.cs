/*
 * Opens the store rating page: Play Store by bundle identifier on Android, App Store by fixed id
 * on iPhone, nothing elsewhere.
 */
using UnityEngine;

public class ApplicationFeedback : MonoBehaviour
{
  private static readonly string IOS_APPLICATION_ID = "YOUR_IOS_APP_ID";

  public static void RateApplication()
  {
    if (Application.platform == RuntimePlatform.Android)
    {
      Application.OpenURL("market://details?id=" + Application.identifier);
    }
    else if (Application.platform == RuntimePlatform.IPhonePlayer)
    {
      Application.OpenURL("itms-apps://itunes.apple.com/app/id" + IOS_APPLICATION_ID);
    }
  }
}
