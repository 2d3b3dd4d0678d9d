/*
 * Loads the scene's UpgradeShipLoadoutPanel in Start and then adds four equal sample turret
 * upgrades.
 */
using PeldaNor;
using UnityEngine;

public class UpgradeShipLoadoutPanelSceneHelper : MonoBehaviour
{
    private void Start()
    {
        UpgradeShipLoadoutPanel panel = FindObjectOfType<UpgradeShipLoadoutPanel>();
        // LoadPanel runs before the four AddUpgrade calls.
        panel.LoadPanel();
        panel.AddUpgrade(DummyUpgrade());
        panel.AddUpgrade(DummyUpgrade());
        panel.AddUpgrade(DummyUpgrade());
        panel.AddUpgrade(DummyUpgrade());
    }

    /// <summary>
    /// Returns a new tier 1 Plasma Turret upgrade costing 2500 on every call, typed as
    /// ShipLoadoutUpgrade.
    /// </summary>
    private ShipLoadoutUpgrade DummyUpgrade()
    {
        return new TurretUpgrade(
            tier: 1,
            turret: Context.EntityPrefabRepository.turret.sciFi.lightPlasmaBolt,
            name: "Plasma Turret",
            icon: Context.UiPrefabRepository.turretUpgrade.lightPlasmaBolt,
            cost: 2500
        );
    }
}
