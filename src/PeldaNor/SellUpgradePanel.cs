/*
 * Lists the upgrades the player can sell in a shop panel, one SellUpgradePanelEntry per upgrade,
 * tracked in entryMap by its SellableUpgrade. LoadPanel rebuilds the list from the shop service.
 * Clicking an entry's sell button opens the confirm dialog, and the sale is attempted only on
 * confirmation. A successful sale removes the row, and a ship statistics dialog found in the scene
 * is refreshed either way. The "no upgrade to sell" label is shown whenever the map is empty.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace PeldaNor
{
    public class SellUpgradePanel : ShopDialog.Panel
    {
        private const string KEY_CONFIRM_SELL_MESSAGE = "SellUpgradePanel/ConfirmSellMessage";

        [Header("Component")]
        [SerializeField]
        private RectTransform upgradesPanel;
        [SerializeField]
        private Text noUpgradeToSell;

        [Header("Configuration")]
        [SerializeField]
        private SellUpgradePanelEntry entry;

        /// <summary>
        /// Created in LoadPanel. AddUpgrade and RemoveUpgrade rely on LoadPanel having run first.
        /// </summary>
        private Dictionary<SellableUpgrade, SellUpgradePanelEntry> entryMap;
        private ConfirmDialog confirmDialog;

        private void Start()
        {
            // OnEntrySellButtonClicked uses this dialog, so Start must have run before any sell
            // click.
            confirmDialog = Context.DialogLoader.GetConfirmDialog();
        }

        public override void LoadPanel()
        {
            // The old rows and the map are reset together, which keeps the map's values matched to
            // the panel's children.
            GameUtils.ClearChildren(upgradesPanel.gameObject);
            entryMap = new Dictionary<SellableUpgrade, SellUpgradePanelEntry>();

            IList<SellableUpgrade> sellableUpgrades = Context.ShopService.GetSellableUpgrades();
            foreach (SellableUpgrade sellableUpgrade in sellableUpgrades)
            {
                AddUpgrade(sellableUpgrade);
            }
            noUpgradeToSell.gameObject.SetActive(entryMap.Keys.Count == 0);
        }

        /// <summary>
        /// If the upgrade is already a key, Dictionary.Add throws ArgumentException, and by then
        /// the new row has already been instantiated.
        /// </summary>
        public void AddUpgrade(SellableUpgrade upgrade)
        {
            noUpgradeToSell.gameObject.SetActive(false);

            SellUpgradePanelEntry instancedEntry = Instantiate(entry, upgradesPanel.transform, false);
            instancedEntry.SetValue(upgrade);
            instancedEntry.sellButtonClicked.AddListener(OnEntrySellButtonClicked);
            entryMap.Add(upgrade, instancedEntry);
        }

        private void RemoveUpgrade(SellableUpgrade upgrade)
        {
            SellUpgradePanelEntry instancedEntry;
            // An upgrade not in the map changes no rows, but the empty label is still recomputed.
            if (entryMap.TryGetValue(upgrade, out instancedEntry))
            {
                entryMap.Remove(upgrade);
                Destroy(instancedEntry.gameObject);
            }
            noUpgradeToSell.gameObject.SetActive(entryMap.Keys.Count == 0);
        }

        private void SellUpgrade(SellableUpgrade upgrade)
        {
            bool success = false;
            // Only Ship and ShipLoadout upgrades are sold. Any other type leaves success false, so
            // its row stays.
            switch (upgrade.Upgrade)
            {
                case SellableUpgrade.UpgradeType.Ship:
                    success = Context.ShopService.SellShipUpgrade(upgrade.Id);
                    break;
                case SellableUpgrade.UpgradeType.ShipLoadout:
                    success = Context.ShopService.SellShipLoadoutUpgrade(upgrade.Id);
                    break;
                default:
                    break;
            }

            if (success)
            {
                RemoveUpgrade(upgrade);
            }

            // Runs whether or not the sale succeeded.
            ShipStatisticsDialog shipStatisticsDialog = FindObjectOfType<ShipStatisticsDialog>();
            if (shipStatisticsDialog != null)
            {
                shipStatisticsDialog.Refresh();
            }
        }

        private void OnEntrySellButtonClicked(SellableUpgrade upgrade)
        {
            // The message format receives the localized upgrade name and the unformatted price as
            // its two arguments. The sale itself runs only inside the confirm callback.
            confirmDialog.Show(string.Format(LocalizationUtils.LocalizeOrKey(KEY_CONFIRM_SELL_MESSAGE), LocalizationUtils.LocalizeOrKey(upgrade.Name), upgrade.Price),
                () =>
                {
                    SellUpgrade(upgrade);
                });
        }
    }
}
