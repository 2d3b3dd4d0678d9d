/*
 * Sets up a stand-alone scene for the ship statistics dialog. It spawns a frigate and positions
 * it, then takes each upgrade list from the upgrade service or from fixed defaults, chosen by
 * three inspector flags. Finally it routes the dialog's exit, turret and ship events to console
 * logs and shows the dialog with the ship and the lists.
 */
using PeldaNor;
using UnityEngine;

/**
 <summary>
 Helper class in order to debug ShipStatisticDialog in an easier way. This method should never call gamestates, since it is
 only a debug Scene. Also this class should only be addded to the MonoBehaviour of the
 ShipStatisticDialog Scene.
 </summary>
*/
public class ShipStatisticsDialogSceneHelper : MonoBehaviour
{
#pragma warning disable 0649

  [Header("Configuration")]
  [SerializeField]
  private bool addUnitUpgrades = true;
  [SerializeField]
  private bool addShipLoadoutUpgrades = true;
  [SerializeField]
  private bool addShipUpgrades = true;

#pragma warning restore 0649

  private void Start()
  {
    var ship = Instantiate(Context.EntityPrefabRepository.ship.sciFi.frigate.wyrm);
    ship.transform.position = new Vector3(-0.1f, -0.15f, -0.3f);
    ship.transform.rotation = Quaternion.Euler(0, 180, 0);
    ship.transform.localScale = new Vector3(1.65f, 1.65f, 1.65f);

    // The ship is initialized before its thrusters are disabled and before the dialog receives it.
    UnitLogic.Initialize(ship);
    UnitLogic.DisableThrusters(ship);

    // Each cleared flag replaces a service call: an empty unit list, four default loadout
    // upgrades, or one default ship upgrade.
    var unitUpgrades = addUnitUpgrades ? Context.UpgradeService.GetUnitUpgrades() : new System.Collections.Generic.List<UnitUpgrade>();
    var shipLoadoutUpgrades = addShipLoadoutUpgrades ? Context.UpgradeService.GetShipLoadoutUpgrades() : defaultShipLoadoutUpgrades();
    var shipUpgrades = addShipUpgrades ? Context.UpgradeService.GetShipUpgrades() : defaultShipUpgrades();

    // FindObjectOfType returns null if the scene has no ShipStatisticsDialog, and the
    // subscriptions below would then throw.
    var dialog = FindObjectOfType<ShipStatisticsDialog>();
    // Handlers are attached before Show, so selections made while the dialog is shown are logged.
    dialog.onExitSelected += OnExitSelected;
    dialog.onTurretSelected += OnTurretSelected;
    dialog.onShipSelected += OnShipSelected;

    dialog.Show(ship, unitUpgrades, shipLoadoutUpgrades, shipUpgrades);
  }

  private System.Collections.Generic.List<ShipLoadoutUpgrade> defaultShipLoadoutUpgrades()
  {
    // One turret, one spawn weapon and two skill weapon upgrades, with ids 1 to 4, taking entity
    // and UI prefabs from the shared Context repositories.
    return new System.Collections.Generic.List<ShipLoadoutUpgrade>
    {
      new TurretUpgrade(1, Context.EntityPrefabRepository.turret.sciFi.lightPlasmaBolt, "Plasma", Context.UiPrefabRepository.turretUpgrade.lightPlasmaBolt, 100),
      new SpawnWeaponUpgrade(2, Context.EntityPrefabRepository.spawnWeapon.sciFi.barrier, "Barrier", Context.UiPrefabRepository.spawnWeaponUpgrade.barrierShield, 100),
      new SkillWeaponUpgrade(3, Context.EntityPrefabRepository.skillWeapon.sciFi.emergencyRepair, "Emergency Repair", Context.UiPrefabRepository.skillWeaponUpgrade.emergencyRepair, 100),
      new SkillWeaponUpgrade(4, Context.EntityPrefabRepository.skillWeapon.sciFi.overloadReactor, "Overload Reactor", Context.UiPrefabRepository.skillWeaponUpgrade.overloadReactor, 100)
    };
  }

  private System.Collections.Generic.List<ShipUpgrade> defaultShipUpgrades()
  {
    return new System.Collections.Generic.List<ShipUpgrade>
    {
      new ShipUpgrade(1, Context.EntityPrefabRepository.ship.sciFi.frigate.wyrm, "Wyrm", Context.UiPrefabRepository.shipUpgrade.wyrm, 25000)
    };
  }

  private void OnExitSelected()
  {
    Debug.Log("Exit Selected");
  }

  private void OnTurretSelected(TurretUpgrade upgrade)
  {
    // The selection handlers only log the localized name, or the key itself, and change no state.
    Debug.Log(LocalizationUtils.LocalizeOrKey(upgrade.Name) + " Selected");
  }

  private void OnShipSelected(ShipUpgrade upgrade)
  {
    Debug.Log(LocalizationUtils.LocalizeOrKey(upgrade.Name) + " Selected");
  }

}
