/*
 * Builds an asteroid spawn configuration for a difficulty level. It uses fixed timing and speed
 * values, takes asteroid and faction prefabs from the repository, and adds mineral loot whose size
 * and chance grow with difficulty. Generate fills the object first and then adjusts difficulties 1
 * and 2; each loot helper uses a single threshold.
 */
using UnityEngine;

namespace PeldaNor
{
    public class AsteroidSpawnConfigurationGenerator
    {
        /// <summary>
        /// Source of factions, asteroid lists and loot prefabs; it is read on every Generate call,
        /// so it must be populated before then.
        /// </summary>
        private readonly EntityPrefabRepository entityPrefabRepository;

        public AsteroidSpawnConfigurationGenerator(EntityPrefabRepository entityPrefabRepository)
        {
            this.entityPrefabRepository = entityPrefabRepository;
        }

        public AsteroidSpawnSystemConfiguration Generate(int difficulty)
        {
            AsteroidSpawnSystemConfiguration configuration = new AsteroidSpawnSystemConfiguration
            {
                delay = 0f,
                frequency = 2f,
                hardAsteroidMinTime = 10f,
                hardAsteroidMaxChance = 0.2f,
                minLinearSpeed = 0.015f,
                maxLinearSpeed = 0.05f,
                amountMultiplier = 1f,
                asteroidFaction = entityPrefabRepository.faction.environment,
                easyAsteroids = entityPrefabRepository.asteroid.easy,
                hardAsteroids = entityPrefabRepository.asteroid.hard,
                easyLootDrop = GetEasyLootDrop(difficulty),
                easyLootDropChance = GetEasyLootDropChance(difficulty),
                hardLootDrop = GetHardLootDrop(difficulty),
                hardLootDropChance = GetHardLootDropChance(difficulty)
            };

            // Difficulties 1 and 2 get a later hard-asteroid time, a lower frequency and faster
            // asteroids. Frequency 2 minus 0.5 gives 1.5, which the Max clamp leaves above its
            // floor of 1.
            if (difficulty == 1 || difficulty == 2)
            {
                configuration.hardAsteroidMinTime = 15f;
                configuration.frequency = Mathf.Max(configuration.frequency - 0.5f, 1f);

                // Both speed bounds move by the same amount, so the range 0.015–0.05 becomes
                // 0.03–0.065 and keeps its width.
                configuration.minLinearSpeed += 0.015f;
                configuration.maxLinearSpeed += 0.015f;
            }

            return configuration;
        }

        private LootDrop GetEasyLootDrop(int difficulty)
        {
            LootDrop lootDrop = null;

            // From difficulty 7 easy asteroids drop medium instead of small mineral;
            // GetHardLootDrop steps hard asteroids up one size at the same threshold.
            if (difficulty < 7)
            {
                lootDrop = entityPrefabRepository.lootDrop.smallMineral;
            }
            else
            {
                lootDrop = entityPrefabRepository.lootDrop.mediumMineral;
            }

            return lootDrop;
        }

        private int GetEasyLootDropChance(int difficulty)
        {
            int easyLootDropChance = 7;

            // This threshold is above 5, not 7 as for the drop type, so difficulty 6 gets the
            // higher chance of 9 but still the small mineral.
            if (difficulty > 5)
            {
                easyLootDropChance = 9;
            }

            return easyLootDropChance;
        }

        private LootDrop GetHardLootDrop(int difficulty)
        {
            LootDrop lootDrop = null;

            if (difficulty < 7)
            {
                lootDrop = entityPrefabRepository.lootDrop.mediumMineral;
            }
            else
            {
                lootDrop = entityPrefabRepository.lootDrop.largeMineral;
            }

            return lootDrop;
        }

        private int GetHardLootDropChance(int difficulty)
        {
            int hardLootDropChance = 2;

            if (difficulty > 5)
            {
                hardLootDropChance = 4;
            }

            return hardLootDropChance;
        }
    }
}
