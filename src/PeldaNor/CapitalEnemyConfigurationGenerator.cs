/*
 * Builds the capital enemy spawn configuration for a difficulty: timing comes from GetDelay and
 * GetFrequency, medium and hard pirate corvettes are chosen by difficulty bands, and the loot drop
 * is fixed. Difficulty 1 and below push both timings to the NEVER sentinel. Medium ships are
 * configured from 2 upward and hard ships only for 5 through 9. Outside those bands the ship field
 * is left null.
 */
namespace PeldaNor
{
    public class CapitalEnemyConfigurationGenerator
    {
        /// <summary>
        /// Sentinel timing far above the other values here; difficulties without capital ships get
        /// it for both delay and frequency.
        /// </summary>
        private const float NEVER = 99999f;

        private readonly EntityPrefabRepository entityPrefabRepository;

        public CapitalEnemyConfigurationGenerator(EntityPrefabRepository entityPrefabRepository)
        {
            this.entityPrefabRepository = entityPrefabRepository;
        }

        public CapitalEnemySpawnSystemConfiguration Generate(int difficulty)
        {
            return new CapitalEnemySpawnSystemConfiguration
            {
                delay = GetDelay(difficulty),
                frequency = GetFrequency(difficulty),
                enemyFaction = entityPrefabRepository.faction.enemy,
                mediumShip = GetMediumShip(difficulty),
                hardShip = GetHardShip(difficulty),
                enemyShipLootDrop = entityPrefabRepository.lootDrop.healthEnergyCube
            };
        }

        private float GetDelay(int difficulty)
        {
            float delay = 10f;

            // Difficulty 1 or below, including 0 and negatives, gets NEVER; 2 waits 15; 3 and
            // above keep the base 10.
            if (difficulty <= 1)
            {
                delay = NEVER;
            }
            else if (difficulty == 2)
            {
                delay += 5f;
            }

            return delay;
        }

        private float GetFrequency(int difficulty)
        {
            float frequency = 15f;

            // Same banding as GetDelay: NEVER for 1 or below, 17.5 for 2, and 15 for 3 and above.
            if (difficulty <= 1)
            {
                frequency = NEVER;
            }
            else if (difficulty == 2)
            {
                frequency += 2.5f;
            }

            return frequency;
        }

