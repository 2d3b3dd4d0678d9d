/*
 * Moves the ship forward at a constant speed. After timeToAttack seconds it re-aims the first
 * turret at the player each frame for attackDuration seconds, then stops aiming and keeps moving.
 * Each time the bus reports that turret finished rotating, a volley of the ship's ranged weapons
 * is scheduled 1.5 s later, and the burst limiter is asked to fire the turret's weapons. The
 * turret only fires while attacking and not waiting out its cooldown.
 */
using UnityEngine;

namespace PeldaNor
{
    // Slowly move forward and target player
    public class PassByDefenseAiAgent : AiAgent
    {
        /// <summary>
        /// Escaping and WaitingBetweenAttacks have no Update case; while waiting, the turret is not
        /// re-aimed.
        /// </summary>
        private enum Action
        {
            MovingToTarget,
            AttackingTarget,
            WaitingBetweenAttacks,
            Escaping
        }
        
        private readonly float linearVelocity;
        private readonly float timeToAttack;
        private readonly float attackDuration;
        
        private Ship ship;
        private TurretComponent turretComponent;
        
        private float rangedWeaponCooldown;

        private Action currentAction;

        /// <summary>
        /// Both phase deadlines count from this time. Example: start at 10 s, timeToAttack 6,
        /// attackDuration 5: aiming starts after 16 s and escape after 21 s.
        /// </summary>
        private float movementStartTime;
        
        private FireTimesBehavior fireTimesBehavior;

        public PassByDefenseAiAgent() : this(0.75f, 6, 5, 2, 0.5f)
        {
        }
        
        public PassByDefenseAiAgent(float linearVelocity, float timeToAttack, float attackDuration,
            int shotsPerBurst, float waitBetweenBursts)
        {
            this.linearVelocity = linearVelocity;
            this.timeToAttack = timeToAttack;
            this.attackDuration = attackDuration;

            fireTimesBehavior = new FireTimesBehavior(shotsPerBurst, waitBetweenBursts);
        }

        public override void Start()
        {
            Context.systemEventBus.TurretRotationFinishedEvent.Subscribe(OnTurretRotationFinished);
            
            ship = Context.aiComponent.GetComponent<Ship>();
            // Only the first turret is watched, and it needs at least one ranged weapon.
            turretComponent = ship.turrets[0].GetComponent<TurretComponent>();
            rangedWeaponCooldown = ship.turrets[0].rangedWeapons[0].rangedWeaponComponent.cooldown;
            
            fireTimesBehavior.Initialize(Context);
            
            MoveToTarget();
        }

        public override void Stop()
        {
            Context.systemEventBus.TurretRotationFinishedEvent.Unsubscribe(OnTurretRotationFinished);
        }

        public override void Update()
        {
            switch (currentAction)
            {
                case Action.MovingToTarget:
                {
                    if (Time.time > movementStartTime + timeToAttack)
                    {
                        RotateTurretToTarget();
                    }

                    break;
                }
                case Action.AttackingTarget:
                {
                    // Checked before re-aiming, so the escape deadline is honored even while
                    // turret fire keeps the state switching.
                    if (Time.time > movementStartTime + timeToAttack + attackDuration)
                    {
                        Escape();
                    }
                    else
                    {
                        RotateTurretToTarget();
                    }

                    break;
                }
            }
        }

        private void MoveToTarget()
        {
            currentAction = Action.MovingToTarget;
            Context.aiComponent.GetComponent<MovementComponent>().linearVelocity.z = linearVelocity;
            movementStartTime = Time.time;
        }
        
        private void RotateTurretToTarget()
        {
            // Enters attacking even without a player; the turret is then simply not rotated.
            currentAction = Action.AttackingTarget;
            
            if (Context.playerComponent != null)
            {
                WeaponLogic.TriggerTurretsRotation(Context.systemEventBus, ship, Context.playerComponent.transform.position);
            }
        }
        
        /// <summary>
        /// Returns to attacking so Update resumes aiming at the player's current position.
        /// </summary>
        private void WaitBetweenAttacksFinished()
        {
            currentAction = Action.AttackingTarget;
        }

        private void Escape()
        {
            currentAction = Action.Escaping;
            // With the handler removed, no further rotation events lead to firing.
            Context.systemEventBus.TurretRotationFinishedEvent.Unsubscribe(OnTurretRotationFinished);
        }
        
        private void FireRangedWeapons()
        {
            WeaponLogic.TriggerRangedWeapons(Context.systemEventBus, ship,
                Context.playerComponent != null ? Context.playerComponent.gameObject : null);
        }
        
        private void FireTurretRangedWeapons()
        {
            if (Context.playerComponent != null && currentAction == Action.AttackingTarget)
            {
                WeaponLogic.TriggerTurretRangedWeapons(Context.systemEventBus, ship, Context.playerComponent.gameObject);
                // Blocks further turret fire and re-aiming until the cooldown plus 0.01 s has
                // passed.
                currentAction = Action.WaitingBetweenAttacks;
                WaitTime(rangedWeaponCooldown + 0.01f, WaitBetweenAttacksFinished);
            }
        }

        private void OnTurretRotationFinished(TurretRotationFinishedEventData eventData)
        {
            if (eventData.turretComponent == turretComponent)
            {
                // This volley depends neither on the state nor on the burst count, only on the
                // rotation event.
                WaitTime(1.5f, FireRangedWeapons);
                fireTimesBehavior.Fire(FireTurretRangedWeapons);
            }
        }
    }
}
