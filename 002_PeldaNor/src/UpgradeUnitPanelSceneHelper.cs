/*
 * Loads the scene's UpgradeUnitPanel in Start and then adds four equal sample unit upgrades.
 */
using PeldaNor;
using UnityEngine;

public class UpgradeUnitPanelSceneHelper : MonoBehaviour
{
    private void Start()
    {
        UpgradeUnitPanel panel = FindObjectOfType<UpgradeUnitPanel>();
        panel.LoadPanel();
        panel.AddUpgrade(DummyUpgrade());
        panel.AddUpgrade(DummyUpgrade());
        panel.AddUpgrade(DummyUpgrade());
        panel.AddUpgrade(DummyUpgrade());
    }

    /// <summary>
    /// Returns a new EnergyAmountIncrease on every call, at tier 1 with the DEFAULT upgrade tier,
    /// cost 500 and amount 5.
    /// </summary>
    private UnitUpgrade DummyUpgrade()
    {
        return new EnergyAmountIncrease(
            tier: 1,
            upgradeTier: UpgradeTier.DEFAULT,
            name: "Test Energy Amount",
            icon: Context.UiPrefabRepository.unitUpgrade.energyAmount,
            cost: 500,
            amount: 5
        );
    }
}
