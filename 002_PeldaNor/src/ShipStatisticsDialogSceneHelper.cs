/*
 * Start instantiates the Wyrm frigate prefab and places, turns and scales it with fixed values. It
 * then initializes the ship, disables its thrusters and shows it in the scene's
 * ShipStatisticsDialog together with three upgrade lists. Three Inspector flags choose, one per
 * list, between the upgrade service's lists and local fallbacks. Handlers for the exit, turret and
 * ship selection events are attached before Show and only write to the log.
 */
using System.Collections.Generic;
using PeldaNor;
using UnityEngine;

public class ShipStatisticsDialogSceneHelper : MonoBehaviour
{
    /// <summary>
    /// When true, each flag reads its list from Context.UpgradeService. When false, the unit list
    /// falls back to an empty list and the other two fall back to locally built samples.
    /// </summary>
    [Header("Configuration")]
    [SerializeField]
    private bool addUnitUpgrades = true;

    [SerializeField]
    private bool addShipLoadoutUpgrades = true;

    [SerializeField]
    private bool addShipUpgrades = true;

    private void Start()
    {
        // The instance sits slightly below, left of and toward negative Z from the origin. It is
        // turned 180 degrees about Y and scaled uniformly by 1.65.
        Ship ship = Instantiate(Context.EntityPrefabRepository.ship.sciFi.frigate.wyrm);
        ship.transform.position = new Vector3(
            -0.1f,
            -0.15f,
            -0.3f
        );
        ship.transform.rotation = Quaternion.Euler(0, 180, 0);
        ship.transform.localScale = new Vector3(
            1.65f,
            1.65f,
            1.65f
        );
        // Initialize runs on the new instance before DisableThrusters, and both run before the
        // dialog receives the ship.
        UnitLogic.Initialize(ship);
        UnitLogic.DisableThrusters(ship);

        List<UnitUpgrade> unitUpgrades = addUnitUpgrades 
            ? Context.UpgradeService.GetUnitUpgrades() 
            : new List<UnitUpgrade>();
        // With this flag off, four sample loadout upgrades of tiers 1 to 4 are used, each costing
        // 100.
        List<ShipLoadoutUpgrade> shipLoadoutUpgrades = addShipLoadoutUpgrades 
            ? Context.UpgradeService.GetShipLoadoutUpgrades() 
            : defaultShipLoadoutUpgrades();
        List<ShipUpgrade> shipUpgrades = addShipUpgrades 
            ? Context.UpgradeService.GetShipUpgrades() 
            : defaultShipUpgrades();

        // All three handlers are attached before Show is called.
        ShipStatisticsDialog dialog = FindObjectOfType<ShipStatisticsDialog>();
        dialog.onExitSelected += OnExitSelected;
        dialog.onTurretSelected += OnTurretSelected;
        dialog.onShipSelected += OnShipSelected;
        dialog.Show(ship, unitUpgrades, shipLoadoutUpgrades, shipUpgrades);
    }

    /// <summary>
    /// Builds one turret, one spawn weapon and two skill weapon upgrades, with tiers 1 through 4 in
    /// that order. Each costs 100 and takes its prefab and icon from the repositories.
    /// </summary>
    private List<ShipLoadoutUpgrade> defaultShipLoadoutUpgrades()
    {
        List<ShipLoadoutUpgrade> shipLoadoutUpgrades = new List<ShipLoadoutUpgrade>();
        shipLoadoutUpgrades.Add(new TurretUpgrade(
            tier: 1, 
            turret: Context.EntityPrefabRepository.turret.sciFi.lightPlasmaBolt,
            name: "Plasma", 
            icon: Context.UiPrefabRepository.turretUpgrade.lightPlasmaBolt, 
            cost: 100
        ));
        shipLoadoutUpgrades.Add(new SpawnWeaponUpgrade(
            tier: 2, 
            spawnWeapon: Context.EntityPrefabRepository.spawnWeapon.sciFi.barrier, 
            name: "Barrier", 
            icon: Context.UiPrefabRepository.spawnWeaponUpgrade.barrierShield, 
            cost: 100
        ));
        shipLoadoutUpgrades.Add(new SkillWeaponUpgrade(
            tier: 3, 
            skillWeapon: Context.EntityPrefabRepository.skillWeapon.sciFi.emergencyRepair, 
            name: "Emergency Repair", 
            icon: Context.UiPrefabRepository.skillWeaponUpgrade.emergencyRepair, 
            cost: 100
        ));
        shipLoadoutUpgrades.Add(new SkillWeaponUpgrade(
            tier: 4, 
            skillWeapon: Context.EntityPrefabRepository.skillWeapon.sciFi.overloadReactor, 
            name: "Overload Reactor", 
            icon: Context.UiPrefabRepository.skillWeaponUpgrade.overloadReactor, 
            cost: 100
        ));
        return shipLoadoutUpgrades;
    }

    /// <summary>
    /// The fallback ship list holds a single tier 1 Wyrm upgrade costing 25000, the same prefab
    /// that Start instantiates.
    /// </summary>
    private List<ShipUpgrade> defaultShipUpgrades()
    {
        List<ShipUpgrade> shipUpgrades = new List<ShipUpgrade>();
        shipUpgrades.Add(new ShipUpgrade(
            tier: 1,
            ship: Context.EntityPrefabRepository.ship.sciFi.frigate.wyrm,
            name: "Wyrm",
            icon: Context.UiPrefabRepository.shipUpgrade.wyrm,
            cost: 25000
        ));
        return shipUpgrades;
    }

    private void OnExitSelected()
    {
        Debug.Log("Exit Selected");
    }

    /// <summary>
    /// Logs the upgrade's name as returned by LocalizationUtils.LocalizeOrKey, followed by
    /// Selected.
    /// </summary>
    private void OnTurretSelected(TurretUpgrade upgrade)
    {
        Debug.Log($"{LocalizationUtils.LocalizeOrKey(upgrade.Name)} Selected");
    }

    private void OnShipSelected(ShipUpgrade upgrade)
    {
        Debug.Log($"{LocalizationUtils.LocalizeOrKey(upgrade.Name)} Selected");
    }
}
