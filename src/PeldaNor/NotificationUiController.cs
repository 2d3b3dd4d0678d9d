/*
 * Turns gameplay and system events into on-screen notifications, keeping at most one entry per
 * concrete notification type. Event handlers build HudNotification or HelpNotification objects, or
 * pass INotification values from the game bus straight through, and hand them to ShowNotification.
 * ShowNotification picks a prefab, spawns it under the parent canvas and starts a timer coroutine.
 * The dictionary of active notifications is shared between ShowNotification and that coroutine,
 * which removes the entry once the duration has passed. Subscriptions made in Awake are undone in
 * OnDestroy.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PeldaNor
{
  public class NotificationUiController : MonoBehaviour
  {
    /// <summary>
    /// Keyed by the notification's runtime type, so a new notification replaces an older one of the
    /// same class instead of stacking beside it.
    /// </summary>
    private readonly Dictionary<System.Type, ActiveNotification> activeNotifications;
    
    /// <summary>
    /// Found in Awake among this object's parents; every widget is instantiated under its
    /// transform.
    /// </summary>
    private Canvas canvas;

    public NotificationUiController()
    {
      this.activeNotifications = new Dictionary<System.Type, ActiveNotification>();
    }
    
    private void Awake()
    {
      this.canvas = GetComponentInParent<Canvas>();

      Context.SystemEventBus.RangedWeaponFailedEvent.Subscribe(OnRangedWeaponFailed);
      Context.SystemEventBus.SpawnWeaponFailedEvent.Subscribe(OnSpawnWeaponFailed);
      Context.SystemEventBus.PlayerDeadEvent.Subscribe(OnPlayerDead);

      Context.SystemEventBus.PlayerNotificationEvent.Subscribe(OnPlayerNotification);
      Context.SystemEventBus.LootDropPickedUpEvent.Subscribe(OnLootDropPickedUp);

      Context.GameEventBus.NotificationEvent.Subscribe(OnNotification);
    }

    private void OnDestroy()
    {
      Context.SystemEventBus.RangedWeaponFailedEvent.Unsubscribe(OnRangedWeaponFailed);
      Context.SystemEventBus.SpawnWeaponFailedEvent.Unsubscribe(OnSpawnWeaponFailed);
      Context.SystemEventBus.PlayerDeadEvent.Unsubscribe(OnPlayerDead);

      Context.SystemEventBus.PlayerNotificationEvent.Unsubscribe(OnPlayerNotification);
      Context.SystemEventBus.LootDropPickedUpEvent.Unsubscribe(OnLootDropPickedUp);

      Context.GameEventBus.NotificationEvent.Unsubscribe(OnNotification);
    }
    
    private void ShowNotification(INotification notification)
    {
      // When the same type is already showing, its hide timer is stopped and its widget destroyed,
      // and the existing entry is reused for the new notification.
      if (this.activeNotifications.TryGetValue(notification.GetType(), out var activeNotification))
      {
        this.StopCoroutine(activeNotification.coroutine);
        Object.Destroy(activeNotification.widget.gameObject);
      }
      else
      {
        activeNotification = new ActiveNotification();
        this.activeNotifications.Add(notification.GetType(), activeNotification);
      }

      activeNotification.notification = notification;
      // worldPositionStays is false, so the prefab keeps its local layout under the canvas.
      activeNotification.widget = Instantiate(GetWidgetPrefab(notification), this.canvas.transform, false);
      // For example, a HudNotification lasting 2.5 seconds is hidden and dropped from the
      // dictionary 2.5 seconds later, unless another notification of its type replaces it first.
      activeNotification.coroutine = StartCoroutine(HideNotificationIn(activeNotification, notification.Duration));
      activeNotification.widget.Show(notification);
    }

    private NotificationWidget GetWidgetPrefab(INotification notification)
    {
      // Types are compared exactly with GetType, so a subclass of these notification classes falls
      // through to the text widget fallback.
      if (notification.GetType() == typeof(TextNotification))
      {
        return Context.UiPrefabRepository.textNotificationWidget;
      }
      else if (notification.GetType() == typeof(HudNotification))
      {
        return Context.UiPrefabRepository.hudNotificationWidget;
      }
      else if (notification.GetType() == typeof(HelpNotification))
      {
        if (notification is HelpNotification helpNotification)
        {
          // Help notifications choose an arrow variant from their type; any other value gets the
          // plain help widget.
          switch (helpNotification.NotificationType)
          {
            case PlayerNotificationEventData.PlayerNotificationType.Help:
              return Context.UiPrefabRepository.helpNotificationWidget;
            case PlayerNotificationEventData.PlayerNotificationType.LeftArrow:
              return Context.UiPrefabRepository.leftArrowHelpNotificationWidget;
            case PlayerNotificationEventData.PlayerNotificationType.RightArrow:
              return Context.UiPrefabRepository.rightArrowHelpNotificationWidget;
            default:
              return Context.UiPrefabRepository.helpNotificationWidget;
          }
        }
        else
        {
          return Context.UiPrefabRepository.helpNotificationWidget;
        }
      }
      
      // fallback
      return Context.UiPrefabRepository.textNotificationWidget;
    }

    #region EventListeners

    private void OnNotification(INotification notification)
    {
      ShowNotification(notification);
    }
    
    private void OnRangedWeaponFailed(RangedWeaponFailedEventData eventData)
    {
      // Any other failure reason shows nothing.
      if (eventData.reason == RangedWeaponFailedEventData.FailedReason.NOT_ENOUGH_ENERGY)
      {
        ShowNotification(new HudNotification(LocalizationUtils.LocalizeOrKey(KEY_NOT_ENOUGH_ENERGY), 1f, 
          NotificationSeverity.Warning));
      }
    }

    private void OnSpawnWeaponFailed(SpawnWeaponFailedEventData eventData)
    {
      if (eventData.reason == SpawnWeaponFailedEventData.FailedReason.NOT_ENOUGH_ENERGY)
      {
        ShowNotification(new HudNotification(LocalizationUtils.LocalizeOrKey(KEY_NOT_ENOUGH_ENERGY), 1f,
          NotificationSeverity.Warning));
      } 
      else if (eventData.reason == SpawnWeaponFailedEventData.FailedReason.IN_COOLDOWN)
      {
        ShowNotification(new HudNotification(LocalizationUtils.LocalizeOrKey(KEY_IN_COOLDOWN),1f,
          NotificationSeverity.Warning));
      }
    }

    private void OnPlayerNotification(PlayerNotificationEventData eventData)
    {
      // The event's message is treated as a localization key, while duration, screen position and
      // type are passed through unchanged.
      ShowNotification(new HelpNotification(LocalizationUtils.LocalizeOrKey(eventData.message), 
        eventData.duration, eventData.screenPosition, 
        eventData.notificationType));
    }

    private void OnLootDropPickedUp(LootDropPickedUpEventData eventData)
    {
      // Pickups with zero or negative credits show nothing. Otherwise the localized text is used
      // as a format string, with the credit count as its argument.
      if (eventData.rewardComponent.credits > 0)
      {
        ShowNotification(new HudNotification(string.Format(
          LocalizationUtils.LocalizeOrKey(KEY_CREDITS_PICKED_UP), eventData.rewardComponent.credits), 2.5f, NotificationSeverity.Information));
      }
    }

    private void OnPlayerDead(PlayerDeadEventData eventData)
    {
      ShowNotification(new HudNotification(LocalizationUtils.LocalizeOrKey(KEY_DESTROYED),2.5f, NotificationSeverity.Warning));
    }

    #endregion
    
    private IEnumerator HideNotificationIn(ActiveNotification activeNotification, float time)
    {
      // The wait is in seconds of scaled game time, as WaitForSeconds uses.
      yield return new WaitForSeconds(time);
      activeNotification.widget.Hide();
      // Removal is by type. A replacement stops the older coroutine before reusing the entry, so
      // this line does not remove a newer notification.
      this.activeNotifications.Remove(activeNotification.notification.GetType());
    }

    /// <summary>
    /// Mutable holder for a notification, its spawned widget and its hide coroutine, updated in
    /// place when a notification of the same type replaces it.
    /// </summary>
    private class ActiveNotification
    {
      public INotification notification;
      public NotificationWidget widget;
      public Coroutine coroutine;
    }

    #region UiConstants
    /// <summary>
    /// Localization keys passed to LocalizeOrKey for the HUD messages.
    /// </summary>
    private const string KEY_DESTROYED = "InGame/ShipStatePanel/DestroyedLabel";
    private const string KEY_NOT_ENOUGH_ENERGY = "InGame/ShipStatePanel/NotEnoughEnergyLabel";
    private const string KEY_IN_COOLDOWN = "InGame/ShipStatePanel/InCooldownLabel";
    private const string KEY_CREDITS_PICKED_UP = "InGame/ShipStatePanel/CreditsPickedUpLabel";

    #endregion

  }
}
