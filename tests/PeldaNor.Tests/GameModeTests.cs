/*
 * Whole missions are run the way the combat scene runs them: StartGame sets up the host data, the
 * GameInstance services, a camera, a canvas and four spawn areas. StartMission then adds the
 * player and starts a fresh World with the mission's game mode. Tests subscribe to event-bus
 * events before starting the mission, so events raised at its start are counted. Kills are forced
 * with Shoot, which drops a shot that destroys whatever it overlaps, and Run moves the mission
 * forward between checks.
 */
using System.Collections.Generic;
using System.Linq;
using PeldaNor;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace PeldaNor.Tests
{
    /// <summary>
    /// Missions as the combat scene runs them: services from the GameInstance prefab, a mission from
    /// MissionGenerator, the player added as MissionLoader adds it, a World started with its mode.
    /// </summary>
    public class GameModeTests : GameTest
    {
        private const MissionLocation Location = MissionLocation.HopaGreen;

        public static TheoryData<string> Modes =>
            new TheoryData<string> { "Tutorial", "SurviveTime", "DestroyTarget", "GatherResource", "FightBoss", "Leaderboard" };

        [Theory]
        [MemberData(nameof(Modes))]
        public void EachMissionModeSpawnsAndRunsItsWorld(string mode)
        {
            StartGame();
            var generator = Context.MissionService.Generator();
            // The default branch covers "Leaderboard" and any other string.
            Mission mission = mode switch
            {
                "Tutorial" => generator.GenerateTutorialMission(Location),
                "SurviveTime" => generator.GenerateSurviveTimeMission(1, Location),
                "DestroyTarget" => generator.GenerateDestroyTargetMission(10, Location),
                "GatherResource" => generator.GenerateGatherResourceMission(5, Location),
                "FightBoss" => generator.GenerateFightBossMission(12, Location),
                _ => generator.GenerateLeaderboardMission(Location)
            };
            int players = 0, units = 0;
            Context.SystemEventBus.PlayerSpawnedEvent.Subscribe(e => players++);
            Context.SystemEventBus.UnitSpawnedEvent.Subscribe(e => units++);

            StartMission(mission);
            Run(60f);

            // Whatever the mode, a minute of play is expected to spawn the player exactly once and
            // at least one other unit.
            Assert.Equal(1, players);
            Assert.True(units > 0);
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void SurvivingTheMissionTimeAchievesTheGoalOnce()
        {
            StartGame();
            Mission mission = Context.MissionService.Generator().GenerateSurviveTimeMission(1, Location);
            int achieved = 0;
            Context.SystemEventBus.GoalAchievedEvent.Subscribe(e => achieved++);

            StartMission(mission);
            Run(29.5f);
            // Difficulty 1 survival lasts 30 s, so the goal is expected after 29.5 s and by 30.5
            // s.
            Assert.Equal(0, achieved);
            Run(1f);
            Assert.Equal(1, achieved);
            Run(10f);
            // Ten more seconds must not raise the goal again.
            Assert.Equal(1, achieved);
        }

        [Fact]
        public void DestroyedTargetsCountTowardTheDestroyTargetGoal()
        {
            StartGame();
            // Difficulty 1: two targets, the first after 12.5 s, then one every 9 s.
            Mission mission = Context.MissionService.Generator().GenerateDestroyTargetMission(1, Location);
            var counts = new List<int>();
            int achieved = 0;
            Context.SystemEventBus.GoalTargetDestroyedEvent.Subscribe(e => counts.Add(e.currentTargetsDestroyed));
            Context.SystemEventBus.GoalAchievedEvent.Subscribe(e => achieved++);

            StartMission(mission);
            Run(13f);
            var decoy = new GameObject("Decoy");
            decoy.transform.position = new Vector3(50, 0, 50);
            decoy.AddComponent<HealthComponent>().currentHealth = 10;
            // The decoy is an enemy-faction object with health but no goal component, so shooting
            // it destroys it without counting as a target.
            Collidable(decoy, Context.EntityPrefabRepository.faction.enemy);
            Shoot(decoy);
            Shoot(Object.FindObjectOfType<DestroyTargetGoalComponent>().gameObject);
            Run(0.5f);
            Assert.True(decoy == null);
            // The leading 0 is a count of none destroyed, raised before the first target falls;
            // the real target makes it 1, and the decoy adds nothing.
            Assert.Equal(new[] { 0, 1 }, counts);
            // One target of two is not enough for the goal.
            Assert.Equal(0, achieved);

            // Nine more seconds reaches the second target, due 9 s after the first.
            Run(9f);
            Shoot(Object.FindObjectOfType<DestroyTargetGoalComponent>().gameObject);
            Run(0.5f);
            Assert.Equal(new[] { 0, 1, 2 }, counts);
            Assert.Equal(1, achieved);
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void PickedUpResourcesOfDestroyedAsteroidsAchieveTheGatherResourceGoalAndTheShipJumps()
        {
            StartGame();
            // Difficulty 1: four resources, dropped by asteroids spawned after 5 s, at most one every 3.5 s.
            Mission mission = Context.MissionService.Generator().GenerateGatherResourceMission(1, Location);
            var counts = new List<int>();
            int achieved = 0, jumps = 0;
            Context.SystemEventBus.GoalResourceGatheredEvent.Subscribe(e => counts.Add(e.currentResourcesGathered));
            Context.SystemEventBus.GoalAchievedEvent.Subscribe(e => achieved++);
            Context.SystemEventBus.JumpDriveFiredEvent.Subscribe(e => jumps++);
            StartMission(mission);
            Run(1f);
            var player = Object.FindObjectOfType<PlayerComponent>();

            // Stops once five counts are seen (the leading 0 plus four resources) or after 120 s,
            // whichever comes first.
            for (float t = 0; t < 120 && counts.Count < 5; t += 0.5f)
            {
                Run(0.5f);
                foreach (var asteroid in Object.FindObjectsOfType<LootDropComponent>()
                             .Where(drop => drop.lootDrop == Context.EntityPrefabRepository.lootDrop.purpleResource))
                    Shoot(asteroid.gameObject);
                // One Step between the shots and the pickups gives the world a frame to destroy
                // the asteroids and drop their resources before they are looked for.
                Run(Step);
                foreach (var resource in Object.FindObjectsOfType<GatherResourceGoalComponent>())
                    Context.SystemEventBus.LootDropPickUpTriggeredEvent.Invoke(new LootDropPickUpTriggeredEventData
                        { rewardComponent = resource.GetComponent<RewardComponent>(), looter = player });
            }
            // The extra 1.5 s leaves time for the jump drive to fire after the goal and for the
            // player ship to be removed.
            Run(1.5f);

            Assert.Equal(new[] { 0, 1, 2, 3, 4 }, counts);
            Assert.Equal(1, achieved);
            Assert.Equal(1, jumps);
            Assert.True(player == null);
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void DestroyingTheBossAchievesTheFightBossGoal()
        {
            StartGame();
            // Difficulty 4, the first boss of the mission list: it comes once, after 25 s.
            Mission mission = Context.MissionService.Generator().GenerateFightBossMission(4, Location);
            var health = new List<int>();
            int achieved = 0;
            Context.SystemEventBus.GoalTargetHealthUpdatedEvent.Subscribe(e => health.Add(e.currentHealth));
            Context.SystemEventBus.GoalAchievedEvent.Subscribe(e => achieved++);
            StartMission(mission);

            // One second past the boss's 25 s arrival.
            Run(26f);
            var boss = Object.FindObjectOfType<DestroyTargetGoalComponent>();
            Assert.Equal(0, achieved);
            Shoot(boss.gameObject);
            Run(0.5f);

            Assert.True(boss == null);
            Assert.Equal(1, achieved);
            // The last health update reported for the goal target is expected to be at or below 0.
            Assert.True(health.Last() <= 0);
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void APlayerKilledBeforeTheSurvivalTimeLosesTheMissionWithARewardForTheTimeSurvived()
        {
            StartGame();
            Mission mission = Context.MissionService.Generator().GenerateSurviveTimeMission(1, Location);
            int achieved = 0, dead = 0;
            PlayerStatisticsUpdatedEventData statistics = null;
            Context.SystemEventBus.GoalAchievedEvent.Subscribe(e => achieved++);
            Context.SystemEventBus.PlayerDeadEvent.Subscribe(e => dead++);
            Context.SystemEventBus.PlayerStatisticsUpdatedEvent.Subscribe(e => statistics = e);
            StartMission(mission);

            Run(15f);
            // The shot is given the enemy faction, so it counts as an enemy hit on the player.
            Shoot(Object.FindObjectOfType<PlayerComponent>().gameObject, Context.EntityPrefabRepository.faction.enemy);
            Run(20f);

            Assert.Equal(1, dead);
            Assert.Equal(0, achieved);
            // The player was killed at about 15 s, so the recorded play time is expected within
            // half a second of it.
            Assert.InRange(statistics.timePlayed, 14.5f, 15.5f);
            // Half of the 30 seconds survived: half of the mission's credits, doubled by the daily booster.
            int credits = mission.GetReward().GetCredits();
            // Worked through: 15 of 30 s is 0.5 of the credits, times 2 for the booster, which
            // gives about the mission's full credits; the 5% band allows for the time played being
            // a little off 15 s.
            Assert.InRange(Context.PlayerService.CalculateFailedMissionReward(mission, statistics, null, null, null).GetCredits(), credits * 0.95, credits * 1.05);
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void SceneModePlaysItsMusicAndMovesItsObjects()
        {
            StartGame();
            var music = Resources.Load<AudioClip>("Music");
            var skycube = new GameObject("Skycube").AddComponent<MovementComponent>();
            skycube.angularVelocity = new Vector3(0, 10, 0);

            Context.World = new World(Context.SystemEventBus);
            Context.World.Start(SceneGameMode.Default(music));
            Run(1f);

            var source = GameInstance.Instance().GetMusicAudioSource();
            Assert.Same(music, source.clip);
            Assert.True(source.isPlaying);
            // An angular velocity of 10 degrees per second for 1 s should turn the skycube by
            // about 10 degrees, and more than 5 is required.
            Assert.True(skycube.transform.eulerAngles.y > 5f);
        }

        private static void StartGame()
        {
            // The host's prefab data: guns, turrets, hardpoints, asteroids, hull colliders, factions.
            Program.SetUp();
            Object.Instantiate(Resources.Load<GameInstance>("GameInstance"));
            // The combat scene's camera, HUD canvas and spawn areas, each area apart from the others.
            new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
            new GameObject("Canvas").AddComponent<Canvas>();
            SpawnArea<PlayerSpawnArea>(new Vector3(0, 0, -10));
            SpawnArea<AsteroidSpawnArea>(new Vector3(-20, 0, 0));
            SpawnArea<FighterEnemySpawnArea>(new Vector3(20, 0, 0));
            SpawnArea<CapitalEnemySpawnArea>(new Vector3(0, 0, 20));
        }

        private static void StartMission(Mission mission)
        {
            // The cast requires every mission passed in to have a combat game mode; any other mode
            // throws InvalidCastException.
            var configuration = (CombatGameModeConfiguration)mission.GetGameMode().Configuration;
            // The player is added before the World starts, so the mode begins with it in place.
            Context.MissionService.AddPlayer(Context.PlayerService.Session().GetPlayerProgression(), configuration);
            // Each mission gets a new World that replaces the one in Context.
            Context.World = new World(Context.SystemEventBus);
            Context.World.Start(mission.GetGameMode());
        }

        private static void SpawnArea<T>(Vector3 position) where T : Archetype
        {
            var area = new GameObject(typeof(T).Name);
            area.transform.position = position;
            // Each area gets a box collider, added before its archetype component.
            area.AddComponent<BoxCollider>();
            area.AddComponent<T>();
        }

        /// <summary>A shot that destroys what it hits, fired onto the target (by the player, or by the faction given).</summary>
        private static void Shoot(GameObject target, Faction shooter = null)
        {
            var shot = new GameObject("Shot");
            // Placed exactly on the target, so its collider overlaps the target's collider.
            shot.transform.position = target.transform.position;
            var damage = shot.AddComponent<DamageComponent>();
            damage.destroyOther = true;
            damage.destroySelf = true;
            // With no faction given, the shot is fired as the player's.
            Collidable(shot, shooter ?? Context.EntityPrefabRepository.faction.player);
        }

        private static void Collidable(GameObject unit, Faction faction)
        {
            unit.AddComponent<FactionComponent>().faction = faction;
            // A single box collider is added and listed as the unit's collision collider.
            unit.AddComponent<CollisionComponent>().collisionColliders = new Collider[] { unit.AddComponent<BoxCollider>() };
        }
    }
}
