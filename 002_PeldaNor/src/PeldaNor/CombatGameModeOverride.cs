/*
 * Lets a scene overwrite parts of the current mission's combat configuration with Inspector
 * values, then hands the edited sub-configurations to the spawners and goal objects already in the
 * scene. Awake applies the music mute setting. Start reads the session's current mission once and
 * passes its configuration through four override steps in turn, then clears the environment. Each
 * step runs only when its block's active flag is set: the fighter and capital steps need a combat
 * configuration, and the target and boss steps need their matching configuration type. Assigning a
 * ship replaces the spawn or goal entry with a new AI ship configuration built from that ship and
 * its loadout.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace PeldaNor
{
    public class CombatGameModeOverride : MonoBehaviour
    {
        /// <summary>
        /// These are the initial values of the DestroyTarget and FightBoss blocks. If a block is
        /// switched on and these fields are left untouched, its goal gets 99999 for timing and
        /// target count.
        /// </summary>
        private const float A_LOT_OF_TIME = 99999f;
        private const int A_LOT_TARGETS = 99999;

        [Space(5f)]
        [SerializeField]
        private bool muteMusic = true;

        [Header("Configuration")]
        [SerializeField]
        private FighterSpawn fighterSpawn;

        [SerializeField]
        private CapitalSpawn capitalSpawn;

        [SerializeField]
        private DestroyTarget destroyTarget;

        [SerializeField]
        private FightBoss fightBoss;

        /// <summary>
        /// The mute setting is applied in Awake, ahead of the configuration overrides that Start
        /// performs.
        /// </summary>
        private void Awake()
        {
            GameInstance.Instance().SetMusicMuted(muteMusic);
        }

        private void Start()
        {
            // The as cast yields null when the current mission is not a combat configuration, and
            // the overrides then leave it alone.
            CombatGameModeConfiguration configuration = 
                Context.PlayerService.Session().GetCurrentMission().GetConfiguration() as CombatGameModeConfiguration;
            
            OverrideFighterSpawn(configuration);
            OverrideCapitalSpawn(configuration);
            OverrideDestroyTarget(configuration);
            OverrideFightBoss(configuration);

            RemoveEnvironment();
        }

        /// <summary>
        /// Copies delay and frequency into the fighter spawn settings and replaces the medium ship
        /// only when a ship is assigned. Example: an active block with delay 0, frequency 5 and no
        /// ship keeps the mission's medium ship but sets its timing to 0 and 5.
        /// </summary>
        private void OverrideFighterSpawn(CombatGameModeConfiguration configuration)
        {
            if (fighterSpawn.active && configuration != null)
            {
                configuration.FighterEnemySpawn.delay = fighterSpawn.delay;
                configuration.FighterEnemySpawn.frequency = fighterSpawn.frequency;
                if (fighterSpawn.ship != null)
                {
                    configuration.FighterEnemySpawn.mediumShip = new AiShipConfiguration<AttackRunAiConfiguration>
                    {
                        prefab = fighterSpawn.ship,
                        loadout = fighterSpawn.ship.loadout,
                        aiConfiguration = new AttackRunAiConfiguration()
                    };
                }

                // Hands the edited settings to the first FighterEnemySpawn in the scene. When none
                // exists, the edits stay on the mission configuration alone.
                FighterEnemySpawn spawn = FindObjectOfType<FighterEnemySpawn>();
                if (spawn != null)
                {
                    spawn.Configuration = configuration.FighterEnemySpawn;
                }
            }
        }

        /// <summary>
        /// Follows the fighter step's pattern for the capital spawn settings and the first
        /// CapitalEnemySpawn. A supplied ship gets a new PassByDefenseAiConfiguration.
        /// </summary>
        private void OverrideCapitalSpawn(CombatGameModeConfiguration configuration)
        {
            if (capitalSpawn.active && configuration != null)
            {
                configuration.CapitalEnemySpawn.delay = capitalSpawn.delay;
                configuration.CapitalEnemySpawn.frequency = capitalSpawn.frequency;
                if (capitalSpawn.ship != null)
                {
                    configuration.CapitalEnemySpawn.mediumShip = new AiShipConfiguration<PassByDefenseAiConfiguration>
                    {
                        prefab = capitalSpawn.ship,
                        loadout = capitalSpawn.ship.loadout,
                        aiConfiguration = new PassByDefenseAiConfiguration()
                    };
                }

                CapitalEnemySpawn spawn = FindObjectOfType<CapitalEnemySpawn>();
                if (spawn != null)
                {
                    spawn.Configuration = configuration.CapitalEnemySpawn;
                }
            }
        }

        private void OverrideDestroyTarget(CombatGameModeConfiguration configuration)
        {
            // The type pattern is false both for null and for other configuration types, so this
            // step needs no separate null check.
            if (configuration is DestroyTargetGameModeConfiguration destroyTargetGameMode)
            {
                if (destroyTarget.active)
                {
                    destroyTargetGameMode.DestroyTargetGoal.delay = destroyTarget.delay;
                    destroyTargetGameMode.DestroyTargetGoal.frequency = destroyTarget.frequency;
                    // Unlike the spawn steps, this step also overwrites the target count. With the
                    // block's initial values it becomes 99999.
                    destroyTargetGameMode.DestroyTargetGoal.targetsToDestroy = destroyTarget.targetsToDestroy;
                    if (destroyTarget.targetShip != null)
                    {
                        destroyTargetGameMode.DestroyTargetGoal.targetShip = new AiShipConfiguration<PassByRunAiConfiguration>
                        {
                            prefab = destroyTarget.targetShip,
                            loadout = destroyTarget.targetShip.loadout,
                            aiConfiguration = new PassByRunAiConfiguration()
                        };
                    }

                    DestroyTargetGoal goal = FindObjectOfType<DestroyTargetGoal>();
                    if (goal != null)
                    {
                        goal.Configuration = destroyTargetGameMode.DestroyTargetGoal;
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors the destroy-target step for FightBossGameModeConfiguration. Timing is copied, an
        /// assigned boss ship becomes the goal's target with a new SideAttackSwitchAiConfiguration,
        /// and the first FightBossGoal in the scene receives the result.
        /// </summary>
        private void OverrideFightBoss(CombatGameModeConfiguration configuration)
        {
            if (configuration is FightBossGameModeConfiguration fightBossGameMode)
            {
                if (fightBoss.active)
                {
                    fightBossGameMode.FightBossGoal.delay = fightBoss.delay;
                    fightBossGameMode.FightBossGoal.frequency = fightBoss.frequency;
                    if (fightBoss.bossShip != null)
                    {
                        fightBossGameMode.FightBossGoal.targetShip = new AiShipConfiguration<SideAttackSwitchAiConfiguration>
                        {
                            prefab = fightBoss.bossShip,
                            loadout = fightBoss.bossShip.loadout,
                            aiConfiguration = new SideAttackSwitchAiConfiguration()
                        };
                    }

                    FightBossGoal goal = FindObjectOfType<FightBossGoal>();
                    if (goal != null)
                    {
                        goal.Configuration = fightBossGameMode.FightBossGoal;
                    }
                }
            }
        }

        /// <summary>
        /// Sets a fixed ambient sky color, then calls ClearEnvironment on the first Environment
        /// found. The scene must contain one, because the lookup result is used without a check.
        /// </summary>
        private void RemoveEnvironment()
        {
            RenderSettings.ambientSkyColor = new Color(0.312f, 0.327f, 0.359f);
            FindObjectOfType<Environment>().ClearEnvironment();
        }

        /// <summary>
        /// Inspector block for the fighter override. Delay starts at 0 and frequency at 5, and the
        /// ship may stay empty to keep the configured medium ship.
        /// </summary>
        [Serializable]
        public class FighterSpawn
        {
            public bool active;

            public float delay;

            public float frequency = 5f;

            public Ship ship;
        }

        [Serializable]
        public class CapitalSpawn
        {
            public bool active;

            public float delay;

            public float frequency = 5f;

            public Ship ship;
        }

        /// <summary>
        /// Target override block. Its timing and count start at the large shared constants rather
        /// than at zero.
        /// </summary>
        [Serializable]
        public class DestroyTarget
        {
            public bool active;

            public float delay = A_LOT_OF_TIME;

            public float frequency = A_LOT_OF_TIME;

            public int targetsToDestroy = A_LOT_TARGETS;

            public Ship targetShip;
        }

        [Serializable]
        public class FightBoss
        {
            public bool active;

            public float delay = A_LOT_OF_TIME;

            public float frequency = A_LOT_OF_TIME;

            public Ship bossShip;
        }
    }
}
