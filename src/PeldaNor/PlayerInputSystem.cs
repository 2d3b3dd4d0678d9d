/*
 * Turns left mouse clicks into player actions. A click that is not over UI is raycast into the
 * scene against the Clickable layer, and the object hit decides the action. Clicking a player
 * object triggers spawned weapons on every player ship, and clicking a reward asks for it to be
 * picked up by the first player. Clicking anything else fires ranged weapons and turns turrets
 * toward the hit point. Player components and their ships are tracked as they register, and a
 * turret that reports it has reached its target angle fires if it belongs to the first player
 * ship.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

namespace PeldaNor
{
    public class PlayerInputSystem : SimpleSystem
    {
        public PlayerInputSystem()
        {
        }

        private static readonly float RAYCAST_DISTANCE = 500.0f;

        /// <summary>
        /// Resolved once at construction; the raycast never sees colliders outside this layer.
        /// </summary>
        private int clickableLayerMask = LayerMask.GetMask("Clickable");
        private List<PlayerComponent> playerComponents = new List<PlayerComponent>();
        /// <summary>
        /// A player object without a Ship still counts as a player but adds nothing here, and
        /// clicks are ignored while this list is empty.
        /// </summary>
        private List<Ship> playerShips = new List<Ship>();

        protected override void OnSystemRegistered()
        {
            SystemEventBus.TurretRotationFinishedEvent.Subscribe(OnTurretRotationFinished);
        }

        public override void OnSystemUnRegistered()
        {
            SystemEventBus.TurretRotationFinishedEvent.Unsubscribe(OnTurretRotationFinished);
        }

        public override void OnComponentRegistered(SystemComponent component)
        {
            if (typeof(PlayerComponent).IsInstanceOfType(component))
            {
                playerComponents.Add((PlayerComponent)component);
                // The ship is looked up on the same object when unregistering, so removal finds
                // the ship added here as long as it is still attached.
                Ship ship = component.GetComponent<Ship>();

                if (ship != null)
                {
                    playerShips.Add(ship);
                }
            }
        }

        public override void OnComponentUnregistered(SystemComponent component)
        {
            if (typeof(PlayerComponent).IsInstanceOfType(component))
            {
                playerComponents.Remove((PlayerComponent)component);
                Ship ship = component.GetComponent<Ship>();

                if (ship != null)
                {
                    playerShips.Remove(ship);
                }
            }
        }

        public override void Update()
        {
            bool playerHasShips = playerShips.Count > 0;

            // GetMouseButtonDown is true only on the frame the button is pressed, so holding it
            // acts once; the UI check stops clicks on overlay panels from reaching the scene.
            if (playerHasShips && Input.GetMouseButtonDown(0) && !IsPointerOverUi())
            {
                Camera camera = Camera.main;
                // Camera.main is read on each click rather than cached.
                Ray ray = camera.ScreenPointToRay(Input.mousePosition);

                if (Physics.Raycast(ray, out RaycastHit hit, RAYCAST_DISTANCE, clickableLayerMask))
                {
                    // The ClickableSync on the hit collider supplies the clickable component, and
                    // that component's object decides the action, which need not be the collider's
                    // own object.
                    ClickableSync clickableSync = hit.collider.GetComponent<ClickableSync>();

                    if (clickableSync != null)
                    {
                        GameObject gameObjectHit = clickableSync.GetClickableComponent().gameObject;

                        if (gameObjectHit.GetComponent<PlayerComponent>() != null)
                        {
                            // Spawned weapons
                            for (int i = 0; i < playerShips.Count; i++)
                            {
                                // Each ship spawns weapons at its own position, not at the click
                                // point.
                                WeaponLogic.TriggerSpawnWeapons(SystemEventBus, playerShips[i], playerShips[i].transform.position);
                            }
                        }
                        else
                        {
                            RewardComponent rewardComponent = gameObjectHit.GetComponent<RewardComponent>();

                            if (rewardComponent != null)
                            {
                                // The looter is always the first player component.
                                SystemEventBus.LootDropPickUpTriggeredEvent.Invoke(new LootDropPickUpTriggeredEventData
                                {
                                    rewardComponent = rewardComponent,
                                    looter = playerComponents[0]
                                });
                            }
                            else
                            {         
                                // Ranged weapons
                                for (int i = 0; i < playerShips.Count; i++)
                                {
                                    // Ranged weapons fire before the turrets start turning;
                                    // OnTurretRotationFinished can fire a turret again once it
                                    // reaches the angle.
                                    WeaponLogic.TriggerRangedWeapons(SystemEventBus, playerShips[i]);
                                    WeaponLogic.TriggerTurretsRotation(SystemEventBus, playerShips[i], hit.point);
                                }
                            }
                        }
                    }
                    else
                    {
                        Debug.LogError("Raycast hit a not ColliderComponent.");
                    }
                }
                else
                {
                    Debug.LogError("Raycast did not hit anything.");
                }
            }
        }

        /// <summary>
        /// Check if we are over a blocking GameObject
        /// Works with EventSystem only!
        /// </summary>
        private bool IsPointerOverUi()
        {
            bool returnValue = false;

            // Without an active EventSystem the pointer is treated as not over UI.
            if (EventSystem.current != null && EventSystem.current.isActiveAndEnabled)
            {
                // On touch input only the first touch is checked, by its finger id; otherwise the
                // mouse pointer is used.
                if (Input.touches.Length > 0) // Is a touch device
                {
                    returnValue = EventSystem.current.IsPointerOverGameObject(Input.touches[0].fingerId);
                }
                else
                {
                    returnValue = EventSystem.current.IsPointerOverGameObject();
                }
            }

            return returnValue;
        }

        private void OnTurretRotationFinished(TurretRotationFinishedEventData eventData)
        {
            if (eventData.targetAngleReached)
            {
                // Respond to any clicks based on if the targeting line is lined up with target plus eventual error margins.
                Turret turret = eventData.turretComponent.GetComponent<Turret>();

                // Only turrets on the first player ship respond; turrets on other ships that
                // finish rotating are ignored.
                if (
                    turret != null &&
                    playerShips.Count > 0 &&
                    playerShips[0].turrets.Contains(turret)
                    )
                {
                    WeaponLogic.TriggerRangedWeapons(SystemEventBus, turret);
                }
            }
        }
    }
}
