/*
 * Builds the boss-fight goal configuration: one pirate cruiser to destroy, a delay that grows with
 * difficulty, and a frequency fixed at the NEVER sentinel. GetTargetShip picks the cruiser, its
 * turret layout, its health and energy modifiers and its side-attack duration by exact difficulty
 * (4, 6, 8, 10, 11, 12). Any other value falls back to the willianKid with its prefab loadout and
 * default AI settings. The generic collections import serves the modifier lists.
 */
using System.Collections.Generic;

namespace PeldaNor
{
    public class FightBossConfigurationGenerator
    {
        /// <summary>
        /// Sentinel far above the delays here; it is the frequency in every configuration this
        /// class builds.
        /// </summary>
        private const float NEVER = 99999f;

        private readonly EntityPrefabRepository entityPrefabRepository;

        public FightBossConfigurationGenerator(EntityPrefabRepository entityPrefabRepository)
        {
            this.entityPrefabRepository = entityPrefabRepository;
        }

        public FightBossGoalSystemConfiguration Generate(int difficulty)
        {
            return new FightBossGoalSystemConfiguration
            {
                delay = GetDelay(difficulty),
                frequency = NEVER,
                targetShip = GetTargetShip(difficulty),
                targetsToDestroy = 1,
                enemyFaction = entityPrefabRepository.faction.enemy
            };
        }

        private float GetDelay(int difficulty)
        {
            // Difficulty 4 waits 25, 5 and above wait 35, and anything below 4, including 0, keeps
            // 20.
            float delay = 20f;

            if (difficulty == 4)
            {
                delay = 25f;
            }
            else if (difficulty >= 5)
            {
                delay = 35f;
            }

            return delay;
        }

