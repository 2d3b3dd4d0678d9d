/*
 * In Start, fills the scene's SellUpgradePanelEntry with a tier 1 ship upgrade named Rhino, using
 * its repository icon and a refund of 18500.
 */
using PeldaNor;
using UnityEngine;

public class SellUpgradePanelEntrySceneHelper : MonoBehaviour
{
    private void Start()
    {
        FindObjectOfType<SellUpgradePanelEntry>().SetValue(new SellableUpgrade(
            tier: 1,
            name: "Rhino",
            icon: Context.UiPrefabRepository.shipUpgrade.rhino,
            refund: 18500,
            type: SellableUpgrade.UpgradeType.SHIP
        ));
    }
}
