/*
 * Builds the gather-resource goal configuration with a fixed delay of 5 and the purple resource
 * drop. Above difficulty 9 the wait time drops from 3.5 to 2.5 and the chance from 70 to 60.
 */
namespace PeldaNor
{
    public class GatherResourceConfigurationGenerator
    {
        private readonly EntityPrefabRepository entityPrefabRepository;

        public GatherResourceConfigurationGenerator(EntityPrefabRepository entityPrefabRepository)
        {
            this.entityPrefabRepository = entityPrefabRepository;
        }

        public GatherResourceGoalSystemConfiguration Generate(int difficulty)
        {
            return new GatherResourceGoalSystemConfiguration
            {
                delay = 5f,
                waitTime = GetWaitTime(difficulty),
                chance = GetChance(difficulty),
                resourcesToGather = GetResourcesToGather(difficulty),
                resourceLootDrop = entityPrefabRepository.lootDrop.purpleResource
            };
        }

        private float GetWaitTime(int difficulty)
        {
            float waitTime = 3.5f;

            if (difficulty > 9)
            {
                waitTime = 2.5f;
            }

            return waitTime;
        }

        private int GetChance(int difficulty)
        {
            int chance = 70;

            if (difficulty > 9)
            {
                chance = 60;
            }

            return chance;
        }

        private int GetResourcesToGather(int difficulty)
        {
            // Two resources plus two per level: difficulty 3 needs 8, difficulty 0 needs 2.
            return 2 + (2 * difficulty);
        }
    }
}
