/*
 * In Start, fills the scene's UpgradeShipPanelEntry with a tier 1 Wyrm ship upgrade costing 25000,
 * passing true as SetValue's second argument.
 */
using PeldaNor;
using UnityEngine;

public class UpgradeShipPanelEntrySceneHelper : MonoBehaviour
{
    private void Start()
    {
        FindObjectOfType<UpgradeShipPanelEntry>().SetValue(new ShipUpgrade(
            tier: 1,
            ship: Context.EntityPrefabRepository.ship.sciFi.frigate.wyrm,
            name: "Wyrm",
            icon: Context.UiPrefabRepository.shipUpgrade.wyrm,
            cost: 25000
        ), true);
    }
}
