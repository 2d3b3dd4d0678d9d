/*
 * Overrides the active combat game mode's configuration from values set on this component in the
 * Inspector. Awake sets the music mute state, then Start, if a world exists, writes the spawn
 * timing and enemy prefabs into the configuration and passes it to two helpers. Each helper acts
 * only when the configuration is of its own goal subtype. Start also changes the ambient sky
 * colour and removes the scene's Environment object.
 */
using UnityEngine;

namespace PeldaNor
{
    public class CombatGameModeOverride : MonoBehaviour
    {
        /// <summary>
        /// Defaults for the nested goal settings, so an entry left untouched in the Inspector
        /// writes 99999 into delay, frequency and targetsToDestroy.
        /// </summary>
        private const float A_LOT_OF_TIME = 99999;
        private const int A_LOT_TARGETS = 99999;

        [Header("Configuration")]
        [SerializeField]
        private bool muteMusic = true;

        [Header("Enemy Spawn")]
        [SerializeField]
        private float enemySpawnDelay;
        [SerializeField]
        private float enemySpawnFrequency = 2f;
        [SerializeField]
        private Ship fighterEnemy;
        [SerializeField]
        private Ship capitalShipEnemy;

        [Space(5f)]
        [SerializeField]
        private DestroyTarget destroyTarget;
        [Space(5f)]
        [SerializeField]
        private FightBoss fightBoss;

        private void Awake()
        {
            // Runs in Awake, so the mute state is applied before any Start method in the scene
            // runs.
            GameInstance.Instance().SetMusicMuted(muteMusic);
        }

        private void Start()
        {
            // Without a world there is no game mode to configure, so nothing is overridden and the
            // environment stays in place.
            if (Context.World != null)
            {
                var combatGameModeConfiguration = Context.World.GetGameMode().Configuration as CombatGameModeConfiguration;

                // One delay and one frequency are shared by fighter and capital spawns; for
                // example, frequency 2 is written to both.
                combatGameModeConfiguration.FighterEnemySpawn.delay = enemySpawnDelay;
                combatGameModeConfiguration.FighterEnemySpawn.frequency = enemySpawnFrequency;
                // A prefab is replaced only when one is assigned, so an empty slot keeps the
                // mode's own mediumShip prefab.
                if (this.fighterEnemy != null)
                {
                    combatGameModeConfiguration.FighterEnemySpawn.mediumShip.prefab = fighterEnemy;
                }

                combatGameModeConfiguration.CapitalEnemySpawn.delay = enemySpawnDelay;
                combatGameModeConfiguration.CapitalEnemySpawn.frequency = enemySpawnFrequency;
                if (capitalShipEnemy != null)
                {
                    combatGameModeConfiguration.CapitalEnemySpawn.mediumShip.prefab = capitalShipEnemy;
                }

                // Both helpers get the same object; at most one of them changes anything when the
                // two goal types are separate subclasses.
                this.OverrideDestroyTarget(combatGameModeConfiguration);
                this.OverrideFightBoss(combatGameModeConfiguration);

                RenderSettings.ambientSkyColor = new Color(0.312f,0.327f,0.359f);
                Destroy(GameObject.Find("Environment"));
            }
        }

        private void OverrideDestroyTarget(CombatGameModeConfiguration configuration)
        {
            // The cast yields null for other modes, which makes this method do nothing for them.
            var destroyTargetGameModeConfiguration = configuration as DestroyTargetGameModeConfiguration;
            if (destroyTargetGameModeConfiguration != null)
            {
                destroyTargetGameModeConfiguration.DestroyTargetGoal.delay = this.destroyTarget.delay;
                destroyTargetGameModeConfiguration.DestroyTargetGoal.frequency = this.destroyTarget.frequency;
                destroyTargetGameModeConfiguration.DestroyTargetGoal.targetsToDestroy = this.destroyTarget.targetsToDestroy;

                if (this.destroyTarget.targetShip != null)
                {
                    destroyTargetGameModeConfiguration.DestroyTargetGoal.targetShip.prefab = this.destroyTarget.targetShip;
                }
            }
        }

        private void OverrideFightBoss(CombatGameModeConfiguration configuration)
        {
            // Same pattern as OverrideDestroyTarget; the boss goal has no target count, only
            // timing and the boss prefab.
            var fightBossGameModeConfiguration = configuration as FightBossGameModeConfiguration;
            if (fightBossGameModeConfiguration != null)
            {
                fightBossGameModeConfiguration.FightBossGoal.delay = this.fightBoss.delay;
                fightBossGameModeConfiguration.FightBossGoal.frequency = this.fightBoss.frequency;

                if (this.fightBoss.bossShip != null)
                {
                    fightBossGameModeConfiguration.FightBossGoal.targetShip.prefab = this.fightBoss.bossShip;
                }
            }
        }

        /// <summary>
        /// Serializable so Unity shows and stores these grouped goal values in the Inspector.
        /// </summary>
        [System.Serializable]
        public class DestroyTarget
        {
            public Ship targetShip;
            public float delay = A_LOT_OF_TIME;
            public float frequency = A_LOT_OF_TIME;
            public int targetsToDestroy = A_LOT_TARGETS;
        }

        [System.Serializable]
        public class FightBoss
        {
            public Ship bossShip;
            public float delay = A_LOT_OF_TIME;
            public float frequency = A_LOT_OF_TIME;
        }
    }
}
