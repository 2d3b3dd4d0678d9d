/*
 * Collects prefab references for factions, ships, turrets, weapons, asteroids, loot drops and
 * environment assets in one component, filled in the inspector. Each category is a nested
 * serializable class, so Unity stores its references as part of this component and shows them
 * grouped. The nesting runs from category to style (pirate or sci-fi) to size class, down to
 * single prefab fields. The component has no logic, and any slot left unassigned stays null for
 * whichever code reads it.
 */
using UnityEngine;

namespace PeldaNor {
  public class EntityPrefabRepository : MonoBehaviour {
    public FactionPrefabRepository faction;
    public ShipPrefabRepository ship;
    public TurretPrefabRepository turret;
    public RangedWeaponPrefabRepository rangedWeapon;
    public SpawnWeaponPrefabRepository spawnWeapon;
    public SkillWeaponPrefabRepository skillWeapon;
    public AsteroidPrefabRepository asteroid;
    public LootDropPrefabRepository lootDrop;
    public EnvironmentRepository environment;

    /// <summary>
    /// One Faction reference each for the player, enemy and environment sides.
    /// </summary>
    [System.Serializable]
    public class FactionPrefabRepository {
      public Faction player;
      public Faction enemy;
      public Faction environment;
    }

    /// <summary>
    /// Ship prefabs split by style. Pirate ships are further split into fighter, corvette, cruiser
    /// and industrial groups; sci-fi ships into frigate and destroyer groups.
    /// </summary>
    [System.Serializable]
    public class ShipPrefabRepository {
      public PirateShipPrefabRepository pirate;
      public SciFiShipPrefabRepository sciFi;

      [System.Serializable]
      public class PirateShipPrefabRepository {
        public FighterPirateShipPrefabRepository fighter;
        public CorvettePirateShipPrefabRepository corvette;
        public CruiserPirateShipPrefabRepository cruiser;
        public IndustrialPirateShipPrefabRepository industrial;

        [System.Serializable]
        public class FighterPirateShipPrefabRepository {
          public Ship raider;
          public Ship buccaneer;
          public Ship corsair;
        }

        [System.Serializable]
        public class CorvettePirateShipPrefabRepository {
          public Ship hammerhead;
          public Ship stortebeker;
          public Ship cavendish;
        }

        [System.Serializable]
        public class CruiserPirateShipPrefabRepository {
          public Ship willianKid;
          public Ship rackham;
          public Ship blackbeard;
          public Ship anneBonny;
        }

        [System.Serializable]
        public class IndustrialPirateShipPrefabRepository {
          public Ship harvester;
          public Ship advancedHarvester;
        }
      }

      [System.Serializable]
      public class SciFiShipPrefabRepository {
        public FrigateSciFiShipPrefabRepository frigate;
        public DestroyerSciFiShipPrefabRepository destroyer;

        [System.Serializable]
        public class FrigateSciFiShipPrefabRepository {
          public Ship rhino;
          public Ship wyrm;
          public Ship echion;
          public Ship predator;
        }

        [System.Serializable]
        public class DestroyerSciFiShipPrefabRepository {
          public Ship vanguard;
        }
      }
    }

    /// <summary>
    /// Turret prefabs split by style: four pirate entries and seven sci-fi entries.
    /// </summary>
    [System.Serializable]
    public class TurretPrefabRepository {
      public PirateTurretPrefabRepository pirate;
      public SciFiTurretPrefabRepository sciFi;

      [System.Serializable]
      public class PirateTurretPrefabRepository {
        public Turret singlePulseLaser;
        public Turret dualPulseLaser;
        public Turret plasmaBolt;
        public Turret antimatter;
      }

      [System.Serializable]
      public class SciFiTurretPrefabRepository {
        public Turret lightPlasmaBolt;
        public Turret mediumPlasmaBolt;
        public Turret heavyPlasmaBolt;
        public Turret autoCannon;
        public Turret phaser;
        public Turret dualPhaser;
        public Turret rocket;
      }
    }

    /// <summary>
    /// Only a pirate set of ranged weapons is defined.
    /// </summary>
    [System.Serializable]
    public class RangedWeaponPrefabRepository {
      public PirateRangedWeaponPrefabRepository pirate;

      [System.Serializable]
      public class PirateRangedWeaponPrefabRepository {
        public RangedWeapon advancedMissileLauncher;
        public RangedWeapon antimatter;
        public RangedWeapon missileLauncher;
        public RangedWeapon plasmaBolt;
        public RangedWeapon pulseLaser;
      }
    }

    /// <summary>
    /// Spawn weapon prefabs: two pirate barrier sizes and a single sci-fi barrier.
    /// </summary>
    [System.Serializable]
    public class SpawnWeaponPrefabRepository {
      public PirateSpawnWeaponPrefabRepository pirate;
      public SciFiSpawnWeaponPrefabRepository sciFi;

      [System.Serializable]
      public class PirateSpawnWeaponPrefabRepository {
        public SpawnWeapon mediumBarrier;
        public SpawnWeapon largeBarrier;
      }

      [System.Serializable]
      public class SciFiSpawnWeaponPrefabRepository {
        public SpawnWeapon barrier;
      }
    }

    /// <summary>
    /// Skill weapon prefabs exist only in a sci-fi set of two.
    /// </summary>
    [System.Serializable]
    public class SkillWeaponPrefabRepository {
      public SciFiBuffWeaponPrefabRepository sciFi;

      [System.Serializable]
      public class SciFiBuffWeaponPrefabRepository {
        public SkillWeapon emergencyRepair;
        public SkillWeapon overloadReactor;
      }
    }

    /// <summary>
    /// Unlike the other groups these are arrays, so each difficulty can hold any number of asteroid
    /// prefabs, sized in the inspector.
    /// </summary>
    [System.Serializable]
    public class AsteroidPrefabRepository {
      public Asteroid[] easy;
      public Asteroid[] hard;
    }

    /// <summary>
    /// Loot drops: two kinds of energy cube, three mineral sizes and a purple resource.
    /// </summary>
    [System.Serializable]
    public class LootDropPrefabRepository {
      public LootDrop energyCube;
      public LootDrop healthEnergyCube;
      public LootDrop smallMineral;
      public LootDrop mediumMineral;
      public LootDrop largeMineral;
      public LootDrop purpleResource;
    }

    /// <summary>
    /// Four skycubes, plus space dust typed as a plain GameObject rather than a game component.
    /// </summary>
    [System.Serializable]
    public class EnvironmentRepository {
      public Skycube adamanBlueQuadrant;
      public Skycube hopaGreen;
      public Skycube khanoDarkness;
      public Skycube omniaRedSystem;
      public GameObject spaceDust;
    }
  }
}
