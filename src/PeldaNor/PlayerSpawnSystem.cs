/*
 * Spawns the player's ship once, at the first registered spawn area, using the configured ship
 * prefab, loadout and faction. It tags the ship as the player and announces the spawn. It also
 * watches death events and raises a player-dead event whenever the object that died carries a
 * player component. The playerSpawned flag makes spawning happen only once while the system lives,
 * so losing the player causes no respawn here.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PeldaNor
{
    public class PlayerSpawnSystemConfiguration : ISystemConfiguration
    {
        public Ship playerShip = null;
        public ShipLoadout playerShipLoadout = null;
        public Faction playerFaction = null;
    }

    public class PlayerSpawnSystem : System<PlayerSpawnSystemConfiguration>
    {
        public PlayerSpawnSystem(PlayerSpawnSystemConfiguration configuration) : base(configuration)
        {
        }

        /// <summary>
        /// Every spawned player gets this same id.
        /// </summary>
        private static readonly int PLAYER_ID = 1;

        private readonly List<PlayerSpawnAreaComponent> playerSpawnAreaComponents = new List<PlayerSpawnAreaComponent>();
        private bool playerSpawned = false;

        protected override void OnSystemRegistered()
        {
            SystemEventBus.HealthDeadEvent.Subscribe(OnHealthDead);
        }

        public override void OnSystemUnRegistered()
        {
            SystemEventBus.HealthDeadEvent.Unsubscribe(OnHealthDead);
        }

        public override void OnComponentRegistered(SystemComponent component)
        {
            AddComponent<PlayerSpawnAreaComponent>(component, playerSpawnAreaComponents);
        }

        public override void OnComponentUnregistered(SystemComponent component)
        {
            RemoveComponent<PlayerSpawnAreaComponent>(component, playerSpawnAreaComponents);
        }

        public override void Update()
        {
            // Spawning waits for the first update in which a spawn area is registered; spawn areas
            // that register after that are never used.
            if (playerSpawnAreaComponents.Count > 0 && !playerSpawned)
            {
                SpawnPlayer();
                playerSpawned = true;
            }
        }

        private void SpawnPlayer()
        {
            if (playerSpawnAreaComponents.Count > 0)
            {
                Ship ship = GameObject.Instantiate(Configuration.playerShip, playerSpawnAreaComponents[0].transform.position, playerSpawnAreaComponents[0].transform.rotation);
                // Loadout, faction and player component are all set before UnitLogic.Initialize
                // runs, so they are in place when it does.
                ship.loadout = Configuration.playerShipLoadout;
                ship.gameObject.AddComponent<FactionComponent>().faction = Configuration.playerFaction;
                PlayerComponent playerComponent = ship.gameObject.AddComponent<PlayerComponent>();
                playerComponent.id = PLAYER_ID;

                UnitLogic.Initialize(ship);

                SystemEventBus.PlayerSpawnedEvent.Invoke(new PlayerSpawnedEventData
                {
                    playerComponent = playerComponent
                });
            }
        }

        private void OnHealthDead(HealthDeadEventData eventData)
        {
            // Any dead object with a player component counts, not only the ship spawned here.
            PlayerComponent playerComponent = eventData.healthComponent.GetComponent<PlayerComponent>();

            if (playerComponent != null)
            {
                SystemEventBus.PlayerDeadEvent.Invoke(new PlayerDeadEventData
                {
                    playerComponent = playerComponent
                });
            }
        }
    }
}
