/*
 * Spawns waves of enemy ships in random spawn areas while at least one spawn area and one player
 * are registered. Spawning begins once normalized clock time passes `delay`, and each later wave
 * must wait until `frequency` has passed since the last spawn. Wave size grows with time, and each
 * ship is chosen between the medium and hard configurations. Every ship gets AI, lifespan, loot,
 * faction and off-screen indicator components, is initialized, and is announced on
 * UnitSpawnedEvent. The last area and last position used are kept so that consecutive spawns tend
 * to differ.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PeldaNor
{
	public class CapitalEnemySpawnSystemConfiguration : ISystemConfiguration
	{
		/// <summary>
		/// Compared with Clock.GetNormalizedTime; no wave spawns until that value exceeds this.
		/// </summary>
		public float delay;
		/// <summary>
		/// Minimum gap in normalized time between the previous spawn and the next wave.
		/// </summary>
		public float frequency;
		public AiShipConfiguration<PassByDefenseAiConfiguration> mediumShip;
		/// <summary>
		/// Optional; when null, every spawn uses mediumShip.
		/// </summary>
		public AiShipConfiguration<PassByDefenseAiConfiguration> hardShip;
		public LootDrop enemyShipLootDrop;
		public Faction enemyFaction;
	}

	public class CapitalEnemySpawnSystem : System<CapitalEnemySpawnSystemConfiguration>
	{
		/// <summary>
		/// Lifespan given to each spawned ship's LifespanComponent.
		/// </summary>
		private const float ENEMY_SHIP_LIFESPAN = 20.0f;

		private readonly List<CapitalEnemySpawnAreaComponent> spawnAreaComponents;
		private readonly List<PlayerComponent> playerComponents;
		private int enemiesSpawned;
		private float lastSpawnTime;
		private Vector3 lastSpawnPosition;
		/// <summary>
		/// Area picked last, which GetSpawnArea tries to avoid picking again.
		/// </summary>
		private CapitalEnemySpawnAreaComponent lastSpawnAreaComponent;

		public CapitalEnemySpawnSystem(CapitalEnemySpawnSystemConfiguration configuration) : base(configuration)
		{
			spawnAreaComponents = new List<CapitalEnemySpawnAreaComponent>();
			playerComponents = new List<PlayerComponent>();
			enemiesSpawned = 0;
			// float.MinValue plus any frequency is still below the clock, so the first wave is
			// held back only by `delay`.
			lastSpawnTime = float.MinValue;
			lastSpawnPosition = Vector3.zero;
			lastSpawnAreaComponent = null;
		}

		public override void OnComponentRegistered(SystemComponent component)
		{
			ProcessComponents(
				() => AddComponent(component, spawnAreaComponents),
				() => AddComponent(component, playerComponents)
				);
		}

		public override void OnComponentUnregistered(SystemComponent component)
		{
			ProcessComponents(
				() => RemoveComponent(component, spawnAreaComponents),
				() => RemoveComponent(component, playerComponents)
			);
		}

		public override void Update()
		{
			// Both time tests use >=, so spawning needs the clock to be strictly past `delay` and
			// strictly past lastSpawnTime + frequency.
			if (spawnAreaComponents.Count <= 0 ||
				playerComponents.Count <= 0 ||
				Configuration.delay >= Clock.GetNormalizedTime() ||
				lastSpawnTime + Configuration.frequency >= Clock.GetNormalizedTime()) {
				return;
			}

			// The whole wave spawns within one frame; each ship also moves lastSpawnTime forward.
			int enemiesToSpawn = GetEnemiesToSpawn();
			for (int i = 0; i < enemiesToSpawn; i++) {
				SpawnEnemy(GetSpawnArea());
			}
		}

		/// <summary>
		/// Makes up to 8 random draws to find an area different from the last one used. With a
		/// single area, all 8 draws return that same area and it is used anyway.
		/// </summary>
		private CapitalEnemySpawnAreaComponent GetSpawnArea()
		{
			const int LOOPS = 8;
			int currentLoops = 0;
			CapitalEnemySpawnAreaComponent spawnAreaComponent;
			do
			{
				// The int overload of Random.Range excludes its upper bound, so the index stays
				// within the list.
				spawnAreaComponent = spawnAreaComponents[Random.Range(0, spawnAreaComponents.Count)];
				currentLoops++;
			} while (currentLoops < LOOPS && lastSpawnAreaComponent == spawnAreaComponent);

			lastSpawnAreaComponent = spawnAreaComponent;
			return spawnAreaComponent;
		}

		private int GetEnemiesToSpawn()
		{
            // One ship per full 45 units of normalized time, with at least one. Example: time 100
            // gives floor(2.22) = 2 ships, and time 30 gives 0, raised to 1.
            return Mathf.RoundToInt(Mathf.Max(Mathf.Floor(Clock.GetNormalizedTime() / 45.0f), 1));
		}

		public AiShipConfiguration<PassByDefenseAiConfiguration> GetEnemyToSpawn(CapitalEnemySpawnAreaComponent spawnAreaComponent)
		{
			AiShipConfiguration<PassByDefenseAiConfiguration> aiShipToSpawn = null;
			// The hard ship is used only when it is configured, the clock is past 35 and a random
			// value exceeds 0.5; otherwise the medium ship is used.
			if (Configuration.hardShip != null && Clock.GetNormalizedTime() > 35.0f && Random.value > 0.5f)
			{
				aiShipToSpawn = Configuration.hardShip;
			}
			else
			{
				aiShipToSpawn = Configuration.mediumShip;
			}

			return aiShipToSpawn;
		}

		/// <summary>
		/// The starting position is chosen before the rotation, because the rotation is computed
		/// for that position. UnitLogic.Initialize runs after every component has been added.
		/// </summary>
		private void SpawnEnemy(CapitalEnemySpawnAreaComponent spawnAreaComponent)
		{
			Vector3 enemyStartingPosition = GetEnemyStartingPosition(spawnAreaComponent);
			AiShipConfiguration<PassByDefenseAiConfiguration> shipToSpawn = GetEnemyToSpawn(spawnAreaComponent);
			Ship enemy = Object.Instantiate(
				shipToSpawn.prefab,
				enemyStartingPosition,
				GetEnemyStartingRotation(spawnAreaComponent, enemyStartingPosition)
				);
			enemy.loadout = shipToSpawn.loadout;
			PassByDefenseAiComponent passByAiComponent = enemy.gameObject.AddComponent<PassByDefenseAiComponent>();
			passByAiComponent.aiConfiguration = shipToSpawn.aiConfiguration;
			enemy.gameObject.AddComponent<LifespanComponent>().lifespan = ENEMY_SHIP_LIFESPAN;
			enemy.gameObject.AddComponent<LootDropComponent>().lootDrop = Configuration.enemyShipLootDrop;
			enemy.gameObject.AddComponent<FactionComponent>().faction = Configuration.enemyFaction;
			enemy.gameObject.AddComponent<OffScreenIndicatorComponent>();
			UnitLogic.Initialize(enemy);

			enemiesSpawned++;
			lastSpawnTime = Clock.GetNormalizedTime();
			SystemEventBus.UnitSpawnedEvent.Invoke(new UnitSpawnedEventData()
			{
				archetype = shipToSpawn.prefab,
				spawnedUnit = enemy.gameObject
			});
		}

		/// <summary>
		/// Returns the first player's position flattened to the spawn area's height, or
		/// Vector3.zero when no player is registered.
		/// </summary>
		private Vector3 GetTargetPosition(CapitalEnemySpawnAreaComponent spawnAreaComponent)
		{
			Vector3 targetPosition = Vector3.zero;
			if (playerComponents.Count > 0)
			{
				targetPosition = playerComponents[0].transform.position;
				targetPosition.y = spawnAreaComponent.transform.position.y;
			}
			return targetPosition;
		}

		/// <summary>
		/// Picks a random point in the area's XZ rectangle, center ± extents, keeping the center's
		/// y. It retries while the point lies within 2.65 of the previous spawn. The fifth
		/// candidate breaks out before that test, so it is used even if it is close.
		/// </summary>
		private Vector3 GetEnemyStartingPosition(CapitalEnemySpawnAreaComponent spawnAreaComponent)
		{
			const float MIN_DISTANCE_BETWEEN_ENEMIES = 2.65f;
			const int LOOPS = 5;
			int currentLoops = 0;
			Vector3 extents = spawnAreaComponent.extents;
			Vector3 startingPosition;
			do
			{
				startingPosition = spawnAreaComponent.center + new Vector3(
					Random.Range(-extents.x, extents.x),
					0,
					Random.Range(-extents.z, extents.z)
					);

				currentLoops++;
				if (currentLoops >= LOOPS)
				{
					break;
				}
			} while (Mathf.Abs((lastSpawnPosition - startingPosition).magnitude) < MIN_DISTANCE_BETWEEN_ENEMIES);

			lastSpawnPosition = startingPosition;
			return startingPosition;
		}

		private Quaternion GetEnemyStartingRotation(CapitalEnemySpawnAreaComponent spawnAreaComponent, Vector3 startingPosition)
		{
			// Converts the target into the area's local space and faces the ship at world yaw 0 if
			// the target lies ahead (local z > 0), else at 180. Example: a local z of -3 gives
			// 180.
			float yRotation = spawnAreaComponent.transform.InverseTransformPoint(GetTargetPosition(spawnAreaComponent)).z > 0 ? 0 : 180;
			return Quaternion.Euler(0, yRotation, 0);
		}
	}
}
