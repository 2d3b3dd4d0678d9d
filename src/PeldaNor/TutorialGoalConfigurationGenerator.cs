/*
 * Builds the tutorial goal: four help messages shown at fixed times, the arrow marker prefab, and
 * the message keys used for the destroy-target and loot pickup prompts. The messages are stored as
 * string keys, not as literal text.
 */
using UnityEngine;
using System.Collections.Generic;

namespace PeldaNor
{
  public class TutorialGoalConfigurationGenerator
  {
    private const string KEY_SHOT_HELP_MESSAGE = "Tutorial/ShotHelpMessage";
    private const string KEY_SHIELD_HELP_MESSAGE = "Tutorial/ShieldHelpMessage";
    private const string KEY_DESTROY_TARGET_MESSAGE = "Tutorial/DestroyTargetMessage";
    private const string KEY_PICK_UP_LOOT_MESSAGE = "Tutorial/PickUpLootMessage";
    private const string KEY_SUPPORT_REPAIR = "Tutorial/RepairSupportMessage";
    private const string KEY_SUPPORT_RECHARGE = "Tutorial/RechargeSupportMessage";

    private readonly UiPrefabRepository uiPrefabRepository;

    public TutorialGoalConfigurationGenerator(UiPrefabRepository uiPrefabRepository)
    {
      this.uiPrefabRepository = uiPrefabRepository;
    }

    /// <summary>
    /// The messages are the same for every difficulty value passed in.
    /// </summary>
    public TutorialGoalSystemConfiguration Generate(int difficulty)
    {
      return new TutorialGoalSystemConfiguration {
        messages = new List<TutorialGoalSystemConfiguration.TutorialMessage> {
          new TutorialGoalSystemConfiguration.TutorialMessage {
            // The four windows run 0.5 to 4.5, 6 to 10, 11.5 to 17.5 and 19 to 25, so they never
            // overlap and all end before the tutorial's 45 survive time. The repair message sits
            // low on the right with a right arrow, and the recharge message sits low on the left
            // with a left arrow.
            showTime = 0.5f,
            duration = 4,
            message = KEY_SHOT_HELP_MESSAGE,
            position = new Vector2(0.85f, 0.65f)
          },
          new TutorialGoalSystemConfiguration.TutorialMessage {
            showTime = 6f,
            duration = 4,
            message = KEY_SHIELD_HELP_MESSAGE,
            position = new Vector2(0.5f, 0.5f)
          },
          new TutorialGoalSystemConfiguration.TutorialMessage {
            showTime = 11.5f,
            duration = 6,
            message = KEY_SUPPORT_REPAIR,
            position = new Vector2(0.925f, 0.05f),
            notificationType = PlayerNotificationEventData.PlayerNotificationType.RightArrow
          },
          new TutorialGoalSystemConfiguration.TutorialMessage {
            showTime = 19f,
            duration = 6,
            message = KEY_SUPPORT_RECHARGE,
            position = new Vector2(0.075f, 0.05f),
            notificationType = PlayerNotificationEventData.PlayerNotificationType.LeftArrow
          }
        },
        arrowMarker = this.uiPrefabRepository.arrowMarker,
        destroyTargetMessage = KEY_DESTROY_TARGET_MESSAGE,
        pickUpLootMessage = KEY_PICK_UP_LOOT_MESSAGE
      };
    }
  }
}
