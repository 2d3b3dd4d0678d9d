/*
 * Loads the scene's unit panel and then adds four energy amount upgrades to it.
 */
using PeldaNor;
using UnityEngine;

public class UpgradeUnitPanelSceneHelper : MonoBehaviour
{

  private void Start()
  {
    var panel = FindObjectOfType<UpgradeUnitPanel>();
    // LoadPanel runs first; each DummyUpgrade call creates a separate instance with identical
    // values.
    panel.LoadPanel();
    panel.AddUpgrade(DummyUpgrade());
    panel.AddUpgrade(DummyUpgrade());
    panel.AddUpgrade(DummyUpgrade());
    panel.AddUpgrade(DummyUpgrade());
  }

  private UnitUpgrade DummyUpgrade()
  {
    return new EnergyAmountIncrease(1, UpgradeTier.Tier1, "Test Energy Amount", Context.UiPrefabRepository.unitUpgrade.energyAmount, 500, 5);
  }
}
