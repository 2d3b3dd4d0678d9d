/*
 * Owns the ordered mission list built at construction and builds the player's spawn setup from
 * their progression. The list order is the unlock order: PlayerMissions and GetMissionIndex
 * compare a mission's position in it against the player's last unlocked index. The player's ship
 * and loadout come from UpgradeService lookups of the upgrades recorded as equipped in the
 * progression.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace PeldaNor
{

  public class MissionService
  {
    private readonly UpgradeService upgradeService;
    private readonly EntityPrefabRepository entityPrefabRepository;
    private readonly MissionGenerator missionGenerator;
    private readonly List<Mission> availableMissions;

    /// <summary>
    /// The integer Random.Range excludes its upper bound, so this picks an index from 0 to count -
    /// 1. Casting that index gives a declared location only when the enum's values run from 0
    /// without gaps.
    /// </summary>
    public static MissionLocation GetRandomMissionLocation()
    {
      return (MissionLocation) UnityEngine.Random.Range(0, Enum.GetValues(typeof(MissionLocation)).Length);
    }

    public MissionService(UpgradeService upgradeService, EntityPrefabRepository entityPrefabRepository, MissionGenerator missionGenerator)
    {
      this.upgradeService = upgradeService;
      this.entityPrefabRepository = entityPrefabRepository;
      this.missionGenerator = missionGenerator;

      // The list holds 40 missions, indices 0 to 39, sorted by rising difficulty. Gather-resource
      // missions start at difficulty 3, and boss missions appear at 4, 6, 8, 10, 11 and 12.
      // Locations are drawn once per service instance. Reordering or inserting entries shifts the
      // indices that unlock progress is compared against.
      availableMissions = new List<Mission> {
        missionGenerator.GenerateSurviveTimeMission(1, GetRandomMissionLocation()),
        missionGenerator.GenerateDestroyTargetMission(1, GetRandomMissionLocation()),
        missionGenerator.GenerateSurviveTimeMission(2, GetRandomMissionLocation()),
        missionGenerator.GenerateDestroyTargetMission(2, GetRandomMissionLocation()),
        missionGenerator.GenerateSurviveTimeMission(3, GetRandomMissionLocation()),
        missionGenerator.GenerateDestroyTargetMission(3, GetRandomMissionLocation()),
        missionGenerator.GenerateGatherResourceMission(3, GetRandomMissionLocation()),
        missionGenerator.GenerateSurviveTimeMission(4, GetRandomMissionLocation()),
        missionGenerator.GenerateDestroyTargetMission(4, GetRandomMissionLocation()),
        missionGenerator.GenerateGatherResourceMission(4, GetRandomMissionLocation()),
        missionGenerator.GenerateFightBossMission(4, GetRandomMissionLocation()),
        missionGenerator.GenerateSurviveTimeMission(5, GetRandomMissionLocation()),
        missionGenerator.GenerateDestroyTargetMission(5, GetRandomMissionLocation()),
        missionGenerator.GenerateGatherResourceMission(5, GetRandomMissionLocation()),
        missionGenerator.GenerateSurviveTimeMission(6, GetRandomMissionLocation()),
        missionGenerator.GenerateDestroyTargetMission(6, GetRandomMissionLocation()),
        missionGenerator.GenerateGatherResourceMission(6, GetRandomMissionLocation()),
        missionGenerator.GenerateFightBossMission(6, GetRandomMissionLocation()),
        missionGenerator.GenerateSurviveTimeMission(7, GetRandomMissionLocation()),
        missionGenerator.GenerateDestroyTargetMission(7, GetRandomMissionLocation()),
        missionGenerator.GenerateGatherResourceMission(7, GetRandomMissionLocation()),
        missionGenerator.GenerateSurviveTimeMission(8, GetRandomMissionLocation()),
        missionGenerator.GenerateDestroyTargetMission(8, GetRandomMissionLocation()),
        missionGenerator.GenerateGatherResourceMission(8, GetRandomMissionLocation()),
        missionGenerator.GenerateFightBossMission(8, GetRandomMissionLocation()),
        missionGenerator.GenerateSurviveTimeMission(9, GetRandomMissionLocation()),
        missionGenerator.GenerateDestroyTargetMission(9, GetRandomMissionLocation()),
        missionGenerator.GenerateGatherResourceMission(9, GetRandomMissionLocation()),
        missionGenerator.GenerateSurviveTimeMission(10, GetRandomMissionLocation()),
        missionGenerator.GenerateDestroyTargetMission(10, GetRandomMissionLocation()),
        missionGenerator.GenerateGatherResourceMission(10, GetRandomMissionLocation()),
        missionGenerator.GenerateFightBossMission(10, GetRandomMissionLocation()),
        missionGenerator.GenerateSurviveTimeMission(11, GetRandomMissionLocation()),
        missionGenerator.GenerateDestroyTargetMission(11, GetRandomMissionLocation()),
        missionGenerator.GenerateGatherResourceMission(11, GetRandomMissionLocation()),
        missionGenerator.GenerateFightBossMission(11, GetRandomMissionLocation()),
        missionGenerator.GenerateSurviveTimeMission(12, GetRandomMissionLocation()),
        missionGenerator.GenerateDestroyTargetMission(12, GetRandomMissionLocation()),
        missionGenerator.GenerateGatherResourceMission(12, GetRandomMissionLocation()),
        missionGenerator.GenerateFightBossMission(12, GetRandomMissionLocation())
      };
    }

    public MissionGenerator Generator()
    {
      return missionGenerator;
    }

    /// <summary>
    /// The same list instance is handed over, so PlayerMissions sees exactly the indices used here.
    /// </summary>
    public PlayerMissions GetAvailableMissions(PlayerProgression playerProgression)
    {
      return new PlayerMissions(playerProgression, availableMissions);
    }

    /// <summary>
    /// Mission does not override Equals, so this matches by reference. It returns -1 for a mission
    /// that is not in the list, such as a tutorial or leaderboard mission.
    /// </summary>
    public int GetMissionIndex(Mission mission)
    {
      return availableMissions.IndexOf(mission);
    }

    /// <summary>
    /// Writes the player's spawn section into the given configuration in place.
    /// </summary>
    public void AddPlayer(PlayerProgression playerProgression, CombatGameModeConfiguration configuration)
    {
      configuration.PlayerSpawn = GetPlayerSpawnSystemConfiguration(playerProgression);
    }

    private PlayerSpawnSystemConfiguration GetPlayerSpawnSystemConfiguration(PlayerProgression playerProgression)
    {
      return new PlayerSpawnSystemConfiguration {
        playerShip = GetPlayerShip(playerProgression),
        playerShipLoadout = GetPlayerShipLoadout(playerProgression),
        playerFaction = entityPrefabRepository.faction.player
      };
    }

    /// <summary>
    /// Resolves the equipped ship upgrade id through UpgradeService and returns that upgrade's ship
    /// prefab.
    /// </summary>
    public Ship GetPlayerShip(PlayerProgression playerProgression)
    {
      return upgradeService.GetShipUpgrade(playerProgression.ShipUpgrade.GetEquippedUpgrade()).Prefab;
    }

    /// <summary>
    /// Each array is sized to the number of equipped upgrades in its slot. Each upgrade then fills
    /// its own position through Apply, using its position in the returned list as the slot index.
    /// </summary>
    public ShipLoadout GetPlayerShipLoadout(PlayerProgression playerProgression)
    {
      List<ShipLoadoutUpgrade> turretUpgrades = upgradeService.GetShipLoadoutUpgrades(
        playerProgression.ShipLoadoutUpgrade.GetEquippedUpgrades(PlayerShipLoadoutUpgradeProgression.SLOT_TURRET));
      
      List<ShipLoadoutUpgrade> spawnWeaponUpgrades = upgradeService.GetShipLoadoutUpgrades(
        playerProgression.ShipLoadoutUpgrade.GetEquippedUpgrades(PlayerShipLoadoutUpgradeProgression.SLOT_SPAWN_WEAPON));

      List<ShipLoadoutUpgrade> skillWeaponUpgrades = upgradeService.GetShipLoadoutUpgrades(
        playerProgression.ShipLoadoutUpgrade.GetEquippedUpgrades(PlayerShipLoadoutUpgradeProgression.SLOT_SKILL_WEAPON));

      ShipLoadout shipLoadout = new ShipLoadout {
        turrets = new Turret[turretUpgrades.Count],
        spawnWeapons = new SpawnWeapon[spawnWeaponUpgrades.Count],
        skillWeapons = new SkillWeapon[skillWeaponUpgrades.Count],
        modifiers = GetUnitUpgrades(playerProgression)
      };

      for (int i = 0; i < turretUpgrades.Count; i++)
      {
        turretUpgrades[i].Apply(shipLoadout, i);
      }

      for (int i = 0; i < spawnWeaponUpgrades.Count; i++)
      {
        spawnWeaponUpgrades[i].Apply(shipLoadout, i);
      }

      for (int i = 0; i < skillWeaponUpgrades.Count; i++)
      {
        skillWeaponUpgrades[i].Apply(shipLoadout, i);
      }

      return shipLoadout;
    }

    /// <summary>
    /// Upgrade ids that UpgradeService cannot resolve come back null and are skipped, so the result
    /// can be shorter than the id list.
    /// </summary>
    private List<IComponentModifier> GetUnitUpgrades(PlayerProgression playerProgression)
    {
      List<IComponentModifier> componentModifiers = new List<IComponentModifier>();
      
      var upgradeIds = playerProgression.UnitUpgrade.GetUpgradeIds();
      foreach(var id in upgradeIds)
      {
        UnitUpgrade unitUpgrade = upgradeService.GetUnitUpgrade(id);
        if (unitUpgrade != null)
        {
          componentModifiers.Add(unitUpgrade);  
        }
      }

      return componentModifiers;
    }

  }
}
