/*
 * Holds shared scene services and the list of live players that the systems read, with
 * PlayerComponents[0] used as the player. Start must run before anything else: it creates the
 * list, finds the canvas and main camera, and subscribes to player spawn and death. A player
 * enters the list on spawn and leaves it on death or when its jump drive fires. Destroy
 * unsubscribes and clears the list.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PeldaNor
{
    public class GameHelper
    {
        private SystemEventBus SystemEventBus { get; set; }
        public SoundFxPlayer SoundFxPlayer { get; private set; }
        public MusicPlayer MusicPlayer { get; private set; }
        public Camera Camera { get; private set; }
        /// <summary>
        /// Kept in spawn order; the goals take index 0 as the player to jump.
        /// </summary>
        public List<PlayerComponent> PlayerComponents { get; private set; }
        /// <summary>
        /// Publicly settable and filled outside this class; FightBossGoal reads it.
        /// </summary>
        public List<SpawnArea> CapitalSpawnAreas { get; set; }
        public Canvas Canvas { get; private set; }

        /// <summary>
        /// Callers must pass a non-null bus, since it is subscribed to immediately.
        /// </summary>
        public void Start(SystemEventBus systemEventBus, SoundFxPlayer soundFxPlayer, MusicPlayer musicPlayer) {
            SystemEventBus = systemEventBus;
            SoundFxPlayer = soundFxPlayer;
            MusicPlayer = musicPlayer;
            PlayerComponents = new List<PlayerComponent>();
            // Takes the first Canvas found in the scene.
            Canvas = Object.FindObjectOfType<Canvas>();
            Camera = Camera.main;
            SystemEventBus.PlayerSpawnedEvent.Subscribe(OnPlayerSpawned);
            SystemEventBus.PlayerDeadEvent.Subscribe(OnPlayerDead);
        }

        public void Destroy() {
            SystemEventBus.PlayerSpawnedEvent.Unsubscribe(OnPlayerSpawned);
            SystemEventBus.PlayerDeadEvent.Unsubscribe(OnPlayerDead);
            SystemEventBus = null;
            PlayerComponents.Clear();
            // After Destroy the list is null, so no other member may be used until Start runs
            // again.
            PlayerComponents = null;
        }

        private void OnPlayerSpawned(PlayerSpawnedEventData eventData) {
            PlayerComponents.Add(eventData.playerComponent);
            // Hooking the jump drive lets a player that jumps away drop out of the list just as a
            // dead one does.
            eventData.playerComponent.GetComponent<JumpDrive>().OnFired += OnJumpDriveTriggered;
        }

        private void OnPlayerDead(PlayerDeadEventData eventData)
        {
            RemovePlayer(eventData.playerComponent);
        }

        private void OnJumpDriveTriggered(JumpDriveFiredEvent eventData) {
            var playerComponent = eventData.Source.GetComponent<PlayerComponent>();
            // A drive whose source has no PlayerComponent is ignored.
            if (playerComponent != null) {
                RemovePlayer(playerComponent);
            }
        }

        private void RemovePlayer(PlayerComponent playerComponent) {
            // The handler is unhooked before removal; List.Remove returns false quietly if the
            // player is already gone.
            playerComponent.GetComponent<JumpDrive>().OnFired -= OnJumpDriveTriggered;
            PlayerComponents.Remove(playerComponent);
        }
    }

}
