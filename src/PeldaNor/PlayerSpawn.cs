/*
 * Spawns the single player ship at a box collider's position and rotation with the configured
 * ship, loadout and faction. Initialize captures the area. Each OnConfigurationSet removes any
 * current ship from GameHelper's player list, destroys it, then spawns a fresh one with id 1 after
 * the next fixed update. Listeners learn of the new ship through PlayerSpawnedEvent.
 */
using UnityEngine;
using System.Collections; //needed for Coroutines

namespace PeldaNor
{
    public class PlayerSpawnConfiguration : SystemConfiguration
    {
        public Ship playerShip;
        public ShipLoadout playerShipLoadout;
        public Faction playerFaction;
    }

    [DisallowMultipleComponent]
    public class PlayerSpawn : AbstractSystem<PlayerSpawnConfiguration>
    {
        /// <summary>
        /// Every ship spawned by the coroutine gets this id.
        /// </summary>
        private const int PLAYER_ID = 1;

        public BoxCollider area;
        private SpawnArea spawnArea;
        private Ship playerShip;

        protected override void Initialize() {
            InitSpawnArea();
        }

        /// <summary>
        /// The ship is removed from the player list before it is destroyed, so goals reading
        /// PlayerComponents[0] do not pick up the old ship.
        /// </summary>
        protected override void OnConfigurationSet()
        {
            if (playerShip != null) {
                GameHelper.PlayerComponents.Remove(playerShip.GetComponent<PlayerComponent>());
                Destroy(playerShip.gameObject);
            }

            StartCoroutine(SpawnPlayerShipAtEndOfFrame());
        }

        /// <summary>
        /// Area must be assigned, since its bounds are read here.
        /// </summary>
        private void InitSpawnArea() {
            var bounds = area.bounds;
            spawnArea = new SpawnArea() {
                Center = bounds.center,
                Extents = bounds.extents,
                Collider = area
            };
        }

        private IEnumerator SpawnPlayerShipAtEndOfFrame()
        {
            //wait at the end of the current frame to ensure all objects are destroyed before we try to spawn the new ship
            yield return new WaitForFixedUpdate();
            // Stored so that the next configuration can remove and destroy this ship.
            playerShip = SpawnPlayerShip(PLAYER_ID);
        }

        /// <summary>
        /// Returns null and raises no event when there is no spawn area. The ship uses the collider
        /// transform's position and rotation, not the bounds center.
        /// </summary>
        public Ship SpawnPlayerShip(int id) {
            // Cleared first so that the null case returns null and not a previous ship.
            playerShip = null;

            if (spawnArea != null) {
                playerShip = Instantiate(Configuration.playerShip, spawnArea.Collider.transform.position, spawnArea.Collider.transform.rotation);
                playerShip.loadout = Configuration.playerShipLoadout;
                playerShip.gameObject.AddComponent<FactionComponent>().faction = Configuration.playerFaction;
                var playerComponent = playerShip.gameObject.AddComponent<PlayerComponent>();
                playerComponent.id = id;
                playerShip.gameObject.AddComponent<PlayerController>();

                UnitLogic.Initialize(playerShip);

                // Raised after UnitLogic.Initialize, so listeners such as GameHelper and the goals
                // receive a ready ship.
                SystemEventBus.PlayerSpawnedEvent.Invoke(new PlayerSpawnedEventData() { playerComponent = playerComponent });
            }

            return playerShip;
        }
    }
}
