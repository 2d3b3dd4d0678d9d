/*
 * In Start, fills the scene's UpgradeUnitPanelEntry with a tier 1 EnergyAmountIncrease of amount 5
 * costing 500, passing true as SetValue's second argument.
 */
using PeldaNor;
using UnityEngine;

public class UpgradeUnitPanelEntrySceneHelper : MonoBehaviour
{
    private void Start()
    {
        FindObjectOfType<UpgradeUnitPanelEntry>().SetValue(new EnergyAmountIncrease(
            tier: 1,
            upgradeTier: UpgradeTier.DEFAULT,
            name: "Test Energy Amount",
            icon: Context.UiPrefabRepository.unitUpgrade.energyAmount,
            cost: 500,
            amount: 5
        ), true);
    }
}
