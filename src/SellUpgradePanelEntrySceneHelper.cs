/*
 * On start, fills the scene's sell-upgrade entry with one fixed ship upgrade named Rhino, its UI
 * prefab and the value 18500.
 */
using PeldaNor;
using UnityEngine;

public class SellUpgradePanelEntrySceneHelper : MonoBehaviour
{
    private void Start()
    {
        FindObjectOfType<SellUpgradePanelEntry>().SetValue(new SellableUpgrade(
            1,
            "Rhino",
            Context.UiPrefabRepository.shipUpgrade.rhino,
            18500,
            SellableUpgrade.UpgradeType.Ship));
    }
}
