/*
 * Lists the unit upgrades the shop offers and handles buying them. LoadPanel rebuilds one entry
 * per available upgrade, and each buy button is enabled only if current credits cover the price.
 * On a successful purchase the entry is removed and the rest are re-checked. Unlike the ship tabs,
 * this panel does not pass the bought upgrade to PlayerService.EquipUpgrade. A ship statistics
 * dialog, if found, is refreshed after every attempt.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace PeldaNor
{
    /// <summary>
    ///   Displays the available unit upgrades from the ShopDialog.
    /// </summary>
    public class UpgradeUnitPanel : ShopDialog.Panel
    {
        [Header("Component")]
        [SerializeField] RectTransform upgradesPanel;
        [SerializeField] Text noUpgradesAvailableLabel;
        [Header("Configuration")]
        [SerializeField] UpgradeUnitPanelEntry entry;
        /// <summary>
        /// Links each listed upgrade to its entry; it is recreated on every LoadPanel.
        /// </summary>
        private Dictionary<UnitUpgrade, UpgradeUnitPanelEntry> entryMap;

        /// <summary>
        /// Clearing old children first means each load shows only what the shop offers now.
        /// </summary>
        public override void LoadPanel()
        {
            GameUtils.ClearChildren(upgradesPanel.gameObject);
            entryMap = new Dictionary<UnitUpgrade, UpgradeUnitPanelEntry>();
            foreach (UnitUpgrade unitUpgrade in Context.ShopService.GetAvailableUnitUpgrades())
            {
                AddUpgrade(unitUpgrade);
            }
            noUpgradesAvailableLabel.gameObject.SetActive(entryMap.Keys.Count == 0);
        }

        /// <summary>
        /// A duplicate upgrade makes Dictionary.Add throw.
        /// </summary>
        public void AddUpgrade(UnitUpgrade upgrade)
        {
            noUpgradesAvailableLabel.gameObject.SetActive(false);
            UpgradeUnitPanelEntry instance = Instantiate(entry, upgradesPanel.transform, false);
            instance.SetValue(upgrade, CanBuyUpgrade(upgrade));
            instance.buyButtonClicked.AddListener(OnEntryBuyButtonClicked);

            entryMap.Add(upgrade, instance);
        }

        /// <summary>
        /// The empty label is updated from the remaining count even when nothing was removed.
        /// </summary>
        private void RemoveUpgrade(UnitUpgrade upgrade)
        {
            if (entryMap.TryGetValue(upgrade, out UpgradeUnitPanelEntry instance))
            {
                entryMap.Remove(upgrade);
                Destroy(instance.gameObject);
            }
            noUpgradesAvailableLabel.gameObject.SetActive(entryMap.Keys.Count == 0);
        }

        /// <summary>
        /// A price equal to the credits counts as affordable: 80 credits cover a price of 80.
        /// </summary>
        private bool CanBuyUpgrade(UnitUpgrade upgrade)
        {
            return Context.PlayerService.Session().GetPlayerProgression().Currency.GetCurrentCredits() >= upgrade.Price;
        }

        /// <summary>
        /// Only the shop service call records the purchase here; the remaining entries are
        /// re-checked on success only.
        /// </summary>
        private void BuyUpgrade(UnitUpgrade upgrade)
        {
            ShipStatisticsDialog shipStatisticsDialog;
            if (Context.ShopService.BuyUnitUpgrade(upgrade.Id))
            {
                RemoveUpgrade(upgrade);
                foreach (var entry in entryMap)
                {
                    entry.Value.UpdateValue(CanBuyUpgrade(entry.Key));
                }
            }
            // Runs whether or not the purchase succeeded.
            shipStatisticsDialog = FindObjectOfType<ShipStatisticsDialog>() as ShipStatisticsDialog;
            if (shipStatisticsDialog != null)
            {
                shipStatisticsDialog.Refresh();
            }
        }

        private void OnEntryBuyButtonClicked(UnitUpgrade upgrade)
        {
            BuyUpgrade(upgrade);
        }
    }
}
