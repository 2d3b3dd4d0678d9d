/*
 * In Start, fills the scene's UpgradeShipLoadoutPanelEntry with a tier 1 Plasma Turret upgrade
 * costing 2500, passing true as SetValue's second argument.
 */
using PeldaNor;
using UnityEngine;

public class UpgradeShipLoadoutPanelEntrySceneHelper : MonoBehaviour
{
    private void Start()
    {
        FindObjectOfType<UpgradeShipLoadoutPanelEntry>().SetValue(new TurretUpgrade(
            tier: 1,
            turret: Context.EntityPrefabRepository.turret.sciFi.lightPlasmaBolt,
            name: "Plasma Turret",
            icon: Context.UiPrefabRepository.turretUpgrade.lightPlasmaBolt,
            cost: 2500
        ), true);
    }
}
