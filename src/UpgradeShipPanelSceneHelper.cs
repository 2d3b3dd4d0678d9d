/*
 * Loads the scene's ship panel and then adds four Wyrm upgrades to it.
 */
using PeldaNor;
using UnityEngine;

public class UpgradeShipPanelSceneHelper : MonoBehaviour
{

  private void Start()
  {
    var panel = FindObjectOfType<UpgradeShipPanel>();
    // LoadPanel runs first; each DummyUpgrade call creates a separate instance with identical
    // values.
    panel.LoadPanel();
    panel.AddUpgrade(DummyUpgrade());
    panel.AddUpgrade(DummyUpgrade());
    panel.AddUpgrade(DummyUpgrade());
    panel.AddUpgrade(DummyUpgrade());
  }

  private ShipUpgrade DummyUpgrade()
  {
    return new ShipUpgrade(1, Context.EntityPrefabRepository.ship.sciFi.frigate.wyrm, "Wyrm", Context.UiPrefabRepository.shipUpgrade.wyrm, 25000);
  }
}