        private AiShipConfiguration<SideAttackSwitchAiConfiguration> GetTargetShip(int difficulty)
        {
            AiShipConfiguration<SideAttackSwitchAiConfiguration> shipConfiguration;

            // Only exact values match, so 5, 7, 9, anything above 12 and anything other than 4
            // below 6 reach the final else.
            if (difficulty == 4)
            {
                // The weakest boss turns useShield off; every other branch leaves useShield at the
                // configuration default.
                shipConfiguration = new AiShipConfiguration<SideAttackSwitchAiConfiguration>
                {
                    prefab = entityPrefabRepository.ship.pirate.cruiser.rackham,
                    loadout = entityPrefabRepository.ship.pirate.cruiser.rackham.loadout,
                    aiConfiguration = new SideAttackSwitchAiConfiguration
                    {
                        attackDuration = 1.5f,
                        useShield = false
                    }
                };
            }
            else if (difficulty == 6)
            {
                // Same rackham and loadout as difficulty 4, but the shield setting is left at its
                // default.
                shipConfiguration = new AiShipConfiguration<SideAttackSwitchAiConfiguration>
                {
                    prefab = entityPrefabRepository.ship.pirate.cruiser.rackham,
                    loadout = entityPrefabRepository.ship.pirate.cruiser.rackham.loadout,
                    aiConfiguration = new SideAttackSwitchAiConfiguration
                    {
                        attackDuration = 1.5f
                    }
                };
            }
            else if (difficulty == 8)
            {
                // Difficulties 8 and 10 reuse the willianKid prefab's ranged and spawn weapons but
                // replace its turrets. They differ in which turret sits in the middle versus the
                // two outer slots, and in attack duration (2 versus 2.5).
                shipConfiguration = new AiShipConfiguration<SideAttackSwitchAiConfiguration>
                {
                    prefab = entityPrefabRepository.ship.pirate.cruiser.willianKid,
                    loadout = new ShipLoadout
                    {
                        turrets = new[]
                        {
                            entityPrefabRepository.turret.pirate.dualPulseLaser,
                            entityPrefabRepository.turret.pirate.plasmaBolt,
                            entityPrefabRepository.turret.pirate.dualPulseLaser
                        },
                        rangedWeapons = entityPrefabRepository.ship.pirate.cruiser.willianKid.loadout.rangedWeapons,
                        spawnWeapons = entityPrefabRepository.ship.pirate.cruiser.willianKid.loadout.spawnWeapons
                    },
                    aiConfiguration = new SideAttackSwitchAiConfiguration
                    {
                        attackDuration = 2f
                    }
                };
            }
            else if (difficulty == 10)
            {
                shipConfiguration = new AiShipConfiguration<SideAttackSwitchAiConfiguration>
                {
                    prefab = entityPrefabRepository.ship.pirate.cruiser.willianKid,
                    loadout = new ShipLoadout
                    {
                        turrets = new[]
                        {
                            entityPrefabRepository.turret.pirate.plasmaBolt,
                            entityPrefabRepository.turret.pirate.dualPulseLaser,
                            entityPrefabRepository.turret.pirate.plasmaBolt
                        },
                        rangedWeapons = entityPrefabRepository.ship.pirate.cruiser.willianKid.loadout.rangedWeapons,
                        spawnWeapons = entityPrefabRepository.ship.pirate.cruiser.willianKid.loadout.spawnWeapons,
                    },
                    aiConfiguration = new SideAttackSwitchAiConfiguration
                    {
                        attackDuration = 2.5f
                    }
                };
            }
            else if (difficulty == 11)
            {
                // The blackbeard variants add component modifiers. 11 adds a HealthAmountModifier
                // of 500 with attack duration 3. 12 adds 1250 health and 250 energy with attack
                // duration 3.5, and mirrors the turret order of 10.
                shipConfiguration = new AiShipConfiguration<SideAttackSwitchAiConfiguration>
                {
                    prefab = entityPrefabRepository.ship.pirate.cruiser.blackbeard,
                    loadout = new ShipLoadout
                    {
                        turrets = new[]
                        {
                            entityPrefabRepository.turret.pirate.dualPulseLaser,
                            entityPrefabRepository.turret.pirate.plasmaBolt,
                            entityPrefabRepository.turret.pirate.dualPulseLaser
                        },
                        rangedWeapons = entityPrefabRepository.ship.pirate.cruiser.blackbeard.loadout.rangedWeapons,
                        spawnWeapons = entityPrefabRepository.ship.pirate.cruiser.blackbeard.loadout.spawnWeapons,
                        modifiers = new List<IComponentModifier>
                        {
                            new HealthAmountModifier(500)
                        }
                    },
                    aiConfiguration = new SideAttackSwitchAiConfiguration
                    {
                        attackDuration = 3.0f
                    }
                };
            }
            else if (difficulty == 12)
            {
                shipConfiguration = new AiShipConfiguration<SideAttackSwitchAiConfiguration>
                {
                    prefab = entityPrefabRepository.ship.pirate.cruiser.blackbeard,
                    loadout = new ShipLoadout
                    {
                        turrets = new[]
                        {
                            entityPrefabRepository.turret.pirate.plasmaBolt,
                            entityPrefabRepository.turret.pirate.dualPulseLaser,
                            entityPrefabRepository.turret.pirate.plasmaBolt
                        },
                        rangedWeapons = entityPrefabRepository.ship.pirate.cruiser.blackbeard.loadout.rangedWeapons,
                        spawnWeapons = entityPrefabRepository.ship.pirate.cruiser.blackbeard.loadout.spawnWeapons,
                        modifiers = new List<IComponentModifier>
                        {
                            new HealthAmountModifier(1250),
                            new EnergyAmountModifier(250)
                        }
                    },
                    aiConfiguration = new SideAttackSwitchAiConfiguration
                    {
                        attackDuration = 3.5f
                    }
                };
            }
            else
            {
                // Fallback for unmatched difficulties such as 5, 7, 9 and values outside 4–12: the
                // willianKid with its prefab loadout and default AI values.
                shipConfiguration = new AiShipConfiguration<SideAttackSwitchAiConfiguration>
                {
                    prefab = entityPrefabRepository.ship.pirate.cruiser.willianKid,
                    loadout = entityPrefabRepository.ship.pirate.cruiser.willianKid.loadout,
                    aiConfiguration = new SideAttackSwitchAiConfiguration()
                };
            }

            return shipConfiguration;
        }
    }
}
