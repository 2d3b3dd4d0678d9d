/*
 * Loads the scene's SellUpgradePanel in Start and then adds four equal sample ship upgrades to it.
 */
using PeldaNor;
using UnityEngine;

public class SellUpgradePanelSceneHelper : MonoBehaviour
{
    private void Start()
    {
        SellUpgradePanel sellUpgradePanel = FindObjectOfType<SellUpgradePanel>();
        // LoadPanel runs before any AddUpgrade call.
        sellUpgradePanel.LoadPanel();
        sellUpgradePanel.AddUpgrade(DummyUpgrade());
        sellUpgradePanel.AddUpgrade(DummyUpgrade());
        sellUpgradePanel.AddUpgrade(DummyUpgrade());
        sellUpgradePanel.AddUpgrade(DummyUpgrade());
    }

    /// <summary>
    /// Each call builds a new tier 1 Wyrm upgrade with a refund of 5, so the four entries are
    /// separate but equal objects.
    /// </summary>
    private SellableUpgrade DummyUpgrade()
    {
        return new SellableUpgrade(
            tier: 1,
            name: "Wyrm",
            icon: Context.UiPrefabRepository.shipUpgrade.wyrm,
            refund: 5,
            type: SellableUpgrade.UpgradeType.SHIP
        );
    }
}
