/*
 * Runs the tutorial from a configured list of timed messages and from bus events. Each Update
 * first makes sure a canvas and camera have been looked up. Once a player is registered, Update
 * sends every message whose show time has passed to the first player and drops it. It then moves,
 * shows or hides the on-screen arrow marker of each tracked indicator. Markers are created under
 * the canvas for the first three asteroids spawned, for every fighter and for each loot drop. A
 * marker is destroyed when its target dies or its loot is picked up.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PeldaNor
{
    public class TutorialGoalSystem : System<TutorialGoalSystemConfiguration>
    {
        private readonly HashSet<ArrowIndicatorComponent> arrowIndicatorComponents;
        private readonly List<PlayerComponent> playerComponents;

        /// <summary>
        /// Copy of the configured messages; entries are removed once sent, so each message goes out
        /// once and Configuration.messages stays unchanged.
        /// </summary>
        private readonly List<TutorialGoalSystemConfiguration.TutorialMessage> messagesLeft;

        /// <summary>
        /// Cap on how many asteroids get a marker.
        /// </summary>
        private const int ASTEROIDS_TO_SHOW_MARKER = 3;

        private Camera camera;
        private Canvas canvas;
        /// <summary>
        /// Set when a search found no canvas; while it stays set, FindCanvas never searches again.
        /// </summary>
        private bool noCanvas;

        /// <summary>
        /// Counts asteroids that passed the marker check, including those for which no marker could
        /// be made because there was no canvas.
        /// </summary>
        private int asteroidsSpawned;

        public TutorialGoalSystem(TutorialGoalSystemConfiguration configuration)
            : base(configuration)
        {
            arrowIndicatorComponents = new HashSet<ArrowIndicatorComponent>();
            playerComponents = new List<PlayerComponent>();

            messagesLeft = new List<TutorialGoalSystemConfiguration.TutorialMessage>(Configuration.messages);

            asteroidsSpawned = 0;
        }

        protected override void OnSystemRegistered()
        {
            SystemEventBus.UnitSpawnedEvent.Subscribe(OnUnitSpawned);
            SystemEventBus.LootDroppedEvent.Subscribe(OnLootDropped);
            SystemEventBus.HealthDeadEvent.Subscribe(OnHealthDead);
            SystemEventBus.LootDropPickedUpEvent.Subscribe(OnLootDropPickedUp);
        }

        public override void OnSystemUnRegistered()
        {
            SystemEventBus.UnitSpawnedEvent.Unsubscribe(OnUnitSpawned);
            SystemEventBus.LootDroppedEvent.Unsubscribe(OnLootDropped);
            SystemEventBus.HealthDeadEvent.Unsubscribe(OnHealthDead);
            SystemEventBus.LootDropPickedUpEvent.Unsubscribe(OnLootDropPickedUp);
        }

        public override void OnComponentRegistered(SystemComponent component)
        {
            ProcessComponents(
                () => AddComponent(component, arrowIndicatorComponents),
                () => AddComponent(component, playerComponents));
        }

        public override void OnComponentUnregistered(SystemComponent component)
        {
            ProcessComponents(
                () => RemoveComponent(component, arrowIndicatorComponents),
                () => RemoveComponent(component, playerComponents));
        }

        public override void Update()
        {
            FindCanvas();

            // Messages are always addressed to playerComponents[0], so this check keeps that index
            // valid; until a player registers, due messages wait.
            if (playerComponents.Count > 0)
            {
                UpdateMessages();
                UpdateIndicators();
            }
        }

        private void UpdateMessages()
        {
            // Due messages are gathered separately because removing from messagesLeft inside its
            // own foreach would throw.
            var messagesToRemove = new List<TutorialGoalSystemConfiguration.TutorialMessage>();

            foreach (var item in messagesLeft)
            {
                // Several messages can fire in the same frame, e.g. showTime 5 and 6 both fire on
                // the first Update after a stall past 6.
                if (item.showTime <= Clock.GetNormalizedTime())
                {
                    messagesToRemove.Add(item);

                    SystemEventBus.PlayerNotificationEvent.Invoke(new PlayerNotificationEventData
                    {
                        playerComponent = playerComponents[0],
                        message = item.message,
                        duration = item.duration,
                        screenPosition = item.position,
                        notificationType = item.notificationType
                    });
                }
            }

            foreach (var item in messagesToRemove)
                messagesLeft.Remove(item);
        }

        private void UpdateIndicators()
        {
            foreach (var arrowIndicatorComponent in arrowIndicatorComponents)
            {
                // Markers set to null by RemoveArrowMarker fail both branches and are skipped; a
                // marker whose target leaves the screen is hidden, and it is shown again when the
                // target returns.
                if (arrowIndicatorComponent.instancedArrowMarker != null &&
                    UiLogic.IsOnScreen(camera, arrowIndicatorComponent.gameObject))
                {
                    if (!arrowIndicatorComponent.instancedArrowMarker.gameObject.activeSelf)
                        arrowIndicatorComponent.instancedArrowMarker.gameObject.SetActive(true);

                    arrowIndicatorComponent.instancedArrowMarker.transform.position =
                        UiLogic.GetScreenPosition(camera,
                            arrowIndicatorComponent.gameObject);
                }
                else if (arrowIndicatorComponent.instancedArrowMarker != null &&
                         arrowIndicatorComponent.instancedArrowMarker.gameObject.activeSelf)
                {
                    arrowIndicatorComponent.instancedArrowMarker.gameObject.SetActive(false);
                }
            }
        }

        private void FindCanvas()
        {
            // The camera is cached only alongside a canvas search, so Camera.main is read again
            // only when another search runs.
            if (canvas == null && !noCanvas)
            {
                canvas = Object.FindObjectOfType<Canvas>();
                camera = Camera.main;

                if (canvas == null)
                {
                    noCanvas = true;
                    return;
                }

                noCanvas = false;
            }
        }

        private void AddArrowMarker(GameObject gameObject, string message)
        {
            // A unit can come before the first Update's search; in a scene without a canvas no
            // marker is made.
            FindCanvas();
            if (canvas == null)
            {
                return;
            }

            // When the target has a LifespanComponent, the marker gets its own LifespanComponent
            // with the same lifespan.
            var lifespanComponent = gameObject.GetComponent<LifespanComponent>();

            var arrowMarkerInstance =
                Object.Instantiate(Configuration.arrowMarker, canvas.transform, false);

            arrowMarkerInstance.Show(message);

            if (lifespanComponent != null)
                arrowMarkerInstance.gameObject.AddComponent<LifespanComponent>()
                    .lifespan = lifespanComponent.lifespan;

            // An off-screen target gets a hidden marker; UpdateIndicators shows it once the target
            // comes into view.
            if (UiLogic.IsOnScreen(camera, gameObject))
            {
                arrowMarkerInstance.transform.position =
                    UiLogic.GetScreenPosition(camera, gameObject);

                arrowMarkerInstance.gameObject.SetActive(true);
            }
            else
            {
                arrowMarkerInstance.gameObject.SetActive(false);
            }

            // This link is what UpdateIndicators and RemoveArrowMarker read, though
            // UpdateIndicators sees it only after it comes through OnComponentRegistered.
            gameObject.AddComponent<ArrowIndicatorComponent>().instancedArrowMarker = arrowMarkerInstance;
        }

        private void RemoveArrowMarker(GameObject gameObject)
        {
            var arrowIndicatorComponent = gameObject.GetComponent<ArrowIndicatorComponent>();

            // Only the marker object is destroyed; the indicator stays with a null marker, so a
            // second call, or a call on an object that never had a marker, does nothing.
            if (arrowIndicatorComponent != null && arrowIndicatorComponent.instancedArrowMarker != null)
            {
                Object.Destroy(arrowIndicatorComponent.instancedArrowMarker.gameObject);
                arrowIndicatorComponent.instancedArrowMarker = null;
            }
        }

        private void OnUnitSpawned(UnitSpawnedEventData eventData)
        {
            var unitComponent = eventData.spawnedUnit.GetComponent<UnitComponent>();

            // Asteroid spawns one to three pass this check and the fourth onward are ignored;
            // fighters always pass; other unit types, or a spawn without a UnitComponent, get
            // nothing.
            if (unitComponent != null && unitComponent.unitType == UnitComponent.UnitType.Asteroid &&
                asteroidsSpawned < ASTEROIDS_TO_SHOW_MARKER)
            {
                AddArrowMarker(eventData.spawnedUnit, Configuration.destroyTargetMessage);

                asteroidsSpawned++;
            }
            else if (unitComponent != null && unitComponent.unitType == UnitComponent.UnitType.Fighter)
            {
                AddArrowMarker(eventData.spawnedUnit, Configuration.destroyTargetMessage);
            }
        }

        private void OnLootDropped(LootDroppedEventData eventData)
        {
            AddArrowMarker(eventData.lootDrop.gameObject, Configuration.pickUpLootMessage);
        }

        private void OnHealthDead(HealthDeadEventData eventData)
        {
            RemoveArrowMarker(eventData.healthComponent.gameObject);
        }

        private void OnLootDropPickedUp(LootDropPickedUpEventData eventData)
        {
            RemoveArrowMarker(eventData.rewardComponent.gameObject);
        }
    }
}
