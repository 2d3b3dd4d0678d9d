/*
 * Combat rules are checked one at a time: each test starts a World with just the systems it needs,
 * builds units by hand the way the spawn systems would, and then alternates Run calls with direct
 * triggers or button presses. Results are read back from components, from Unity's
 * destroyed-equals-null test and from event-bus events collected by subscriptions made before the
 * action. Prefab-based pieces (laser, repair skill, skill button) come from Resources and are
 * tuned through their components before a ship is fitted with them. Most tests finish by expecting
 * Engine.Exceptions to be empty, so a system that throws fails the test even when the asserted
 * state happens to look right.
 */
using System.Collections.Generic;
using PeldaNor;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace PeldaNor.Tests
{
    public class CombatTests : GameTest
    {
        /// <summary>
        /// Both test factions are shared by every test, and no layer number is shared between
        /// Player and Enemy.
        /// </summary>
        private static readonly Faction Player = new Faction { destructiblePhysicsLayer = 8, nonDestructiblePhysicsLayer = 9 };
        private static readonly Faction Enemy = new Faction { destructiblePhysicsLayer = 10, nonDestructiblePhysicsLayer = 11 };

        [Fact]
        public void CollisionDamageKillsAUnitAndDropsItsLoot()
        {
            StartWorld(new CollisionSystem(), new OnCollisionDamageSystem(), new OnDeadDropLootSystem());
            var asteroid = Unit<Asteroid>(new Vector3(0, 0, 5), Enemy);
            asteroid.GetComponent<HealthComponent>().currentHealth = 5;
            asteroid.gameObject.AddComponent<LootDropComponent>().lootDrop = Resources.Load<LootDrop>("LootDrop");
            // Half a unit from the asteroid, so the two default-sized box colliders overlap and
            // the collision is picked up on the first frames.
            var shot = Unit<Projectile>(new Vector3(0, 0, 5.5f), Player);
            // A damage of 10 against 5 health is enough to kill; destroySelf means the shot is
            // expected to vanish on the same hit.
            shot.damageComponent.damage = 10;
            shot.damageComponent.destroySelf = true;

            Run(0.2f);

            // Unity's overloaded == makes a destroyed component equal null, so this checks that
            // the object was destroyed, not that the reference was cleared.
            Assert.True(asteroid == null);
            Assert.True(shot == null);
            var loot = Object.FindObjectOfType<LootDrop>();
            Assert.NotNull(loot);
            // The loot is expected at the asteroid's own position, (0, 0, 5), and not at the
            // shot's position.
            Assert.Equal(new Vector3(0, 0, 5), loot.transform.position);
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void AWeaponSpendsEnergyThatRechargesOverTime()
        {
            StartWorld(new RangedWeaponSystem(), new EnergyRechargeSystem());
            var ship = NewShip(Player, weapon: Laser(energyCost: 6, cooldown: 0.1f));
            var energy = ship.GetComponent<EnergyComponent>();
            energy.currentEnergy = energy.maxEnergy = 10;
            energy.rechargeAmount = 2;
            energy.rechargeFrequency = 0.5f;
            var failures = new List<RangedWeaponFailedEventData.FailedReason>();
            Context.SystemEventBus.RangedWeaponFailedEvent.Subscribe(e => failures.Add(e.reason));
            // The 0.2 s run is longer than the 0.1 s cooldown, so the first trigger can only be
            // limited by energy.
            Run(0.2f);

            WeaponLogic.TriggerRangedWeapons(Context.SystemEventBus, ship);
            // One shot costs 6 of the 10 energy: 10 - 6 = 4.
            Assert.Equal(4, energy.currentEnergy);
            Assert.Single(Object.FindObjectsOfType<Projectile>());

            Run(0.2f);
            WeaponLogic.TriggerRangedWeapons(Context.SystemEventBus, ship);
            // The cooldown has passed again, but 4 is less than the cost of 6, so the only refusal
            // recorded is for energy.
            Assert.Equal(new[] { RangedWeaponFailedEventData.FailedReason.NOT_ENOUGH_ENERGY }, failures);

            Run(0.5f);
            // Exactly one recharge of 2 is expected in the 0.7 s since the shot: 4 + 2 = 6, which
            // pays for one more shot of 6 and leaves 0.
            Assert.Equal(6, energy.currentEnergy);
            WeaponLogic.TriggerRangedWeapons(Context.SystemEventBus, ship);
            Assert.Equal(0, energy.currentEnergy);
            Assert.Equal(2, Object.FindObjectsOfType<Projectile>().Length);
        }

        [Fact]
        public void AShipDestroyedWhileItsWeaponChargesFiresNothing()
        {
            StartWorld(new RangedWeaponSystem());
            var laser = Laser(energyCost: 0, cooldown: 0.1f);
            // With activationDuration set, the weapon charges for 0.5 s before it fires, which
            // opens the window in which the ship is destroyed.
            laser.GetComponent<RangedWeaponComponent>().activationDuration = 0.5f;
            var ship = NewShip(Enemy, weapon: laser);
            Run(0.2f);

            WeaponLogic.TriggerRangedWeapons(Context.SystemEventBus, ship);
            Object.Destroy(ship.gameObject);
            // The 1 s run is well past the 0.5 s charge, so a shot fired by the charging weapon
            // would already exist here.
            Run(1f);
            Assert.Empty(Object.FindObjectsOfType<Projectile>());
        }

        [Fact]
        public void ARepairSkillHealsAndIsRefusedOnCooldownOrWithoutEnergy()
        {
            StartWorld(new SkillWeaponSystem());
            var ship = NewShip(Player, skill: RepairSkill(amount: 30, energyCost: 5, cooldown: 2f));
            var health = ship.GetComponent<HealthComponent>();
            health.currentHealth = 50;
            health.maxHealth = 100;
            ship.GetComponent<EnergyComponent>().currentEnergy = 8;
            var button = SkillButton(ship);
            var failures = new List<SkillWeaponFailedEventData.FailedReason>();
            Context.SystemEventBus.SkillWeaponFailedEvent.Subscribe(e => failures.Add(e.reason));
            // The 2.1 s run is longer than the 2 s cooldown, so the first press is not refused for
            // cooldown, whether or not the cooldown counts from the start.
            Run(2.1f);

            Press(button);
            // Worked through: 50 + 30 = 80 health, 8 - 5 = 3 energy, and 3 - 1 = 2 uses left.
            Assert.Equal(80, health.currentHealth);
            Assert.Equal(3, ship.GetComponent<EnergyComponent>().currentEnergy);
            Assert.Equal(2, ship.skillWeapons[0].consumableComponent.currentUses);

            // This press comes before the 2 s cooldown has passed, so it is refused with
            // InCooldown; after the run, the cooldown is over, but 3 energy is below the cost of
            // 5, so the next press gives NotEnoughEnergy.
            Press(button);
            Run(2.1f);
            Press(button);
            Assert.Equal(80, health.currentHealth);
            Assert.Equal(new[] { SkillWeaponFailedEventData.FailedReason.InCooldown, SkillWeaponFailedEventData.FailedReason.NotEnoughEnergy }, failures);
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void ARepairOverTimeHealsOneTickPerPeriodUntilItsDurationEnds()
        {
            StartWorld(new SkillWeaponSystem(), new OverTimeUnitEffectSystem());
            var skill = RepairSkill(amount: 5, energyCost: 0, cooldown: 0f);
            // effects[0] is the effect that RepairSkill added; this relies on the prefab's effects
            // list starting out empty.
            var effect = skill.GetComponent<SkillWeaponComponent>().effects[0];
            effect.effectType = UnitEffectBuilder.EffectType.RepairOverTime;
            effect.configuration.frequency = 1f;
            effect.configuration.ticks = 3;
            var ship = NewShip(Player, skill: skill);
            var health = ship.GetComponent<HealthComponent>();
            health.maxHealth = 100;
            Run(5f);

            Press(SkillButton(ship));
            Run(0.5f);
            // Half a second after the press, no tick of the 1 s period has landed yet, and health
            // is still at its starting 0.
            Assert.Equal(0, health.currentHealth);
            Run(1f);
            // At 1.5 s, one tick of 5 has landed.
            Assert.Equal(5, health.currentHealth);
            Run(3f);
            // Frames push each tick a little late, and the time left over at the end is dropped.
            Assert.InRange(health.currentHealth, 10, 15);
            // After the last of the 3 ticks, the effect component is expected to be removed from
            // the ship.
            Assert.Null(ship.GetComponent<OverTimeUnitEffectComponent>());
        }

        [Fact]
        public void AnAttackRunAgentFliesAtThePlayerFiresAndEscapes()
        {
            StartWorld(new AiControllerSystem(), new MovementSystem(), new RangedWeaponSystem());
            var player = NewShip(Player);
            player.transform.position = new Vector3(0, 0, 6);
            player.gameObject.AddComponent<PlayerComponent>();
            // As FighterEnemySpawnSystem spawns a fighter.
            var enemy = NewShip(Enemy, weapon: Laser(energyCost: 0, cooldown: 0.3f));
            enemy.gameObject.AddComponent<AttackRunAiComponent>().aiConfiguration = new AttackRunAiConfiguration();
            var shots = 0;
            // Only shots owned by the enemy are counted, so any shot from another ship would not
            // move this count.
            Context.SystemEventBus.RangedWeaponFiredEvent.Subscribe(e => shots += e.weaponComponent.owner == enemy ? 1 : 0);
            var refused = 0;
            Context.SystemEventBus.RangedWeaponFailedEvent.Subscribe(e => refused++);

            Run(1f);
            // The enemy starts at the origin and the player is at z = 6, so a z of 1 to 1.5 after
            // one second means the enemy is flying toward the player.
            Assert.InRange(enemy.transform.position.z, 1f, 1.5f);
            Assert.Equal(0, shots);

            Run(6f);
            // With an energy cost of 0, nothing can refuse the shots, so exactly 3 shots are
            // expected over the attack run and none refused.
            Assert.Equal(3, shots);
            Assert.Equal(0, refused);
            // DeltaAngle brings the yaw into -180 to 180, so the absolute value accepts a turn of
            // 135 to 140 degrees to either side, facing away from the player.
            Assert.InRange(Mathf.Abs(Mathf.DeltaAngle(0, enemy.transform.rotation.eulerAngles.y)), 135f, 140f);
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void ATutorialHelpShowsAtItsScreenPositionForItsDuration()
        {
            // As GameInstance boots and puts the notification controller under a scene's canvas.
            Object.Instantiate(Resources.Load<GameInstance>("GameInstance"));
            var canvas = new GameObject("Canvas").AddComponent<Canvas>();
            Context.DialogLoader.GetNotificationUiController();

            Context.SystemEventBus.PlayerNotificationEvent.Invoke(new PlayerNotificationEventData
            {
                message = "Tap to fire", duration = 2f, screenPosition = new Vector2(0.925f, 0.05f),
                notificationType = PlayerNotificationEventData.PlayerNotificationType.RightArrow
            });
            var help = canvas.GetComponentInChildren<HelpNotificationWidget>();
            Assert.Equal("Tap to fire", help.GetComponentInChildren<Text>().text);
            // Both anchors sit on the notification's screenPosition, pinning the widget to that
            // point of the canvas.
            Assert.Equal(new Vector2(0.925f, 0.05f), ((RectTransform)help.transform).anchorMin);
            Assert.Equal(new Vector2(0.925f, 0.05f), ((RectTransform)help.transform).anchorMax);

            Run(2.1f);
            // After 2.1 s, longer than the 2 s duration, the widget's GameObject is expected to be
            // inactive but not destroyed.
            Assert.False(help.gameObject.activeSelf);
            Assert.Empty(Engine.Exceptions);
        }

        /// <summary>An archetype with one box collider, of a faction, as the spawn systems make them.</summary>
        private static T Unit<T>(Vector3 position, Faction faction) where T : Component
        {
            // CollisionComponent is never added here, so T must bring one with it; if it doesn't,
            // the GetComponent on the next lines returns null and the assignment throws.
            var unit = new GameObject(typeof(T).Name).AddComponent<T>();
            unit.transform.position = position;
            unit.GetComponent<CollisionComponent>().collisionColliders = new Collider[] { unit.gameObject.AddComponent<BoxCollider>() };
            unit.gameObject.AddComponent<FactionComponent>().faction = faction;
            return unit;
        }

        /// <summary>A ship fitted with its loadout, as PlayerSpawnSystem and FighterEnemySpawnSystem fit it.</summary>
        private static Ship NewShip(Faction faction, RangedWeapon weapon = null, SkillWeapon skill = null)
        {
            var ship = Unit<Ship>(Vector3.zero, faction);
            ship.loadout = new ShipLoadout
            {
                rangedWeapons = weapon != null ? new[] { weapon } : new RangedWeapon[0],
                skillWeapons = skill != null ? new[] { skill } : new SkillWeapon[0]
            };
            // One hardpoint of each kind, both at the ship's own transform, even when the loadout
            // has no weapon of that kind.
            ship.hardpoints = new ShipHardpoints { rangedWeapons = new[] { ship.transform }, skillWeapons = new[] { ship.transform } };
            // The loadout and hardpoints are set before UnitLogic.Initialize, so the ship is
            // handed over with both in place.
            UnitLogic.Initialize(ship);
            return ship;
        }

        private static RangedWeapon Laser(int energyCost, float cooldown)
        {
            var laser = Resources.Load<RangedWeapon>("Laser");
            var component = laser.GetComponent<RangedWeaponComponent>();
            component.energyCost = energyCost;
            component.cooldown = cooldown;
            return laser;
        }

        private static SkillWeapon RepairSkill(int amount, int energyCost, float cooldown)
        {
            var skill = Resources.Load<SkillWeapon>("RepairSkill");
            var component = skill.GetComponent<SkillWeaponComponent>();
            component.effects.Add(new UnitEffectBuilder
            {
                effectType = UnitEffectBuilder.EffectType.Repair,
                configuration = new AmountOverTimeUnitEffectConfiguration { amount = amount }
            });
            component.energyCost = energyCost;
            component.cooldown = cooldown;
            // Three uses, so a test can see one being spent (3 becomes 2).
            skill.GetComponent<ConsumableComponent>().currentUses = 3;
            return skill;
        }

        /// <summary>The HUD's button for the ship's first skill weapon.</summary>
        private static ConsumableButton SkillButton(Ship ship)
        {
            var button = Object.Instantiate(Resources.Load<ConsumableButton>("ConsumableButton"));
            button.SetShip(ship);
            return button;
        }

        private static void Press(ConsumableButton button)
        {
            // The Button stub ignores the event data and invokes onClick only when it is active
            // and interactable, so passing null is enough here.
            button.GetComponentInChildren<Button>().OnPointerClick(null);
        }
    }
}
