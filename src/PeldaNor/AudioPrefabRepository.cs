/*
 * Holds music clips assigned in the inspector. Scene scripts such as MainMenu and PlayerHome read
 * their background track from it.
 */
using UnityEngine;

namespace PeldaNor {
  public class AudioPrefabRepository : MonoBehaviour {
    [Header("Music")]
    public AudioClip desertMayhem;
    public AudioClip lightYearsV001Looping;
    public AudioClip restrictedZoneLooping;
    public AudioClip sciFiOpenLooping;
    public AudioClip sectorOffLimitsLooping;
  }
}
