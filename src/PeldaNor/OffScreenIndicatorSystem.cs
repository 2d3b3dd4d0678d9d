/*
 * Keeps a UI marker on the canvas for each tracked target that is outside the camera view, placing
 * it with UiLogic and turning it toward the target as seen from the first registered player. When
 * a target registers, the system either spawns a marker for it or removes its indicator component
 * at once. Each update then moves and rotates the markers of targets still off screen, and
 * destroys the marker and component of any target that has come into view. FindCanvas caches the
 * canvas and main camera, and both registration and update call it before using them. Player
 * components are collected only so that there is a player to measure the angle from.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PeldaNor
{
    public class OffScreenIndicatorSystem : System<OffScreenIndicatorSystemConfiguration>
    {
        public OffScreenIndicatorSystem(OffScreenIndicatorSystemConfiguration configuration) : base(configuration)
        {
        }

        /// <summary>
        /// Targets that currently own a marker; an entry is added only after
        /// InstantiateTargetMarker has set instancedTargetMarker.
        /// </summary>
        private readonly HashSet<OffScreenIndicatorComponent> offScreenIndicatorComponents = new HashSet<OffScreenIndicatorComponent>();
        /// <summary>
        /// Only the first entry is used, as the origin for marker angles; the count also decides
        /// whether markers are created and updated at all.
        /// </summary>
        private readonly List<PlayerComponent> playerComponents = new List<PlayerComponent>();
        private Camera camera = null;
        private Canvas canvas = null;
        private bool noCanvas = false; // This is to mimic singleton behavior that is used to wait for a canvas.

        public override void OnComponentRegistered(SystemComponent component)
        {
            if (typeof(OffScreenIndicatorComponent).IsInstanceOfType(component))
            {
                OffScreenIndicatorComponent offScreenIndicatorComponent = (OffScreenIndicatorComponent)component;
                // Must run before the canvas check below; on the first registration it is what
                // fills canvas and camera.
                FindCanvas();

                // A target that is already visible, or that registers before any player exists or
                // in a scene without a canvas, gets no marker. Its component is removed instead of
                // being tracked.
                if (canvas == null || UiLogic.IsOnScreen(camera, offScreenIndicatorComponent.gameObject) || playerComponents.Count == 0)
                {
                    GameObject.Destroy(offScreenIndicatorComponent); // Undo AddComponent
                }
                else
                {
                    // The marker is created and positioned before the target joins the set, so it
                    // appears in place without waiting for the next update; its angle is first set
                    // by Update.
                    InstantiateTargetMarker(offScreenIndicatorComponent);
                    UpdateTargetIconPosition(offScreenIndicatorComponent);

                    offScreenIndicatorComponents.Add(offScreenIndicatorComponent);
                }
            }
            else if (typeof(PlayerComponent).IsInstanceOfType(component))
            {
                // A player registering later does not restore markers for targets that were
                // already removed at registration because no player existed.
                playerComponents.Add((PlayerComponent)component);
            }
        }

        public override void OnComponentUnregistered(SystemComponent component)
        {
            if (typeof(OffScreenIndicatorComponent).IsInstanceOfType(component))
            {
                OffScreenIndicatorComponent offScreenIndicatorComponent = (OffScreenIndicatorComponent)component;

                // The marker reference is null for a target that never got one, so it is checked
                // before destroying.
                if (offScreenIndicatorComponent.instancedTargetMarker != null)
                {
                    GameObject.Destroy(offScreenIndicatorComponent.instancedTargetMarker.gameObject);
                }

                // Removing a target that was never tracked leaves the set unchanged.
                offScreenIndicatorComponents.Remove((OffScreenIndicatorComponent)component);
            }
            else if (typeof(PlayerComponent).IsInstanceOfType(component))
            {
                playerComponents.Remove((PlayerComponent)component);
            }
        }

        public override void Update()
        {
            // The canvas and camera are looked up lazily on the first update or registration. Once
            // a lookup finds no canvas, it is never retried.
            FindCanvas();

            foreach (OffScreenIndicatorComponent offScreenIndicatorComponent in offScreenIndicatorComponents)
            {
                // Once a target is in view it loses its marker for good; leaving view again
                // creates no new marker unless an indicator component is registered for it again.
                if (UiLogic.IsOnScreen(camera, offScreenIndicatorComponent.gameObject))
                {
                    // Visible on screen, thus do not need the icons.
                    GameObject.Destroy(offScreenIndicatorComponent.instancedTargetMarker.gameObject);
                    GameObject.Destroy(offScreenIndicatorComponent);
                }
                else
                {
                    // With no player, markers keep their last position and rotation, because the
                    // angle needs playerComponents[0].
                    if (playerComponents.Count > 0)
                    {
                        UpdateTargetIconPosition(offScreenIndicatorComponent);
                        UpdateTargetIconAngle(offScreenIndicatorComponent);
                    }
                }
            }
        }

        private void FindCanvas()
        {
            if (canvas == null && !noCanvas)
            {
                // Camera.main is cached together with the canvas, so once a canvas is found the
                // camera is not looked up again.
                canvas = GameObject.FindObjectOfType<Canvas>();
                camera = Camera.main;
                noCanvas = (canvas == null);
            }
        }

        private void InstantiateTargetMarker(OffScreenIndicatorComponent offScreenIndicatorComponent)
        {
            // Parented to the canvas with worldPositionStays false, so the prefab keeps its local
            // layout under the canvas.
            offScreenIndicatorComponent.instancedTargetMarker = GameObject.Instantiate(Configuration.targetMarker, canvas.transform, false);
        }

        private void UpdateTargetIconPosition(OffScreenIndicatorComponent offScreenIndicatorComponent)
        {
            // Each target's own edgeMargin is passed, so the inset can differ per target.
            offScreenIndicatorComponent.instancedTargetMarker.position = UiLogic.GetScreenPosition(camera, offScreenIndicatorComponent.gameObject, offScreenIndicatorComponent.edgeMargin);
        }

        private void UpdateTargetIconAngle(OffScreenIndicatorComponent offScreenIndicatorComponent)
        {
            // The yaw from the first player to the target is subtracted from 360 to get the Z
            // rotation in degrees; a yaw of 90 turns the marker to 270.
            offScreenIndicatorComponent.instancedTargetMarker.transform.rotation = Quaternion.Euler(0, 0, 360 - GameUtils.YawToTarget(playerComponents[0].transform.position, offScreenIndicatorComponent.transform.position));
        }
    }
}
