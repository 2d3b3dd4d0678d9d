/*
 * Fills the scene's ship panel entry with one fixed Wyrm ship upgrade, passing true to SetValue.
 */
using PeldaNor;
using UnityEngine;

public class UpgradeShipPanelEntrySceneHelper : MonoBehaviour
{

  private void Start()
  {
    FindObjectOfType<UpgradeShipPanelEntry>().SetValue(new ShipUpgrade(1, Context.EntityPrefabRepository.ship.sciFi.frigate.wyrm, "Wyrm", Context.UiPrefabRepository.shipUpgrade.wyrm, 25000), true);
  }
}
