/*
 * Loops through three phases. The ship flies forward until it crosses z = 0 from whichever side it
 * started, stops, and aims its turrets at the player for attackDuration seconds. It then flies on
 * until it is farther from z = 0 than its start, is mirrored across x = 0 and turned 180 degrees,
 * and the loop restarts. Each turret fires when it finishes aiming during an attack and re-aims
 * after its cooldown, and the shield spawn weapon fires during approaches and departures when
 * useShield is set.
 */
using UnityEngine;

namespace PeldaNor
{
    // Run vertically, stop in the middle while turrets track,
    // then switch side and rotate 180 degrees. Can also use shield.
    public class SideAttackSwitchAiAgent : AiAgent
    {
        private enum Action
        {
            MovingToPosition,
            AttackingTarget,
            SwitchingSides
        }

        private readonly float linearSpeed;
        private readonly float attackDuration;
        private readonly bool useShield;
        
        private Ship ship;
        /// <summary>
        /// z at the start of each pass: its sign decides which crossing of z = 0 counts as reached,
        /// and its magnitude decides when the ship is outside.
        /// </summary>
        private float startingZ;
        private int currentSide;
        
        private Action currentAction;
        private float attackStartTime;

        public SideAttackSwitchAiAgent() : this (1.5f, 2, true)
        {
        }

        public SideAttackSwitchAiAgent(float linearSpeed, float attackDuration, bool useShield)
        {
            this.linearSpeed = linearSpeed;
            this.attackDuration = attackDuration;
            this.useShield = useShield;
        }

        public override void Start()
        {
            Context.systemEventBus.TurretRotationFinishedEvent.Subscribe(OnTurretRotationFinished);
            
            ship = Context.aiComponent.GetComponent<Ship>();
            startingZ = ship.transform.position.z;
            
            MoveToPosition();
        }

        public override void Stop()
        {
            Context.systemEventBus.TurretRotationFinishedEvent.Unsubscribe(OnTurretRotationFinished);
        }

        public override void Update()
        {
            switch (currentAction)
            {
                case Action.MovingToPosition:
                {
                    if (TargetPositionReached())
                    {
                        StartAttack();
                    }

                    break;
                }
                case Action.AttackingTarget:
                {
                    if (Time.time > attackStartTime + attackDuration)
                    {
                        MoveOutside();
                    }

                    break;
                }
                case Action.SwitchingSides:
                {
                    // Example: starting at z = 4, the ship crosses 0, attacks, and switches sides
                    // once z drops below -4.
                    if (Mathf.Abs(ship.transform.position.z) > Mathf.Abs(startingZ))
                    {
                        SwitchSide();
                    }

                    break;
                }
            }
        }

        private void StartAttack()
        {
            // Only forward speed is zeroed, so the ship holds still while the turrets track.
            Context.aiComponent.GetComponent<MovementComponent>().linearVelocity.z = 0;
            RotateTurretsToTarget();
            attackStartTime = Time.time;
        }
        
        private bool TargetPositionReached()
        {
            // A startingZ of exactly 0 takes the second branch and waits for z > 0.
            if (startingZ > 0)
            {
                return ship.transform.position.z < 0;
            }
            
            return ship.transform.position.z > 0;
        }

        private void MoveToPosition()
        {
            currentAction = Action.MovingToPosition;
            Context.aiComponent.GetComponent<MovementComponent>().linearVelocity.z = linearSpeed;
            // The shield fires 1.5 s into every approach, including each pass after a side switch.
            WaitTime(1.5f, FireSpawnWeapons);
        }

        private void RotateTurretsToTarget()
        {
            currentAction = Action.AttackingTarget;
            
            if (Context.playerComponent != null)
            {
                WeaponLogic.TriggerTurretsRotation(Context.systemEventBus, ship, Context.playerComponent.transform.position);
            }
        }

        private void MoveOutside()
        {
            // Both fire 0.5 s after departing. After 1 s the turrets aim at the ship's own x and y
            // with the starting z mirrored.
            WaitTime(0.5f, FireRangedWeapons);
            WaitTime(0.5f, FireSpawnWeapons);
            WaitTime(1, () =>
            {
                WeaponLogic.TriggerTurretsRotation(Context.systemEventBus, ship,
                    new Vector3(ship.transform.position.x, ship.transform.position.y, -startingZ));
            });
            
            // Leaving AttackingTarget stops the rotation events from firing turrets while the ship
            // departs.
            currentAction = Action.SwitchingSides;
            Context.aiComponent.GetComponent<MovementComponent>().linearVelocity.z = linearSpeed;
        }

        private void SwitchSide()
        {
            // Adding -2x mirrors the position: x = 3 becomes -3.
            ship.transform.position += new Vector3(-ship.transform.position.x * 2, 0, 0);
            ship.transform.Rotate(0, 180, 0);
            // The new start is the current z, just past the old start's magnitude, so the next
            // pass crosses z = 0 the other way.
            startingZ = ship.transform.position.z;
            
            MoveToPosition();
        }
        
        private void FireRangedWeapons()
        {
            WeaponLogic.TriggerRangedWeapons(Context.systemEventBus, ship,
                Context.playerComponent != null ? Context.playerComponent.gameObject : null);
        }
        
        private void FireTurretRangedWeapon(Turret turret)
        {
            // Rotation events outside the attack phase, such as the departure turn, fire nothing.
            if (Context.playerComponent != null && currentAction == Action.AttackingTarget)
            {
                WeaponLogic.TriggerRangedWeapons(Context.systemEventBus, turret, Context.playerComponent.gameObject);
                // After the cooldown plus 0.01 s, this turret is handed to
                // WaitBetweenAttacksFinished.
                WaitTime(turret.rangedWeapons[0].rangedWeaponComponent.cooldown + 0.01f,
                    WaitBetweenAttacksFinished, turret);
            }
        }

        private void FireSpawnWeapons()
        {
            if (useShield)
            {
                WeaponLogic.TriggerSpawnWeapons(Context.systemEventBus, ship, ship.transform.position);
            }
        }

        private void WaitBetweenAttacksFinished(Turret turret)
        {
            // Re-aiming raises a new rotation-finished event, so each turret fires in a loop for
            // as long as the attack lasts.
            if (Context.playerComponent != null)
            {
                WeaponLogic.TriggerTurretRotation(Context.systemEventBus, turret,
                    Context.playerComponent.transform.position);
            }
        }
        
        private void OnTurretRotationFinished(TurretRotationFinishedEventData eventData)
        {
            // Matches the event to one of this ship's turrets; events from other ships find no
            // match and are ignored.
            foreach (Turret turret in ship.turrets)
            {
                if (turret.turretComponent == eventData.turretComponent)
                {
                    FireTurretRangedWeapon(turret);
                    break;
                }
            }
        }
    }
}
