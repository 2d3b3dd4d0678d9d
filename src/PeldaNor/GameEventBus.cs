/*
 * Holds one shared GameEvent per game-level topic, so producers and listeners connect through this
 * object. For example, CodeService invokes NotificationEvent and PlayerHome listens to
 * PlayerShipUpdatedEvent. The fields are readonly, so each event object stays fixed while
 * subscribers come and go.
 */
namespace PeldaNor {
  public class GameEventBus {
    public readonly GameEvent<INotification> NotificationEvent = new GameEvent<INotification>();
    public readonly GameEvent<PlayerCurrencyUpdatedEventData> PlayerCurrencyUpdatedEvent = new GameEvent<PlayerCurrencyUpdatedEventData>();
    public readonly GameEvent<PlayerShipUpdatedEventData> PlayerShipUpdatedEvent = new GameEvent<PlayerShipUpdatedEventData>();
    public readonly GameEvent<PremiumShopInitializedEventData> PremiumShopInitializedEvent = new GameEvent<PremiumShopInitializedEventData>();
    public readonly GameEvent<PremiumProductBoughtEventData> PremiumProductBoughtEvent = new GameEvent<PremiumProductBoughtEventData>();
  }
}
