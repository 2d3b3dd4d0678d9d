/*
 * Moves credits and upgrade ids between the player's session progression and the upgrade
 * catalogues. Each purchase checks the credit balance against the catalogue price, deducts it,
 * records the id, saves the session, and only then notifies, raises bus events and logs analytics.
 * A sale requires the item to be owned, not a starting item and not equipped. It refunds a rounded
 * 60% of the price through the same save-then-notify sequence. The listing methods filter each
 * catalogue against the ids in progression and sort what remains by price. The sellable list
 * applies the same three rules as selling.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PeldaNor
{
    /// <summary>
    /// Buys and sells upgrades against the player's credits, saving the session after each change.
    /// </summary>
    public class ShopService
    {
        /// <summary>
        /// Both message texts are passed to string.Format with a single argument, the localized
        /// upgrade name. A localized text with a placeholder beyond {0} would throw
        /// FormatException.
        /// </summary>
        private const string KEY_UPGRADE_PURCHASED = "ShopService/UpgradePurchasedMessage";
        private const string KEY_UPGRADE_SOLD = "ShopService/UpgradeSoldMessage";
        /// <summary>
        /// Selling refunds 60% of the purchase price.
        /// </summary>
        private const float SELL_PRICE_MODIFIER = 0.6f;

        /// <summary>
        /// The session is fetched from this service on every call rather than cached. Each method
        /// therefore works on the progression that is current when it runs.
        /// </summary>
        private readonly PlayerService playerService;
        private readonly UpgradeService upgradeService;
        private readonly GameEventBus gameEventBus;

        public ShopService(PlayerService playerService, UpgradeService upgradeService, GameEventBus gameEventBus)
        {
            this.playerService = playerService;
            this.upgradeService = upgradeService;
            this.gameEventBus = gameEventBus;
        }

        /// <summary>
        /// The only condition is the credit balance. Because the comparison is &gt;=, an exact
        /// balance is enough: 22500 credits buy the Wyrm ship and leave 0.
        /// </summary>
        public bool BuyShipUpgrade(int id)
        {
            PlayerProgression playerProgression = playerService.Session().GetPlayerProgression();
            // The price comes from the catalogue entry, never from the caller. The lookup happens
            // before any state changes.
            ShipUpgrade upgrade = upgradeService.GetShipUpgrade(id);
            bool upgradePurchased = false;

            // Spending happens only when credits cover the full price; otherwise nothing changes
            // and false is returned.
            if (playerProgression.Currency.GetCurrentCredits() >= upgrade.Price)
            {
                // Credits are deducted before the id is recorded. For example, 30000 credits minus
                // a price of 22500 leaves 7500.
                playerProgression.Currency.SpendCredits(upgrade.Price);
                playerProgression.ShipUpgrade.AddUpgrade(id);

                // The session is saved before notifications and events, so listeners see persisted
                // state.
                playerService.SaveSession();

                upgradePurchased = true;

                // Notifications and events are sent only on the success path. A failed credit
                // check sends nothing and returns false.
                NotifyUpgradeBought(upgrade.Name);
                gameEventBus.PlayerCurrencyUpdatedEvent.Invoke(new PlayerCurrencyUpdatedEventData());

                AnalyticsTracker.TrackEvent("BuyShipUpgrade", id.ToString());
            }

            return upgradePurchased;
        }

        /// <summary>
        /// Sells only an owned, non-starting, unequipped ship; otherwise returns false with no
        /// change.
        /// </summary>
        public bool SellShipUpgrade(int id)
        {
            PlayerProgression playerProgression = playerService.Session().GetPlayerProgression();
            bool upgradeSold = false;

            // The && conditions short-circuit from left to right. The catalogue lookup below runs
            // only after all three checks pass, so an id that is not owned never reaches it.
            if (playerProgression.ShipUpgrade.GetOwnedUpgradeIds().Contains(id) &&
                !IsStartingShipUpgrade(id) &&
                !playerProgression.ShipUpgrade.IsUpgradeEquipped(id))
            {
                ShipUpgrade upgrade = upgradeService.GetShipUpgrade(id);

                // The id is removed before the refund is added, and both changes go into the
                // single save that follows. Selling the Echion ship at 52500 refunds 31500.
                playerProgression.ShipUpgrade.RemoveUpgrade(id);
                playerProgression.Currency.EarnCredits(GetSellPrice(upgrade.Price));

                playerService.SaveSession();

                upgradeSold = true;

                NotifyUpgradeSold(upgrade.Name);
                gameEventBus.PlayerCurrencyUpdatedEvent.Invoke(new PlayerCurrencyUpdatedEventData());

                AnalyticsTracker.TrackEvent("SellShipUpgrade", id.ToString());
            }

            return upgradeSold;
        }

        /// <summary>
        /// Follows the ship purchase step for step, against the loadout progression and catalogue.
        /// For example, the auto cannon at 8500 needs at least 8500 credits.
        /// </summary>
        public bool BuyShipLoadoutUpgrade(int id)
        {
            PlayerProgression playerProgression = playerService.Session().GetPlayerProgression();
            ShipLoadoutUpgrade upgrade = upgradeService.GetShipLoadoutUpgrade(id);
            bool upgradePurchased = false;

            if (playerProgression.Currency.GetCurrentCredits() >= upgrade.Price)
            {
                playerProgression.Currency.SpendCredits(upgrade.Price);
                playerProgression.ShipLoadoutUpgrade.AddUpgrade(id);

                playerService.SaveSession();

                upgradePurchased = true;

                NotifyUpgradeBought(upgrade.Name);
                gameEventBus.PlayerCurrencyUpdatedEvent.Invoke(new PlayerCurrencyUpdatedEventData());

                AnalyticsTracker.TrackEvent("BuyShipLoadoutUpgrade", id.ToString());
            }

            return upgradePurchased;
        }

        /// <summary>
        /// Same rules as selling a ship, against the loadout progression.
        /// </summary>
        public bool SellShipLoadoutUpgrade(int id)
        {
            PlayerProgression playerProgression = playerService.Session().GetPlayerProgression();
            bool upgradeSold = false;

            // The starting check covers both loadout ids 1 and 2. An owned id passes only if it is
            // neither of those and is not equipped.
            if (playerProgression.ShipLoadoutUpgrade.GetOwnedUpgradeIds().Contains(id) &&
                !IsStartingShipLoadoutUpgrade(id) &&
                !playerProgression.ShipLoadoutUpgrade.IsUpgradeEquipped(id))
            {
                ShipLoadoutUpgrade upgrade = upgradeService.GetShipLoadoutUpgrade(id);

                playerProgression.ShipLoadoutUpgrade.RemoveUpgrade(id);
                // The refund uses the same rounding as ship sales: a rocket turret bought for
                // 10500 returns 6300.
                playerProgression.Currency.EarnCredits(GetSellPrice(upgrade.Price));

                playerService.SaveSession();

                upgradeSold = true;

                NotifyUpgradeSold(upgrade.Name);
                gameEventBus.PlayerCurrencyUpdatedEvent.Invoke(new PlayerCurrencyUpdatedEventData());

                AnalyticsTracker.TrackEvent("SellShipLoadoutUpgrade", id.ToString());
            }

            return upgradeSold;
        }

        /// <summary>
        /// Also raises a ship-updated event, since unit upgrades change ship stats.
        /// </summary>
        public bool BuyUnitUpgrade(int id)
        {
            // Unit upgrades have no sell counterpart here. Once bought, they stay recorded in
            // UnitUpgrade progression.
            PlayerProgression playerProgression = playerService.Session().GetPlayerProgression();
            UnitUpgrade upgrade = upgradeService.GetUnitUpgrade(id);
            bool upgradePurchased = false;

            if (playerProgression.Currency.GetCurrentCredits() >= upgrade.Price)
            {
                playerProgression.Currency.SpendCredits(upgrade.Price);
                playerProgression.UnitUpgrade.AddUpgrade(id);

                playerService.SaveSession();

                upgradePurchased = true;

                // The tier is localized and appended after the purchased message.
                NotifyUpgradeBought(upgrade.Name, LocalizationUtils.LocalizeOrKey(upgrade.Tier, true));
                // The ship-updated event is raised before the currency event, so listeners see the
                // stat change first.
                gameEventBus.PlayerShipUpdatedEvent.Invoke(new PlayerShipUpdatedEventData());
                gameEventBus.PlayerCurrencyUpdatedEvent.Invoke(new PlayerCurrencyUpdatedEventData());

                AnalyticsTracker.TrackEvent("BuyUnitUpgrade", id.ToString());
            }

            return upgradePurchased;
        }

        /// <summary>
        /// Lists ships the player does not own, cheapest first.
        /// </summary>
        public List<ShipUpgrade> GetAvailableShipUpgrades()
        {
            // GetOwnedUpgradeIds is called again for each catalogue entry inside the loop. The
            // filter therefore always reflects the progression as it stands during this call.
            PlayerShipUpgradeProgression shipUpgradeProgression = playerService.Session().GetPlayerProgression().ShipUpgrade;

            var upgrades = new List<ShipUpgrade>();
            foreach (var upgrade in upgradeService.GetShipUpgrades())
            {
                if (!shipUpgradeProgression.GetOwnedUpgradeIds().Contains(upgrade.Id))
                {
                    upgrades.Add(upgrade);
                }
            }

            // List.Sort is not stable, so entries with equal prices may appear in either order
            // between them.
            upgrades.Sort((a, b) => a.Price.CompareTo(b.Price));

            return upgrades;
        }

        public List<ShipLoadoutUpgrade> GetAvailableShipLoadoutUpgrades()
        {
            PlayerShipLoadoutUpgradeProgression shipLoadoutUpgradeProgression = playerService.Session().GetPlayerProgression().ShipLoadoutUpgrade;

            var upgrades = new List<ShipLoadoutUpgrade>();
            foreach (var upgrade in upgradeService.GetShipLoadoutUpgrades())
            {
                if (!shipLoadoutUpgradeProgression.GetOwnedUpgradeIds().Contains(upgrade.Id))
                {
                    upgrades.Add(upgrade);
                }
            }

            // In the loadout catalogue, ids 4 and 6, 7 and 8, and 9 and 10 share prices. Their
            // relative order in the result is not fixed.
            upgrades.Sort((a, b) => a.Price.CompareTo(b.Price));

            return upgrades;
        }

        /// <summary>
        /// Uses upgrade ids rather than owned ids, so anything already applied is hidden.
        /// </summary>
        public List<UnitUpgrade> GetAvailableUnitUpgrades()
        {
            PlayerUnitUpgradeProgression unitUpgradeProgression = playerService.Session().GetPlayerProgression().UnitUpgrade;

            var upgrades = new List<UnitUpgrade>();
            foreach (var upgrade in upgradeService.GetUnitUpgrades())
            {
                if (!unitUpgradeProgression.GetUpgradeIds().Contains(upgrade.Id))
                {
                    upgrades.Add(upgrade);
                }
            }

            upgrades.Sort((a, b) => a.Price.CompareTo(b.Price));

            return upgrades;
        }

        /// <summary>
        /// Lists ships, then loadout items, skipping starting and equipped ones, each priced at its
        /// sell price.
        /// </summary>
        public List<SellableUpgrade> GetSellableUpgrades()
        {
            // Unit upgrades are never listed here, which matches the lack of any unit sell method.
            var sellableUpgrades = new List<SellableUpgrade>();

            PlayerShipUpgradeProgression shipUpgradeProgression = playerService.Session().GetPlayerProgression().ShipUpgrade;
            foreach (int upgradeId in shipUpgradeProgression.GetOwnedUpgradeIds())
            {
                // Ships are checked in the order they appear in the owned ids, and each item's
                // refund is computed here with GetSellPrice. A player who owns only the starting
                // Rhino ship gets no ship entries.
                if (!IsStartingShipUpgrade(upgradeId) && !shipUpgradeProgression.IsUpgradeEquipped(upgradeId))
                {
                    ShipUpgrade upgrade = upgradeService.GetShipUpgrade(upgradeId);

                    sellableUpgrades.Add(new SellableUpgrade(upgrade.Id, upgrade.Name, upgrade.Icon,
                        GetSellPrice(upgrade.Price), SellableUpgrade.UpgradeType.Ship));
                }
            }

            PlayerShipLoadoutUpgradeProgression shipLoadoutUpgradeProgression = playerService.Session().GetPlayerProgression().ShipLoadoutUpgrade;
            foreach (int upgradeId in shipLoadoutUpgradeProgression.GetOwnedUpgradeIds())
            {
                if (!IsStartingShipLoadoutUpgrade(upgradeId) && !shipLoadoutUpgradeProgression.IsUpgradeEquipped(upgradeId))
                {
                    ShipLoadoutUpgrade upgrade = upgradeService.GetShipLoadoutUpgrade(upgradeId);

                    sellableUpgrades.Add(new SellableUpgrade(upgrade.Id, upgrade.Name, upgrade.Icon,
                        GetSellPrice(upgrade.Price), SellableUpgrade.UpgradeType.ShipLoadout));
                }
            }

            return sellableUpgrades;
        }

        /// <summary>
        /// Rounds to the nearest int, e.g. 22500 gives 13500 and 8500 gives 5100.
        /// </summary>
        private int GetSellPrice(int upgradePrice)
        {
            // The catalogue's prices all give whole results, for example 500 gives 300 and 100
            // gives 60. A price of 0 gives a refund of 0.
            return Mathf.RoundToInt(upgradePrice * SELL_PRICE_MODIFIER);
        }

        /// <summary>
        /// Ship id 1 is the starting ship and cannot be sold.
        /// </summary>
        private bool IsStartingShipUpgrade(int id)
        {
            return id == PlayerProgression.SHIP_RHINO_FRIGATE;
        }

        /// <summary>
        /// Loadout ids 1 and 2 are starting items and cannot be sold.
        /// </summary>
        private bool IsStartingShipLoadoutUpgrade(int id)
        {
            return id == PlayerProgression.LOADOUT_PLASMA_TURRET || id == PlayerProgression.LOADOUT_BARRIER;
        }

        /// <summary>
        /// The tier suffix is added only when given, separated by one space.
        /// </summary>
        private void NotifyUpgradeBought(string upgradeName, string tier = null)
        {
            // The localized message text is the format string, and the localized upgrade name
            // fills its placeholder. The notification is sent with Information severity and a
            // value of 2.5.
            gameEventBus.NotificationEvent.Invoke(new TextNotification(
                $"{string.Format(LocalizationUtils.LocalizeOrKey(KEY_UPGRADE_PURCHASED), LocalizationUtils.LocalizeOrKey(upgradeName))}{(tier != null ? " " + tier : "")}",
                2.5f,
                NotificationSeverity.Information));
        }

        /// <summary>
        /// Every sell call in this class passes only the name, so sold messages carry no tier
        /// suffix.
        /// </summary>
        private void NotifyUpgradeSold(string upgradeName, string tier = null)
        {
            gameEventBus.NotificationEvent.Invoke(new TextNotification(
                $"{string.Format(LocalizationUtils.LocalizeOrKey(KEY_UPGRADE_SOLD), LocalizationUtils.LocalizeOrKey(upgradeName))}{(tier != null ? " " + tier : "")}",
                2.5f,
                NotificationSeverity.Information));
        }
    }
}
