/*
 * Turns the player's left clicks or taps into ship actions and shakes the camera when the ship is
 * hurt. A click that is not over the UI is raycast against the Clickable layer. Hitting the
 * player's own ship triggers spawn weapons, hitting a reward raises a pickup event, and hitting
 * anything else fires ranged weapons and turns the turrets toward the hit point. When the first
 * turret finishes rotating on target, that turret's ranged weapons are triggered. Health
 * subscriptions are made in Initialize, the turret subscription in the first Update, and both are
 * removed in OnDestroy.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace PeldaNor
{
    /// <summary>
    /// Handle ship user controlled actions
    /// </summary>
    [DisallowMultipleComponent]
    [RequireComponent(typeof(Ship))]
    [RequireComponent(typeof(PlayerComponent))]
    public class PlayerController : AbstractComponent
    {
        [Header("PlayerController")]
        public float raycastDistance = 500f;

        private const string LAYER_CLICKABLE = "Clickable";
        /// <summary>
        /// Restricts the click raycast to colliders on the Clickable layer.
        /// </summary>
        private int clickableLayerMask;

        private Ship playerShip;
        private TurretRotation playerTurretRotation;
        private PlayerComponent playerComponent;
        private Health playerShipHealth;
        private GamePlayCamera gamePlayCamera;
        /// <summary>
        /// The new modifier hides the inherited camera member; this field holds the camera used for
        /// click rays.
        /// </summary>
        private new Camera camera;

        /// <summary>
        /// Makes the turret hook run once, on the first frame. That frame requires the ship to have
        /// at least one turret with a TurretRotation.
        /// </summary>
        private bool firstUpdate = true;

        #region Unity event and init methods

        protected override void Initialize()
        {
            clickableLayerMask = LayerMask.GetMask(LAYER_CLICKABLE);

            playerShip = GetComponent<Ship>();
            playerComponent = GetComponent<PlayerComponent>();
            playerShipHealth = playerShip.GetComponent<Health>();

            playerShipHealth.OnDamaged += OnHealthDamaged;
            playerShipHealth.OnDead += OnHealthDead;
            gamePlayCamera = FindObjectOfType<GamePlayCamera>();
            // Falls back to the main camera when no GamePlayCamera exists in the scene.
            camera = gamePlayCamera != null ? gamePlayCamera.Camera : Camera.main;
        }

        private void OnDestroy()
        {
            // The null checks cover objects that were destroyed or hooks that never ran. For
            // example, playerTurretRotation stays null if Update never ran.
            if (playerShipHealth != null)
            {
                playerShipHealth.OnDamaged -= OnHealthDamaged;
                playerShipHealth.OnDead -= OnHealthDead;
            }

            if (playerTurretRotation != null)
            {
                playerTurretRotation.OnFinished -= OnTurretRotationFinished;
            }
        }

        #endregion

        #region Unity loop update call

        private void Update()
        {
            if (firstUpdate)
            {
                // Only the first turret is subscribed, so finish events from other turrets are not
                // handled here.
                playerTurretRotation = playerShip.turrets[0].GetComponent<TurretRotation>();
                playerTurretRotation.OnFinished += OnTurretRotationFinished;
                firstUpdate = false;
            }

            if (Input.GetMouseButtonDown(0) && !IsPointerOverUi())
            {
                // A miss is logged as an error rather than ignored, so clicks on empty space show
                // up in the console.
                if (Physics.Raycast(camera.ScreenPointToRay(Input.mousePosition), out RaycastHit hit, raycastDistance, clickableLayerMask))
                {
                    ClickableSync clickable = hit.collider.GetComponent<ClickableSync>();
                    if (clickable != null)
                    {
                        // ClickableSync resolves the hit collider to the clickable's owning
                        // object, which is then compared with this ship.
                        ClickableComponent clickedComponent = clickable.GetClickableComponent();
                        GameObject clickedObject = clickedComponent.gameObject;
                        if (clickedObject == gameObject)
                        {
                            // Ship trigger spawn
                            WeaponLogic.TriggerSpawnWeapons(SystemEventBus, playerShip, playerShip.transform.position);
                        }
                        else
                        {
                            RewardComponent reward = clickedObject.GetComponent<RewardComponent>();
                            if (reward != null)
                            {
                                SystemEventBus.LootDropPickUpTriggeredEvent.Invoke(new LootDropPickUpTriggeredEventData
                                {
                                    rewardComponent = reward,
                                    looter = playerComponent
                                });
                            }
                            else
                            {
                                // Ship trigger ranged
                                WeaponLogic.TriggerRangedWeapons(SystemEventBus, playerShip);
                                // The turret rotation started here ends in
                                // OnTurretRotationFinished, which fires the rotated turret once it
                                // reaches its target angle.
                                WeaponLogic.TriggerTurretsRotation(playerShip, hit.point);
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

        private bool IsPointerOverUi()
        {
            bool pointerOverUI = false;
            if (EventSystem.current != null && EventSystem.current.isActiveAndEnabled)
            {
                // With touches present, the first finger's id is checked; otherwise the mouse
                // pointer is checked.
                if (Input.touches.Length != 0)
                {
                    pointerOverUI = EventSystem.current.IsPointerOverGameObject(Input.touches[0].fingerId);
                }
                else
                {
                    pointerOverUI = EventSystem.current.IsPointerOverGameObject();
                }
            }
            return pointerOverUI;
        }

        #endregion

        #region Event subscription

        private void OnTurretRotationFinished(TurretRotationFinishedEvent eventData)
        {
            Turret triggeredTurret = WeaponLogic.GetShipTurret(playerShip, eventData.Source);
            // Fires only when the source belongs to this ship and the rotation actually reached
            // its target angle.
            if (triggeredTurret != null && eventData.TargetAngleReached)
            {
                WeaponLogic.TriggerRangedWeapons(SystemEventBus, triggeredTurret);
            }
        }

        private void OnHealthDamaged(HealthDamagedEvent eventData)
        {
            if (gamePlayCamera != null)
            {
                // The shake scales linearly with damage. For example, 130 damage gives a strength
                // of 2.
                gamePlayCamera.Shake(eventData.Damage / 65f);
            }
        }

        private void OnHealthDead(HealthDeadEvent eventData)
        {
            if (gamePlayCamera != null)
            {
                // Death uses a fixed, stronger shake than most hits.
                gamePlayCamera.Shake(2.5f);
            }
        }

        #endregion
    }
}
