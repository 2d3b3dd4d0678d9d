/*
 * Fills the scene's loadout panel entry with one fixed plasma turret upgrade, passing true to
 * SetValue.
 */
using PeldaNor;
using UnityEngine;

public class UpgradeShipLoadoutPanelEntrySceneHelper : MonoBehaviour
{

  private void Start()
  {
    FindObjectOfType<UpgradeShipLoadoutPanelEntry>().SetValue(new TurretUpgrade(1, Context.EntityPrefabRepository.turret.sciFi.lightPlasmaBolt, "Plasma Turret", Context.UiPrefabRepository.turretUpgrade.lightPlasmaBolt, 2500), true);
  }

}
