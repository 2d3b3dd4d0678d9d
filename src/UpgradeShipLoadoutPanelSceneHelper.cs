/*
 * Loads the scene's loadout panel and then adds four turret upgrades to it.
 */
using PeldaNor;
using UnityEngine;

public class UpgradeShipLoadoutPanelSceneHelper : MonoBehaviour
{

  private void Start()
  {
    var panel = FindObjectOfType<UpgradeShipLoadoutPanel>();
    // LoadPanel runs before any AddUpgrade; DummyUpgrade builds a new object on each call, giving
    // four separate instances with equal values.
    panel.LoadPanel();
    panel.AddUpgrade(DummyUpgrade());
    panel.AddUpgrade(DummyUpgrade());
    panel.AddUpgrade(DummyUpgrade());
    panel.AddUpgrade(DummyUpgrade());
  }

  private ShipLoadoutUpgrade DummyUpgrade()
  {
    return new TurretUpgrade(1, Context.EntityPrefabRepository.turret.sciFi.lightPlasmaBolt, "Plasma Turret", Context.UiPrefabRepository.turretUpgrade.lightPlasmaBolt, 2500);
  }
}
