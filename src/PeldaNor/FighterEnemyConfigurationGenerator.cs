/*
 * Builds the fighter enemy spawn configuration: wave timing, a starting wave size that grows by
 * one every 45, and medium and hard pirate fighters chosen by difficulty band. Every ship gets the
 * same attack-run AI recipe, whose rounds and speeds scale with difficulty. Difficulty 2 is
 * special-cased: only delay and frequency are set, both to NEVER, and every other field keeps its
 * default.
 */
using UnityEngine;

namespace PeldaNor
{
    public class FighterEnemyConfigurationGenerator
    {
        /// <summary>
        /// Attack and escape speeds at difficulty 1; each level above 1 adds 0.05 and 0.075
        /// respectively.
        /// </summary>
        private const float BASE_ATTACK_LINEAR_VELOCITY = 0.75f;
        private const float BASE_ESCAPE_LINEAR_VELOCITY = 1.25f;
        private const float NEVER = 99999f;

        private readonly EntityPrefabRepository entityPrefabRepository;

        public FighterEnemyConfigurationGenerator(EntityPrefabRepository entityPrefabRepository)
        {
            this.entityPrefabRepository = entityPrefabRepository;
        }

        public FighterEnemySpawnSystemConfiguration Generate(int difficulty)
        {
            FighterEnemySpawnSystemConfiguration configuration;

            // Difficulty 2 uses the NEVER sentinel for both timings; ships, faction, amount and
            // loot are not set for it, while difficulties 1 and 3 get full configurations.
            if (difficulty == 2)
            {
                configuration = new FighterEnemySpawnSystemConfiguration
                {
                    delay = NEVER,
                    frequency = NEVER
                };
            }
            else
            {
                configuration = new FighterEnemySpawnSystemConfiguration
                {
                    delay = GetDelay(difficulty),
                    frequency = GetFrequency(difficulty),
                    amount = GetAmount(difficulty),
                    amountIncrease = 1,
                    amountIncreaseFrequency = 45f,
                    enemyFaction = entityPrefabRepository.faction.enemy,
                    mediumShip = GetMediumShip(difficulty),
                    hardShip = GetHardShip(difficulty),
                    enemyShipLootDrop = entityPrefabRepository.lootDrop.energyCube
                };
            }

            return configuration;
        }

        private float GetDelay(int difficulty)
        {
            float delay = 0.5f;

            // Difficulty 3 and below, including 1 and 0, waits 4.5 before the first wave, and
            // GetFrequency gives 9 between waves; higher difficulties use 0.5 and 6.5.
            if (difficulty <= 3)
            {
                delay += 4f;
            }

            return delay;
        }

        private float GetFrequency(int difficulty)
        {
            float frequency = 6.5f;

            if (difficulty <= 3)
            {
                frequency += 2.5f;
            }

            return frequency;
        }

        private int GetAmount(int difficulty)
        {
            // Divides by 4f, rounds, and floors the result at 2. Mathf.RoundToInt rounds halves to
            // even, so 10 gives 2.5, then 2; 12 gives 3; 14 gives 3.5, then 4. The amount stays 2
            // up through difficulty 11.
            return Mathf.Max(Mathf.RoundToInt(difficulty / 4f), 2);
        }

        private AiShipConfiguration<AttackRunAiConfiguration> GetMediumShip(int difficulty)
        {
            AiShipConfiguration<AttackRunAiConfiguration> shipConfiguration = null;

            // Medium tier: raider up to 5, including 0 and negatives, buccaneer for 6–9, and from
            // 10 a corsair with a custom loadout of one plasma bolt and two advanced missile
            // launchers. The last branch returns directly instead of assigning.
            if (difficulty <= 5)
            {
                shipConfiguration = new AiShipConfiguration<AttackRunAiConfiguration>
                {
                    prefab = entityPrefabRepository.ship.pirate.fighter.raider,
                    loadout = entityPrefabRepository.ship.pirate.fighter.raider.loadout,
                    aiConfiguration = GetAttackRunAiConfiguration(difficulty)
                };
            }
            else if (difficulty >= 6 && difficulty <= 9)
            {
                shipConfiguration = new AiShipConfiguration<AttackRunAiConfiguration>
                {
                    prefab = entityPrefabRepository.ship.pirate.fighter.buccaneer,
                    loadout = entityPrefabRepository.ship.pirate.fighter.buccaneer.loadout,
                    aiConfiguration = GetAttackRunAiConfiguration(difficulty)
                };
            }
            else
            {
                return new AiShipConfiguration<AttackRunAiConfiguration>
                {
                    prefab = entityPrefabRepository.ship.pirate.fighter.corsair,
                    loadout = new ShipLoadout
                    {
                        rangedWeapons = new[]
                        {
                            entityPrefabRepository.rangedWeapon.pirate.plasmaBolt,
                            entityPrefabRepository.rangedWeapon.pirate.advancedMissileLauncher,
                            entityPrefabRepository.rangedWeapon.pirate.advancedMissileLauncher
                        }
                    },
                    aiConfiguration = GetAttackRunAiConfiguration(difficulty)
                };
            }

            return shipConfiguration;
        }

