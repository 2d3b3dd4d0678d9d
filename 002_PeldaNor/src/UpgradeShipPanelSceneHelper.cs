/*
 * Loads the scene's UpgradeShipPanel in Start and then adds four equal sample Wyrm ship upgrades.
 */
using PeldaNor;
using UnityEngine;

public class UpgradeShipPanelSceneHelper : MonoBehaviour
{
    private void Start()
    {
        UpgradeShipPanel panel = FindObjectOfType<UpgradeShipPanel>();
        panel.LoadPanel();
        panel.AddUpgrade(DummyUpgrade());
        panel.AddUpgrade(DummyUpgrade());
        panel.AddUpgrade(DummyUpgrade());
        panel.AddUpgrade(DummyUpgrade());
    }

    /// <summary>
    /// Returns a new tier 1 Wyrm upgrade costing 25000 on every call, so each entry gets its own
    /// object.
    /// </summary>
    private ShipUpgrade DummyUpgrade()
    {
        return new ShipUpgrade(
            tier: 1,
            ship: Context.EntityPrefabRepository.ship.sciFi.frigate.wyrm,
            name: "Wyrm",
            icon: Context.UiPrefabRepository.shipUpgrade.wyrm,
            cost: 25000
        );
    }
}
