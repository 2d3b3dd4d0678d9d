/*
 * Gives spawned units a score value by unit type and reports it to the responsible player when
 * they die. On a unit-spawned event it attaches a ScoreComponent filled from the configuration. On
 * a health-dead event it reads that component back and raises a player-score-awarded event. Both
 * handlers are subscribed only between system registration and unregistration.
 */
using System;
using UnityEngine;

namespace PeldaNor
{
    /// <summary>
    /// Serializable lets Unity serialize these public fields wherever the configuration is held as
    /// a field.
    /// </summary>
    [Serializable]
    public class ScoreSystemConfiguration : ISystemConfiguration
    {
        public int asteroidScore;
        public int fighterScore;
        public int corvetteScore;
        public int scorePerSecondSurvived;
    }
    public class ScoreSystem : System<ScoreSystemConfiguration>
    {
        public ScoreSystem(ScoreSystemConfiguration configuration) : base(configuration)
        {
        }

        protected override void OnSystemRegistered()
        {
            SystemEventBus.UnitSpawnedEvent.Subscribe(OnUnitSpawned);
            SystemEventBus.HealthDeadEvent.Subscribe(OnHealthDead);
        }

        public override void OnSystemUnRegistered()
        {
            SystemEventBus.UnitSpawnedEvent.Unsubscribe(OnUnitSpawned);
            SystemEventBus.HealthDeadEvent.Unsubscribe(OnHealthDead);
        }

        private void OnUnitSpawned(UnitSpawnedEventData eventData)
        {
            UnitComponent spawnedUnit = eventData.spawnedUnit.GetComponent<UnitComponent>();
            if (spawnedUnit != null)
            {
                // The score component is added to every unit that has a UnitComponent. A unit type
                // with no case below keeps whatever score the component starts with.
                ScoreComponent scoreComponent = eventData.spawnedUnit.AddComponent<ScoreComponent>();
                switch (spawnedUnit.unitType)
                {
                    case UnitComponent.UnitType.Asteroid:
                        scoreComponent.score = Configuration.asteroidScore;
                        break;
                    case UnitComponent.UnitType.Fighter:
                        scoreComponent.score = Configuration.fighterScore;
                        break;
                    case UnitComponent.UnitType.Corvette:
                        scoreComponent.score = Configuration.corvetteScore;
                        break;
                }
            }
        }

        private void OnHealthDead(HealthDeadEventData eventData)
        {
            ScoreComponent scoreComponent = eventData.healthComponent.GetComponent<ScoreComponent>();
            if (scoreComponent != null)
            {
                PlayerComponent playerComponent;
                // When the cause has an owner, the owner is credited. Otherwise the cause itself
                // is checked for a PlayerComponent.
                if (eventData.cause.owner != null)
                {
                    playerComponent = eventData.cause.owner.GetComponent<PlayerComponent>();
                }
                else
                {
                    playerComponent = eventData.cause.GetComponent<PlayerComponent>();
                }
                // Deaths with no player behind them award no score.
                if (playerComponent != null)
                {
                    SystemEventBus.PlayerScoreAwardedEvent.Invoke(new PlayerScoreAwardedEventData() { playerComponent = playerComponent, score = scoreComponent.score });
                }
            }
        }
    }
}