        private AiShipConfiguration<PassByDefenseAiConfiguration> GetMediumShip(int difficulty)
        {
            // Stays null for difficulty 1 or below, which no branch covers.
            AiShipConfiguration<PassByDefenseAiConfiguration> shipConfiguration = null;

            // Difficulties 2 and 3 set explicit speed and attack time on the hammerhead. 2 is
            // slower (0.55) and waits longer (8) than 3 (0.65, 7). From 4 on the AI keeps the
            // PassByDefenseAiConfiguration defaults.
            if (difficulty == 2)
            {
                shipConfiguration = new AiShipConfiguration<PassByDefenseAiConfiguration>
                {
                    prefab = entityPrefabRepository.ship.pirate.corvette.hammerhead,
                    loadout = entityPrefabRepository.ship.pirate.corvette.hammerhead.loadout,
                    aiConfiguration = new PassByDefenseAiConfiguration
                    {
                        linearVelocity = 0.55f,
                        timeToAttack = 8f
                    }
                };
            }
            else if (difficulty == 3)
            {
                shipConfiguration = new AiShipConfiguration<PassByDefenseAiConfiguration>
                {
                    prefab = entityPrefabRepository.ship.pirate.corvette.hammerhead,
                    loadout = entityPrefabRepository.ship.pirate.corvette.hammerhead.loadout,
                    aiConfiguration = new PassByDefenseAiConfiguration
                    {
                        linearVelocity = 0.65f,
                        timeToAttack = 7f
                    }
                };
            }
            else if (difficulty >= 4 && difficulty <= 6)
            {
                shipConfiguration = new AiShipConfiguration<PassByDefenseAiConfiguration>
                {
                    prefab = entityPrefabRepository.ship.pirate.corvette.hammerhead,
                    loadout = entityPrefabRepository.ship.pirate.corvette.hammerhead.loadout,
                    aiConfiguration = new PassByDefenseAiConfiguration()
                };
            }
            else if (difficulty >= 7 && difficulty <= 9)
            {
                shipConfiguration = new AiShipConfiguration<PassByDefenseAiConfiguration>
                {
                    prefab = entityPrefabRepository.ship.pirate.corvette.stortebeker,
                    loadout = entityPrefabRepository.ship.pirate.corvette.stortebeker.loadout,
                    aiConfiguration = new PassByDefenseAiConfiguration()
                };
            }
            else if (difficulty >= 10)
            {
                // From 10 up the cavendish gets a custom loadout of two advanced missile launchers
                // and two plasma bolt turrets instead of its prefab loadout.
                shipConfiguration = new AiShipConfiguration<PassByDefenseAiConfiguration>
                {
                    prefab = entityPrefabRepository.ship.pirate.corvette.cavendish,
                    loadout = new ShipLoadout
                    {
                        rangedWeapons = new []
                        {
                            entityPrefabRepository.rangedWeapon.pirate.advancedMissileLauncher,
                            entityPrefabRepository.rangedWeapon.pirate.advancedMissileLauncher
                        },
                        turrets = new []
                        {
                            entityPrefabRepository.turret.pirate.plasmaBolt,
                            entityPrefabRepository.turret.pirate.plasmaBolt
                        }
                    },
                    aiConfiguration = new PassByDefenseAiConfiguration()
                };
            }

            return shipConfiguration;
        }

        private AiShipConfiguration<PassByDefenseAiConfiguration> GetHardShip(int difficulty)
        {
            AiShipConfiguration<PassByDefenseAiConfiguration> shipConfiguration = null;

            // Hard ships cover only 5 to 9. Below 5, and at 10 and above, this returns null, so
            // from 10 the custom cavendish appears only as the medium ship.
            if (difficulty >= 5 && difficulty <= 6)
            {
                shipConfiguration = new AiShipConfiguration<PassByDefenseAiConfiguration>
                {
                    prefab = entityPrefabRepository.ship.pirate.corvette.stortebeker,
                    loadout = entityPrefabRepository.ship.pirate.corvette.stortebeker.loadout,
                    aiConfiguration = new PassByDefenseAiConfiguration()
                };
            }
            else if (difficulty >= 7 && difficulty <= 8)
            {
                shipConfiguration = new AiShipConfiguration<PassByDefenseAiConfiguration>
                {
                    prefab = entityPrefabRepository.ship.pirate.corvette.cavendish,
                    loadout = entityPrefabRepository.ship.pirate.corvette.cavendish.loadout,
                    aiConfiguration = new PassByDefenseAiConfiguration()
                };
            }
            else if (difficulty == 9)
            {
                // Difficulty 9 gets the same two-launcher, two-turret cavendish that GetMediumShip
                // uses from 10 onward, while its medium ship is the stortebeker.
                shipConfiguration = new AiShipConfiguration<PassByDefenseAiConfiguration>
                {
                    prefab = entityPrefabRepository.ship.pirate.corvette.cavendish,
                    loadout = new ShipLoadout
                    {
                        rangedWeapons = new []
                        {
                            entityPrefabRepository.rangedWeapon.pirate.advancedMissileLauncher,
                            entityPrefabRepository.rangedWeapon.pirate.advancedMissileLauncher
                        },
                        turrets = new []
                        {
                            entityPrefabRepository.turret.pirate.plasmaBolt,
                            entityPrefabRepository.turret.pirate.plasmaBolt
                        }
                    },
                    aiConfiguration = new PassByDefenseAiConfiguration()
                };
            }

            return shipConfiguration;
        }
    }
}
