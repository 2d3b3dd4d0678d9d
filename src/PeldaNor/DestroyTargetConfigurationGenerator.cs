/*
 * Builds the destroy-target goal configuration. The target is a pirate industrial ship with a
 * pass-by-run AI whose speed rises linearly with difficulty, the kill count is difficulty plus
 * one, and the mineral reward grows by band at a fixed 20 chance. Above difficulty 9 the delay and
 * frequency shorten and the advanced harvester replaces the harvester.
 */
namespace PeldaNor
{
    public class DestroyTargetConfigurationGenerator
    {
        /// <summary>
        /// Target speed at difficulty 1; GetLinearVelocity adds 0.05 for each level above that.
        /// </summary>
        private const float BASE_LINEAR_VELOCITY = 0.5f;

        private readonly EntityPrefabRepository entityPrefabRepository;

        public DestroyTargetConfigurationGenerator(EntityPrefabRepository entityPrefabRepository)
        {
            this.entityPrefabRepository = entityPrefabRepository;
        }

        public DestroyTargetGoalSystemConfiguration Generate(int difficulty)
        {
            return new DestroyTargetGoalSystemConfiguration
            {
                delay = GetDelay(difficulty),
                frequency = GetFrequency(difficulty),
                targetShip = GetTargetShip(difficulty),
                targetsToDestroy = GetTargetsToDestroy(difficulty),
                enemyFaction = entityPrefabRepository.faction.enemy,
                reward = GetReward(difficulty),
                rewardChance = 20
            };
        }

        private float GetDelay(int difficulty)
        {
            float delay = 12.5f;

            // Above 9 the delay drops from 12.5 to 10; GetFrequency drops from 9 to 8 at the same
            // threshold.
            if (difficulty > 9)
            {
                delay = 10f;
            }

            return delay;
        }

        private float GetFrequency(int difficulty)
        {
            float frequency = 9f;

            if (difficulty > 9)
            {
                frequency = 8f;
            }

            return frequency;
        }

        private AiShipConfiguration<PassByRunAiConfiguration> GetTargetShip(int difficulty)
        {
            AiShipConfiguration<PassByRunAiConfiguration> shipConfiguration;

            // Both branches share GetLinearVelocity, so the advanced harvester also keeps speeding
            // up with each level past 9.
            if (difficulty > 9)
            {
                shipConfiguration = new AiShipConfiguration<PassByRunAiConfiguration>
                {
                    prefab = entityPrefabRepository.ship.pirate.industrial.advancedHarvester,
                    loadout = entityPrefabRepository.ship.pirate.industrial.advancedHarvester.loadout,
                    aiConfiguration = new PassByRunAiConfiguration
                    {
                        linearVelocity = GetLinearVelocity(difficulty)
                    }
                };
            }
            else
            {
                shipConfiguration = new AiShipConfiguration<PassByRunAiConfiguration>
                {
                    prefab = entityPrefabRepository.ship.pirate.industrial.harvester,
                    loadout = entityPrefabRepository.ship.pirate.industrial.harvester.loadout,
                    aiConfiguration = new PassByRunAiConfiguration
                    {
                        linearVelocity = GetLinearVelocity(difficulty)
                    }
                };
            }

            return shipConfiguration;
        }

        private int GetTargetsToDestroy(int difficulty)
        {
            // Difficulty 3 requires 4 targets; difficulty 0 still requires 1, and negative values
            // give 0 or less.
            return 1 + difficulty;
        }

        private LootDrop GetReward(int difficulty)
        {
            LootDrop lootDrop = null;

            // Bands: up to 4 small, 5 to 8 medium, 9 and above large. The large reward starts at
            // 9, one level before the ship switch above 9.
            if (difficulty <= 4)
            {
                lootDrop = entityPrefabRepository.lootDrop.smallMineral;
            }
            else if (difficulty > 4 && difficulty <= 8)
            {
                lootDrop = entityPrefabRepository.lootDrop.mediumMineral;
            }
            else
            {
                lootDrop = entityPrefabRepository.lootDrop.largeMineral;
            }

            return lootDrop;
        }

        private float GetLinearVelocity(int difficulty)
        {
            // Example: difficulty 5 gives 0.5 + 0.05 × 4 = 0.7; difficulty 0 drops below the base
            // to 0.45.
            return BASE_LINEAR_VELOCITY + (0.05f * (difficulty - 1));
        }
    }
}
