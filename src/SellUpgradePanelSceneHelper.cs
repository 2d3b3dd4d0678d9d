/*
 * On start, loads the scene's sell-upgrade panel and then adds four Wyrm ship upgrades built by
 * DummyUpgrade.
 */
using PeldaNor;
using UnityEngine;

public class SellUpgradePanelSceneHelper : MonoBehaviour
{
    private void Start()
    {
        SellUpgradePanel sellUpgradePanel = FindObjectOfType<SellUpgradePanel>();
        
        sellUpgradePanel.LoadPanel();
        // Each call receives a separate SellableUpgrade instance from DummyUpgrade, though all
        // four hold the same values.
        sellUpgradePanel.AddUpgrade(DummyUpgrade());
        sellUpgradePanel.AddUpgrade(DummyUpgrade());
        sellUpgradePanel.AddUpgrade(DummyUpgrade());
        sellUpgradePanel.AddUpgrade(DummyUpgrade());
    }

    private SellableUpgrade DummyUpgrade()
    {
        return new SellableUpgrade(
            1,
            "Wyrm",
            Context.UiPrefabRepository.shipUpgrade.wyrm,
            5,
            SellableUpgrade.UpgradeType.Ship);
    }
}
