/*
 * Lists the ship loadout upgrades the shop offers, with one entry per upgrade, and handles buying
 * them. Each LoadPanel call rebuilds the list from the shop service, and each entry's buy button
 * is enabled only when current credits cover its price. A successful purchase removes that entry,
 * equips the upgrade, re-checks the other entries against the new credits and refreshes a ship
 * statistics dialog if one is found.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace PeldaNor
{
    /// <summary>
    ///   Displays the available ship loadout upgrades from the ShopDialog.
    /// </summary>
    public class UpgradeShipLoadoutPanel : ShopDialog.Panel
    {
        [Header("Component")]
        [SerializeField] RectTransform upgradesPanel;
        [SerializeField] Text noUpgradesAvailableLabel;
        [Header("Configuration")]
        [SerializeField] UpgradeShipLoadoutPanelEntry entry;
        /// <summary>
        /// Links each listed upgrade to its entry so one row can be removed or restyled; it is
        /// replaced on every LoadPanel.
        /// </summary>
        private Dictionary<ShipLoadoutUpgrade, UpgradeShipLoadoutPanelEntry> entryMap;

        /// <summary>
        /// Clearing the old children and the map first stops entries from earlier loads from piling
        /// up. The empty label is shown only when the shop offered nothing.
        /// </summary>
        public override void LoadPanel()
        {
            GameUtils.ClearChildren(upgradesPanel.gameObject);
            entryMap = new Dictionary<ShipLoadoutUpgrade, UpgradeShipLoadoutPanelEntry>();
            foreach (ShipLoadoutUpgrade shipLoadoutUpgrade in Context.ShopService.GetAvailableShipLoadoutUpgrades())
            {
                AddUpgrade(shipLoadoutUpgrade);
            }
            noUpgradesAvailableLabel.gameObject.SetActive(entryMap.Keys.Count == 0);
        }

        /// <summary>
        /// Dictionary.Add throws if the same upgrade is added twice, so each upgrade can be listed
        /// only once per load.
        /// </summary>
        public void AddUpgrade(ShipLoadoutUpgrade upgrade)
        {
            noUpgradesAvailableLabel.gameObject.SetActive(false);
            UpgradeShipLoadoutPanelEntry instance = Instantiate(entry, upgradesPanel.transform, false);
            instance.SetValue(upgrade, CanBuyUpgrade(upgrade));
            instance.buyButtonClicked.AddListener(OnEntryBuyButtonClicked);

            entryMap.Add(upgrade, instance);
        }

        /// <summary>
        /// Does nothing to the map if the upgrade is not listed, but still updates the empty label
        /// from the remaining count.
        /// </summary>
        private void RemoveUpgrade(ShipLoadoutUpgrade upgrade)
        {
            if (entryMap.TryGetValue(upgrade, out UpgradeShipLoadoutPanelEntry instance))
            {
                entryMap.Remove(upgrade);
                Destroy(instance.gameObject);
            }
            noUpgradesAvailableLabel.gameObject.SetActive(entryMap.Keys.Count == 0);
        }

        /// <summary>
        /// Affordable when credits are at least the price: 100 credits allow a price of 100 but not
        /// 101.
        /// </summary>
        private bool CanBuyUpgrade(ShipLoadoutUpgrade upgrade)
        {
            return Context.PlayerService.Session().GetPlayerProgression().Currency.GetCurrentCredits() >= upgrade.Price;
        }

        /// <summary>
        /// Everything happens only if the shop reports success. The remaining entries are checked
        /// again against the credits left after the purchase, so a row the player can no longer
        /// afford becomes disabled.
        /// </summary>
        private void BuyUpgrade(ShipLoadoutUpgrade upgrade)
        {
            if (Context.ShopService.BuyShipLoadoutUpgrade(upgrade.Id))
            {
                RemoveUpgrade(upgrade);
                Context.PlayerService.EquipUpgrade(upgrade);
                ShipStatisticsDialog shipStatisticsDialog;
                foreach (var entry in entryMap)
                {
                    entry.Value.UpdateValue(CanBuyUpgrade(entry.Key));
                }
                // Finds a loaded, active ship statistics dialog, if there is one, so it can show
                // the newly equipped loadout.
                shipStatisticsDialog = FindObjectOfType<ShipStatisticsDialog>() as ShipStatisticsDialog;
                if (shipStatisticsDialog != null)
                {
                    shipStatisticsDialog.Refresh();
                }
            }
        }

        private void OnEntryBuyButtonClicked(ShipLoadoutUpgrade upgrade)
        {
            BuyUpgrade(upgrade);
        }
    }
}
