/*
 * Fills the scene's unit panel entry with one fixed energy amount upgrade, passing true to
 * SetValue.
 */
using PeldaNor;
using UnityEngine;

public class UpgradeUnitPanelEntrySceneHelper : MonoBehaviour
{

  private void Start()
  {
    FindObjectOfType<UpgradeUnitPanelEntry>().SetValue(new EnergyAmountIncrease(1, UpgradeTier.Tier1, "Test Energy Amount", Context.UiPrefabRepository.unitUpgrade.energyAmount, 500, 5), true);
  }
}