        private AiShipConfiguration<AttackRunAiConfiguration> GetHardShip(int difficulty)
        {
            AiShipConfiguration<AttackRunAiConfiguration> shipConfiguration = null;

            // Hard ships exist only for 4 through 9, and this returns null below 4 and from 10 up.
            // Difficulty 9 gets the custom corsair that GetMediumShip uses from 10, so from 10
            // that corsair appears only in the medium tier.
            if (difficulty == 4 || difficulty == 5)
            {
                shipConfiguration = new AiShipConfiguration<AttackRunAiConfiguration>
                {
                    prefab = entityPrefabRepository.ship.pirate.fighter.buccaneer,
                    loadout = entityPrefabRepository.ship.pirate.fighter.buccaneer.loadout,
                    aiConfiguration = GetAttackRunAiConfiguration(difficulty)
                };
            }
            else if (difficulty >= 6 && difficulty <= 8)
            {
                shipConfiguration = new AiShipConfiguration<AttackRunAiConfiguration>
                {
                    prefab = entityPrefabRepository.ship.pirate.fighter.corsair,
                    loadout = entityPrefabRepository.ship.pirate.fighter.corsair.loadout,
                    aiConfiguration = GetAttackRunAiConfiguration(difficulty)
                };
            }
            else if (difficulty == 9)
            {
                return new AiShipConfiguration<AttackRunAiConfiguration>
                {
                    prefab = entityPrefabRepository.ship.pirate.fighter.corsair,
                    loadout = new ShipLoadout
                    {
                        rangedWeapons = new[]
                        {
                            entityPrefabRepository.rangedWeapon.pirate.plasmaBolt,
                            entityPrefabRepository.rangedWeapon.pirate.advancedMissileLauncher,
                            entityPrefabRepository.rangedWeapon.pirate.advancedMissileLauncher
                        }
                    },
                    aiConfiguration = GetAttackRunAiConfiguration(difficulty)
                };
            }

            return shipConfiguration;
        }

        /// <summary>
        /// Each call builds a new object, so medium and hard ships at one difficulty get separate
        /// but equal AI settings.
        /// </summary>
        private AttackRunAiConfiguration GetAttackRunAiConfiguration(int difficulty)
        {
            return new AttackRunAiConfiguration
            {
                roundsToFire = GetRoundsToFire(difficulty),
                attackLinearVelocity = GetAttackLinearVelocity(difficulty),
                escapeLinearVelocity = GetEscapeLinearVelocity(difficulty)
            };
        }

        private int GetRoundsToFire(int difficulty)
        {
            int roundsToFire = 1;

            // One round below 3, two for 3–5, three from 6.
            if (difficulty >= 3 && difficulty <= 5)
            {
                roundsToFire = 2;
            }
            else if (difficulty >= 6)
            {
                roundsToFire = 3;
            }

            return roundsToFire;
        }

        private float GetAttackLinearVelocity(int difficulty)
        {
            // Example: difficulty 5 attacks at 0.75 + 0.05 × 4 = 0.95 and, through
            // GetEscapeLinearVelocity, escapes at 1.25 + 0.075 × 4 = 1.55.
            return BASE_ATTACK_LINEAR_VELOCITY + (0.05f * (difficulty - 1));
        }

        private float GetEscapeLinearVelocity(int difficulty)
        {
            return BASE_ESCAPE_LINEAR_VELOCITY + (0.075f * (difficulty - 1));
        }
    }
}
