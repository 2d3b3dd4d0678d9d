/*
 * A state machine drives the ship forward until the player is within distanceToAttack, then fires
 * all ranged weapons in cooldown-paced volleys. Once enough of this ship's shots have been counted
 * on the event bus, it turns by angleToRotate in a random direction and flies off. Ships whose
 * projectiles carry a RotateToComponent fire one shot per weapon and escape slightly slower;
 * others fire roundsToFire shots per weapon. With no player during the approach, the ship turns
 * away without attacking.
 */
using UnityEngine;

namespace PeldaNor
{
    // Full frontal attack

    public class AttackRunAiAgent : AiAgent
    {
        /// <summary>
        /// WaitingBetweenAttacks and Escaping have no Update case, so nothing is done per frame in
        /// them; Escaping is never left.
        /// </summary>
        private enum Action
        {
            MovingToTarget,
            AttackingTarget,
            WaitingBetweenAttacks,
            RotatingToEscape,
            Escaping
        }
        
        private readonly float distanceToAttack;
        private readonly float angleToRotate;
        private readonly int roundsToFire;
        private readonly float attackLinearVelocity;
        private readonly float escapeLinearVelocity;
        private readonly float angularVelocity;
        
        /// <summary>
        /// Set in Start when any weapon's projectile has a RotateToComponent.
        /// </summary>
        private bool hasMissiles;

        private Ship ship;
        
        private MovementComponent movementComponent;

        /// <summary>
        /// Shots to count through OnRangedWeaponFired before the escape turn begins.
        /// </summary>
        private int rangedWeaponsToFire;
        private float rangedWeaponCooldown;

        private Action currentAction;
        private int rangedWeaponsFired;
        /// <summary>
        /// Yaw at the start of the escape turn; the turn ends once the shortest difference from it
        /// reaches angleToRotate.
        /// </summary>
        private float rotationStartAngle;

        public AttackRunAiAgent(float distanceToAttack, float angleToRotate, int roundsToFire,
            float attackLinearVelocity, float escapeLinearVelocity, float angularVelocity)
        {
            this.distanceToAttack = distanceToAttack;
            this.angleToRotate = angleToRotate;
            this.roundsToFire = roundsToFire;
            this.attackLinearVelocity = attackLinearVelocity;
            this.escapeLinearVelocity = escapeLinearVelocity;
            this.angularVelocity = angularVelocity;
        }
        
        public override void Start()
        {
            ship = Context.aiComponent.GetComponent<Ship>();
            
            // The search stops at the first weapon with a RotateToComponent projectile.
            foreach (RangedWeapon rangedWeapon in ship.rangedWeapons)
            {
                if (rangedWeapon.rangedWeaponComponent.projectile.GetComponent<RotateToComponent>() != null)
                {
                    hasMissiles = true;
                    break;
                }
            }
                
            movementComponent = Context.aiComponent.GetComponent<MovementComponent>();
            // Example: 2 weapons with roundsToFire 3 gives 6 shots, or 2 with missiles.
            rangedWeaponsToFire = hasMissiles ? ship.rangedWeapons.Length : ship.rangedWeapons.Length * roundsToFire;
            // The first weapon's cooldown paces every volley, so the ship needs at least one
            // ranged weapon.
            rangedWeaponCooldown = ship.rangedWeapons[0].rangedWeaponComponent.cooldown;
            
            MoveToTarget();
        }

        public override void Update()
        {
            switch (currentAction)
            {
                case Action.MovingToTarget:
                {
                    // Without a player there is nothing to approach, so the ship goes straight to
                    // the escape turn.
                    if (Context.playerComponent != null)
                    {
                        CheckTargetDistance();
                    }
                    else
                    {
                        StartRotation();
                    }

                    break;
                }
                case Action.AttackingTarget:
                {
                    FireWeapons();
                    break;
                }
                case Action.RotatingToEscape:
                {
                    CheckRotationFinished();
                    break;
                }
            }
        }

        public override void Stop()
        {
            Context.systemEventBus.RangedWeaponFiredEvent.Unsubscribe(OnRangedWeaponFired);
        }
        
        private void MoveToTarget()
        {
            currentAction = Action.MovingToTarget;
            movementComponent = Context.aiComponent.GetComponent<MovementComponent>();
            movementComponent.linearVelocity.z = attackLinearVelocity;
        }

        private void CheckTargetDistance()
        {
            if (DistanceToPlayer() <= distanceToAttack)
            {
                StartAttack();
            }
        }

        private void StartAttack()
        {
            // The shot counter only listens while attacking; it is unsubscribed when the count is
            // reached or in Stop.
            Context.systemEventBus.RangedWeaponFiredEvent.Subscribe(OnRangedWeaponFired);
            currentAction = Action.AttackingTarget;
        }

        private void FireWeapons()
        {
            // All ranged weapons fire at the player's object, or with a null target if there is
            // none.
            WeaponLogic.TriggerRangedWeapons(Context.systemEventBus, ship,
                Context.playerComponent != null ? Context.playerComponent.gameObject : null);

            // Rechecked after the trigger: if the fired-event handler has already switched to
            // rotating, no wait is scheduled.
            if (currentAction == Action.AttackingTarget)
            {
                currentAction = Action.WaitingBetweenAttacks;
                // The extra 0.01 s makes sure the weapon cooldown has passed before the next
                // volley.
                WaitTime(rangedWeaponCooldown + 0.01f, WaitBetweenAttacksFinished);
            }
        }

        private void WaitBetweenAttacksFinished()
        {
            currentAction = Action.AttackingTarget;
        }
  
        private void StartRotation()
        {
            currentAction = Action.RotatingToEscape;
            rotationStartAngle = Context.aiComponent.transform.rotation.eulerAngles.y;
            
            // Even chance of turning left or right.
            movementComponent.angularVelocity.y = Random.value > 0.5f ?
                angularVelocity : -angularVelocity;
        }

        private void CheckRotationFinished()
        {
            // Example: start yaw 350, current 125: DeltaAngle gives 135 after wrapping, which
            // meets a 135 threshold.
            if (Mathf.Abs(Mathf.DeltaAngle(rotationStartAngle, Context.aiComponent.transform.rotation.eulerAngles.y)) >= angleToRotate)
            {
                currentAction = Action.Escaping;
                movementComponent.angularVelocity.y = 0;
                movementComponent.linearVelocity.z = hasMissiles ? 
                    escapeLinearVelocity * 0.9f :
                    escapeLinearVelocity; // Slow enemies with missiles down a bit when escaping, to allow missiles to not lose target sometimes
            }
        }

        private float DistanceToPlayer()
        {
            // Returns 0 with no player, which would count as in range; CheckTargetDistance is only
            // called when a player exists.
            float distance = 0;
            
            if (Context.playerComponent != null)
            {
                distance = Vector3.Distance(Context.aiComponent.transform.position,
                    Context.playerComponent.transform.position);
            }

            return distance;
        }

        private void OnRangedWeaponFired(RangedWeaponFiredEventData eventData)
        {
            // Shots from other ships on the shared bus are not counted.
            if (eventData.weaponComponent.owner == ship)
            {
                rangedWeaponsFired++;
                if (rangedWeaponsFired >= rangedWeaponsToFire)
                {
                    Context.systemEventBus.RangedWeaponFiredEvent.Unsubscribe(OnRangedWeaponFired);
                    StartRotation();
                }    
            }       
        }
    }
}
