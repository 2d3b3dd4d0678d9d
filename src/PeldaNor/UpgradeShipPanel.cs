/*
 * Lists the ship upgrades the shop offers and handles buying them, in the same way as the loadout
 * tab. LoadPanel rebuilds one entry per available upgrade and enables each buy button only when
 * current credits cover the price. A successful purchase removes that entry, equips the upgrade
 * and re-checks the rest. A ship statistics dialog, if one is found, is refreshed after any
 * purchase attempt.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace PeldaNor
{
    /// <summary>
    ///   Displays the available ship upgrades from the ShopDialog.
    /// </summary>
    public class UpgradeShipPanel : ShopDialog.Panel
    {
        [Header("Component")]
        [SerializeField] RectTransform upgradesPanel;
        [SerializeField] Text noUpgradesAvailableLabel;
        [Header("Configuration")]
        [SerializeField] UpgradeShipPanelEntry entry;
        /// <summary>
        /// Links each listed upgrade to its entry; a new map is created on every LoadPanel.
        /// </summary>
        private Dictionary<ShipUpgrade, UpgradeShipPanelEntry> entryMap;

        /// <summary>
        /// Old entries are cleared before rebuilding, so repeated loads do not duplicate rows.
        /// </summary>
        public override void LoadPanel()
        {
            GameUtils.ClearChildren(upgradesPanel.gameObject);
            entryMap = new Dictionary<ShipUpgrade, UpgradeShipPanelEntry>();
            foreach (ShipUpgrade shipUpgrade in Context.ShopService.GetAvailableShipUpgrades())
            {
                AddUpgrade(shipUpgrade);
            }
            noUpgradesAvailableLabel.gameObject.SetActive(entryMap.Keys.Count == 0);
        }

        /// <summary>
        /// Hides the empty label at once; Dictionary.Add throws on a duplicate upgrade.
        /// </summary>
        public void AddUpgrade(ShipUpgrade upgrade)
        {
            noUpgradesAvailableLabel.gameObject.SetActive(false);
            UpgradeShipPanelEntry instance = Instantiate(entry, upgradesPanel.transform, false);
            instance.SetValue(upgrade, CanBuyUpgrade(upgrade));
            instance.buyButtonClicked.AddListener(OnEntryBuyButtonClicked);

            entryMap.Add(upgrade, instance);
        }

        /// <summary>
        /// Also updates the empty label when the upgrade was not listed.
        /// </summary>
        private void RemoveUpgrade(ShipUpgrade upgrade)
        {
            if (entryMap.TryGetValue(upgrade, out UpgradeShipPanelEntry instance))
            {
                entryMap.Remove(upgrade);
                Destroy(instance.gameObject);
            }
            noUpgradesAvailableLabel.gameObject.SetActive(entryMap.Keys.Count == 0);
        }

        /// <summary>
        /// For example, 250 credits cover a price of 250 but not 300.
        /// </summary>
        private bool CanBuyUpgrade(ShipUpgrade upgrade)
        {
            return Context.PlayerService.Session().GetPlayerProgression().Currency.GetCurrentCredits() >= upgrade.Price;
        }

        /// <summary>
        /// The other entries are re-checked only on success, against the credits left afterwards.
        /// </summary>
        private void BuyUpgrade(ShipUpgrade upgrade)
        {
            ShipStatisticsDialog shipStatisticsDialog;
            if (Context.ShopService.BuyShipUpgrade(upgrade.Id))
            {
                RemoveUpgrade(upgrade);
                Context.PlayerService.EquipUpgrade(upgrade);
                foreach (var entry in entryMap)
                {
                    entry.Value.UpdateValue(CanBuyUpgrade(entry.Key));
                }
            }
            // This lookup and refresh sit outside the success check, so they run even when the
            // shop refuses the purchase.
            shipStatisticsDialog = FindObjectOfType<ShipStatisticsDialog>() as ShipStatisticsDialog;
            if (shipStatisticsDialog != null)
            {
                shipStatisticsDialog.Refresh();
            }
        }

        private void OnEntryBuyButtonClicked(ShipUpgrade upgrade)
        {
            BuyUpgrade(upgrade);
        }
    }
}
