/*
 * Runs the tutorial: setting a configuration starts a per-frame loop that posts each configured
 * message once its showTime has passed and keeps arrow markers over tracked objects. Bus events
 * feed the markers: the first three asteroids since the configuration was set, every fighter and
 * every loot drop get one, and a unit's death or a drop's pickup removes it. Each marker is an
 * ArrowMarker under the scene's canvas, linked through an ArrowIndicatorComponent added to the
 * target and kept in a shared set the loop walks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PeldaNor
{
    public class TutorialGoal : AbstractSystem<TutorialGoalSystemConfiguration>
    {
        /// <summary>
        /// Asteroid markers stop after this many asteroid spawns; fighters have no cap.
        /// </summary>
        private const int ASTEROIDS_TO_SHOW_MARKER = 3;

        private HashSet<ArrowIndicatorComponent> arrowIndicatorComponents;
        private List<TutorialGoalSystemConfiguration.TutorialMessage> messagesLeft;

        private Camera mainCamera;
        private Canvas canvas;
        /// <summary>
        /// Set when a search found no canvas, so FindCanvas never searches again; the camera is
        /// only fetched during a search.
        /// </summary>
        private bool noCanvas = false;

        /// <summary>
        /// Counted in OnUnitSpawned and reset to zero at each loop start.
        /// </summary>
        private int asteroidsSpawned;
        private Coroutine updateTutorialCoroutine;

        protected override void Initialize()
        {
            // Events can arrive before any configuration; AddArrowMarker then returns early
            // because only the loop finds the canvas.
            SystemEventBus.UnitSpawnedEvent.Subscribe(OnUnitSpawned);
            SystemEventBus.LootDroppedEvent.Subscribe(OnLootDropped);
            SystemEventBus.LootDropPickedUpEvent.Subscribe(OnLootDropPickedUp);
        }

        private void OnDestroy()
        {
            SystemEventBus.UnitSpawnedEvent.Unsubscribe(OnUnitSpawned);
            SystemEventBus.LootDroppedEvent.Unsubscribe(OnLootDropped);
            SystemEventBus.LootDropPickedUpEvent.Unsubscribe(OnLootDropPickedUp);
        }

        protected override void OnConfigurationSet()
        {
            if (updateTutorialCoroutine != null)
            {
                StopCoroutine(updateTutorialCoroutine);
            }
            // Setting a new configuration stops the running loop and starts a fresh one, which
            // rebuilds the message queue and resets the asteroid count; markers already shown stay
            // tracked.
            updateTutorialCoroutine = StartCoroutine(UpdateTutorial());
        }

        private IEnumerator UpdateTutorial()
        {
            // Created on the first run only.
            arrowIndicatorComponents = arrowIndicatorComponents ?? new HashSet<ArrowIndicatorComponent>();
            // A copy, so removals leave Configuration.messages intact; each restart queues every
            // configured message again.
            messagesLeft = new List<TutorialGoalSystemConfiguration.TutorialMessage>(Configuration.messages);

            FindCanvas();
            asteroidsSpawned = 0;

            while (true)
            {
                UpdateMessages();
                UpdateIndicators();

                yield return null;
            }
        }

        private void UpdateMessages()
        {
            List<TutorialGoalSystemConfiguration.TutorialMessage> toRemove = new List<TutorialGoalSystemConfiguration.TutorialMessage>();
            foreach (TutorialGoalSystemConfiguration.TutorialMessage tutorialMessage in messagesLeft)
            {
                // Several messages can be due in one frame, e.g. showTime 0 and 2 are both posted
                // when TimePassed() returns 3.
                if (tutorialMessage.showTime <= TimePassed())
                {
                    toRemove.Add(tutorialMessage);

                    // The notification always goes to the first player component.
                    SystemEventBus.PlayerNotificationEvent.Invoke(new PlayerNotificationEventData()
                    {
                        playerComponent = GameHelper.PlayerComponents[0],
                        message = tutorialMessage.message,
                        duration = tutorialMessage.duration,
                        screenPosition = tutorialMessage.position,
                        notificationType = tutorialMessage.notificationType
                    });
                }
            }
            // Removal happens in a second pass because changing a list during its foreach throws.
            foreach (TutorialGoalSystemConfiguration.TutorialMessage tutorialMessage in toRemove)
            {
                messagesLeft.Remove(tutorialMessage);
            }
        }

        private void UpdateIndicators()
        {
            foreach (ArrowIndicatorComponent arrowIndicatorComponent in arrowIndicatorComponents)
            {
                // A marker is shown and moved to its target's screen position while the target is
                // on screen, and hidden otherwise; entries whose marker is null or destroyed are
                // skipped.
                if (arrowIndicatorComponent.instancedArrowMarker != null && UiLogic.IsOnScreen(mainCamera, arrowIndicatorComponent.gameObject))
                {
                    if (!arrowIndicatorComponent.instancedArrowMarker.gameObject.activeSelf)
                    {
                        arrowIndicatorComponent.instancedArrowMarker.gameObject.SetActive(true);
                    }
                    arrowIndicatorComponent.instancedArrowMarker.transform.position = UiLogic.GetScreenPosition(mainCamera, arrowIndicatorComponent.gameObject, 0);
                }
                else if (arrowIndicatorComponent.instancedArrowMarker != null && arrowIndicatorComponent.instancedArrowMarker.gameObject.activeSelf)
                {
                    arrowIndicatorComponent.instancedArrowMarker.gameObject.SetActive(false);
                }
            }
        }

        private void FindCanvas()
        {
            // Searches at most until a canvas is found or known absent; a destroyed canvas
            // compares equal to null and triggers a new search.
            if (canvas == null && !noCanvas)
            {
                canvas = FindObjectOfType<Canvas>();
                mainCamera = Camera.main;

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
            // The marker is parented to the canvas found by FindCanvas; in a scene without one no
            // marker is made.
            if (canvas == null)
            {
                return;
            }

            // A target with a Lifespan passes its value to a Lifespan on the marker.
            Lifespan lifespan = gameObject.GetComponent<Lifespan>();

            ArrowMarker arrowMarker = Instantiate(Configuration.arrowMarker, canvas.transform, false);
            arrowMarker.Show(message);

            if (lifespan != null)
            {
                arrowMarker.gameObject.AddComponent<Lifespan>().lifespan = lifespan.lifespan;
            }

            // Visibility is set now instead of waiting for the loop's next frame.
            if (UiLogic.IsOnScreen(mainCamera, gameObject))
            {
                arrowMarker.transform.position = UiLogic.GetScreenPosition(mainCamera, gameObject, 0);
                arrowMarker.gameObject.SetActive(true);
            }
            else
            {
                arrowMarker.gameObject.SetActive(false);
            }

            // The target holds the link, and RemoveArrowMarker finds it with GetComponent.
            ArrowIndicatorComponent arrowIndicatorComponent = gameObject.AddComponent<ArrowIndicatorComponent>();
            arrowIndicatorComponent.instancedArrowMarker = arrowMarker;
            arrowIndicatorComponents.Add(arrowIndicatorComponent);
        }

        private void RemoveArrowMarker(GameObject gameObject)
        {
            ArrowIndicatorComponent arrowIndicator = gameObject.GetComponent<ArrowIndicatorComponent>();
            // The marker object is destroyed and the reference cleared; the indicator stays on the
            // target but leaves the set the loop walks.
            if (arrowIndicator != null && arrowIndicator.instancedArrowMarker != null)
            {
                Destroy(arrowIndicator.instancedArrowMarker.gameObject);
                arrowIndicator.instancedArrowMarker = null;
            }
            if (arrowIndicator != null)
            {
                arrowIndicatorComponents.Remove(arrowIndicator);
            }
        }

        private void OnUnitSpawned(UnitSpawnedEventData eventData)
        {
            UnitComponent unitComponent = eventData.spawnedUnit.GetComponent<UnitComponent>();

            // Units without a UnitComponent or a Health get no dead handler.
            Health health = unitComponent != null ? unitComponent.GetComponent<Health>() : null;
            if (health != null)
            {
                // Every unit with Health is hooked, marked or not; RemoveArrowMarker does nothing
                // for a unit without an indicator.
                health.OnDead += OnHealthDead;
            }

            // The fourth asteroid finds asteroidsSpawned at 3, fails the check and gets no marker;
            // the count rises even when no canvas exists.
            if (unitComponent != null && unitComponent.unitType == UnitComponent.UnitType.Asteroid && asteroidsSpawned < ASTEROIDS_TO_SHOW_MARKER)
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
            // Every loot drop gets a marker, with no cap.
            AddArrowMarker(eventData.lootDrop.gameObject, Configuration.pickUpLootMessage);
        }

        private void OnHealthDead(HealthDeadEvent eventData)
        {
            // Death of any hooked unit clears its marker.
            RemoveArrowMarker(eventData.Source.gameObject);
        }

        private void OnLootDropPickedUp(LootDropPickedUpEventData eventData)
        {
            // Picking up a drop clears the marker on its reward component's object.
            RemoveArrowMarker(eventData.rewardComponent.gameObject);
        }
    }
}
