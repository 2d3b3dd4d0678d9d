/*
 * Holds the game's events as readonly fields, one SystemEvent per payload type, and defines the
 * payload sent when a turret finishes rotating. Systems subscribe when registered and unsubscribe
 * when unregistered, as JumpDriveSystem does with JumpDriveTriggeredEvent, and raise events by
 * invoking them with a fresh payload object. Many features use a chain of events, such as
 * triggered, then activated, then fired, so a listener can react at each stage.
 */
using UnityEngine;

namespace PeldaNor {
    /// <summary>
    /// One shared instance of each gameplay event; systems subscribe and invoke through these
    /// fields, so renaming one touches every subscriber.
    /// </summary>
    public class SystemEventBus {
        /// <summary>
        /// Every field is readonly, so the SystemEvent object itself can never be swapped out, and
        /// handlers subscribed to it stay attached until they unsubscribe.
        /// </summary>
        public readonly SystemEvent<CollisionEventData> CollisionEvent = new SystemEvent<CollisionEventData>();
        public readonly SystemEvent<LifespanStartedEventData> LifespanStartedEvent = new SystemEvent<LifespanStartedEventData>();
        public readonly SystemEvent<LifespanExpiredEventData> LifespanExpiredEvent = new SystemEvent<LifespanExpiredEventData>();
        public readonly SystemEvent<ReverseScalingWithLifespanEventData> ReverseScalingWithLifespanEvent = new SystemEvent<ReverseScalingWithLifespanEventData>();
        /// <summary>
        /// The rotation pair splits a request from its outcome; the outcome carries
        /// TurretRotationFinishedEventData, defined below.
        /// </summary>
        public readonly SystemEvent<TurretRotationTriggeredEventData> TurretRotationTriggeredEvent = new SystemEvent<TurretRotationTriggeredEventData>();
        public readonly SystemEvent<TurretRotationFinishedEventData> TurretRotationFinishedEvent = new SystemEvent<TurretRotationFinishedEventData>();
        /// <summary>
        /// Ranged and skill weapons each have four stages: triggered, activated, fired and failed.
        /// </summary>
        public readonly SystemEvent<RangedWeaponTriggeredEventData> RangedWeaponTriggeredEvent = new SystemEvent<RangedWeaponTriggeredEventData>();
        public readonly SystemEvent<RangedWeaponActivatedEventData> RangedWeaponActivatedEvent = new SystemEvent<RangedWeaponActivatedEventData>();
        public readonly SystemEvent<RangedWeaponFiredEventData> RangedWeaponFiredEvent = new SystemEvent<RangedWeaponFiredEventData>();
        public readonly SystemEvent<RangedWeaponFailedEventData> RangedWeaponFailedEvent = new SystemEvent<RangedWeaponFailedEventData>();
        public readonly SystemEvent<SkillWeaponTriggeredEventData> SkillWeaponTriggeredEvent = new SystemEvent<SkillWeaponTriggeredEventData>();
        public readonly SystemEvent<SkillWeaponActivatedEventData> SkillWeaponActivatedEvent = new SystemEvent<SkillWeaponActivatedEventData>();
        public readonly SystemEvent<SkillWeaponFiredEventData> SkillWeaponFiredEvent = new SystemEvent<SkillWeaponFiredEventData>();
        public readonly SystemEvent<SkillWeaponFailedEventData> SkillWeaponFailedEvent = new SystemEvent<SkillWeaponFailedEventData>();
        /// <summary>
        /// Spawn weapons have no activated event, unlike ranged and skill weapons, so listeners go
        /// straight from triggered to fired or failed.
        /// </summary>
        public readonly SystemEvent<SpawnWeaponTriggeredEventData> SpawnWeaponTriggeredEvent = new SystemEvent<SpawnWeaponTriggeredEventData>();
        public readonly SystemEvent<SpawnWeaponFiredEventData> SpawnWeaponFiredEvent = new SystemEvent<SpawnWeaponFiredEventData>();
        public readonly SystemEvent<SpawnWeaponFailedEventData> SpawnWeaponFailedEvent = new SystemEvent<SpawnWeaponFailedEventData>();
        /// <summary>
        /// JumpDriveSystem subscribes to Triggered and ignores it when the payload has no jump
        /// drive or the drive is already active, so no further jump drive events follow in those
        /// cases.
        /// </summary>
        public readonly SystemEvent<JumpDriveTriggeredEventData> JumpDriveTriggeredEvent = new SystemEvent<JumpDriveTriggeredEventData>();
        /// <summary>
        /// JumpDriveSystem invokes this right after it removes the drive's spawned barrier, makes
        /// the ship invulnerable, gives it a limited lifespan and records its activation time.
        /// </summary>
        public readonly SystemEvent<JumpDriveActivatedEventData> JumpDriveActivatedEvent = new SystemEvent<JumpDriveActivatedEventData>();
        /// <summary>
        /// Invoked from JumpDriveSystem.Update once lastActivationTime plus activationDuration is
        /// at or before the current normalized time, after the z velocity has been set to 25; for
        /// example, a drive activated at 10.0 with a duration of 1.5 fires on the first update at
        /// or after 11.5.
        /// </summary>
        public readonly SystemEvent<JumpDriveFiredEventData> JumpDriveFiredEvent = new SystemEvent<JumpDriveFiredEventData>();
        public readonly SystemEvent<UnitSpawnedEventData> UnitSpawnedEvent = new SystemEvent<UnitSpawnedEventData>();
        public readonly SystemEvent<HealthRepairedEventData> HealthRepairedEvent = new SystemEvent<HealthRepairedEventData>();
        public readonly SystemEvent<HealthDamagedEventData> HealthDamagedEvent = new SystemEvent<HealthDamagedEventData>();
        public readonly SystemEvent<HealthDeadEventData> HealthDeadEvent = new SystemEvent<HealthDeadEventData>();
        public readonly SystemEvent<SelfDestroyedOnDamageEventData> SelfDestroyedOnDamageEvent = new SystemEvent<SelfDestroyedOnDamageEventData>();
        public readonly SystemEvent<EnergyUsedEventData> EnergyUsedEvent = new SystemEvent<EnergyUsedEventData>();
        public readonly SystemEvent<EnergyRechargedEventData> EnergyRechargedEvent = new SystemEvent<EnergyRechargedEventData>();
        public readonly SystemEvent<ConsumableUsedEventData> ConsumableUsedEvent = new SystemEvent<ConsumableUsedEventData>();
        public readonly SystemEvent<ConsumableRechargedEventData> ConsumableRechargedEvent = new SystemEvent<ConsumableRechargedEventData>();
        public readonly SystemEvent<LootDroppedEventData> LootDroppedEvent = new SystemEvent<LootDroppedEventData>();
        public readonly SystemEvent<LootDropPickUpTriggeredEventData> LootDropPickUpTriggeredEvent = new SystemEvent<LootDropPickUpTriggeredEventData>();
        public readonly SystemEvent<LootDropPickedUpEventData> LootDropPickedUpEvent = new SystemEvent<LootDropPickedUpEventData>();
        /// <summary>
        /// The field name says Skill while the payload type says Effect; both refer to the same
        /// event.
        /// </summary>
        public readonly SystemEvent<UnitEffectAppliedEventData> UnitSkillAppliedEvent = new SystemEvent<UnitEffectAppliedEventData>();
        /// <summary>
        /// Here the field names say Effect while the payload types say Skill, the reverse of
        /// UnitSkillAppliedEvent above; code that searches by name must match each form.
        /// </summary>
        public readonly SystemEvent<OverTimeUnitSkillStartedEventData> OverTimeUnitEffectStartedEvent = new SystemEvent<OverTimeUnitSkillStartedEventData>();
        public readonly SystemEvent<OverTimeUnitSkillExpiredEventData> OverTimeUnitEffectExpiredEvent = new SystemEvent<OverTimeUnitSkillExpiredEventData>();
        public readonly SystemEvent<PlayerScoreAwardedEventData> PlayerScoreAwardedEvent = new SystemEvent<PlayerScoreAwardedEventData>();
        public readonly SystemEvent<GoalLeaderboardUpdatedEventData> GoalLeaderboardUpdatedEvent = new SystemEvent<GoalLeaderboardUpdatedEventData>();
        public readonly SystemEvent<GoalTimePassedEventData> GoalTimePassedEvent = new SystemEvent<GoalTimePassedEventData>();
        public readonly SystemEvent<GoalTargetDestroyedEventData> GoalTargetDestroyedEvent = new SystemEvent<GoalTargetDestroyedEventData>();
        public readonly SystemEvent<GoalResourceGatheredEventData> GoalResourceGatheredEvent = new SystemEvent<GoalResourceGatheredEventData>();
        public readonly SystemEvent<GoalTargetHealthUpdatedEventData> GoalTargetHealthUpdatedEvent = new SystemEvent<GoalTargetHealthUpdatedEventData>();
        /// <summary>
        /// JumpDriveSystem adds an InvulnerabilityComponent to an activating ship, so that ship can
        /// be the subject of this event while it waits to fire.
        /// </summary>
        public readonly SystemEvent<InvulnerableHitEventData> InvulnerableHitEvent = new SystemEvent<InvulnerableHitEventData>();
        public readonly SystemEvent<PlayerSpawnedEventData> PlayerSpawnedEvent = new SystemEvent<PlayerSpawnedEventData>();
        public readonly SystemEvent<PlayerDeadEventData> PlayerDeadEvent = new SystemEvent<PlayerDeadEventData>();
        public readonly SystemEvent<PlayerStatisticsUpdatedEventData> PlayerStatisticsUpdatedEvent = new SystemEvent<PlayerStatisticsUpdatedEventData>();
        public readonly SystemEvent<GoalAchievedEventData> GoalAchievedEvent = new SystemEvent<GoalAchievedEventData>();
        public readonly SystemEvent<PlayerNotificationEventData> PlayerNotificationEvent = new SystemEvent<PlayerNotificationEventData>();
    }

    /// <summary>
    /// Sent when a turret stops rotating; targetAngleReached tells whether it got to the requested
    /// angle.
    /// </summary>
    public class TurretRotationFinishedEventData {
        /// <summary>
        /// The turret whose rotation ended, letting listeners tell apart several turrets that
        /// rotate at once.
        /// </summary>
        public TurretComponent turretComponent;
        /// <summary>
        /// False means the rotation stopped before reaching the requested angle, so a listener that
        /// needs the exact angle should check this before acting.
        /// </summary>
        public bool targetAngleReached;
    }
}
