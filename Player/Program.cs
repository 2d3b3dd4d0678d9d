// The host program: it plays Unity's part for the game's scripts. It holds the scene table and the
// data that Unity's editor would hold (which root objects each scene has, the references between them,
// the dialogs' animation events), starts the game as the Unity player does and runs its frames,
// reading a player's commands on standard input.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using PeldaNor;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    const float FrameStep = 1f / 30f;
    const int TestScene = 99;

    public static void Main()
    {
        Application.persistentDataPath = Environment.GetEnvironmentVariable("PELDANOR_DATA")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".peldanor");
        Directory.CreateDirectory(Application.persistentDataPath);
        SetUp();
        Engine.Boot();
        Engine.Frame(FrameStep);

        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            try { Run(line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries)); }
            catch (Exception e) { Console.WriteLine("! " + e.Message); }
        }
    }

    /// <summary>The scene table and the clips' animation events, as the editor holds them.</summary>
    public static void SetUp()
    {
        // The dialogs' SlideOut clip is SlideIn played backwards, so its events come in reverse order.
        Animator.ClipEvents["SlideIn"] = new[] { "SlideInStarted", "SlideInFinished" };
        Animator.ClipEvents["SlideOut"] = new[] { "SlideInFinished", "SlideInStarted" };

        // The prefabs' data that the game reads and blank placeholders lack.
        var entities = (EntityPrefabRepository)Field(Resources.Load<GameInstance>("GameInstance"), "entityPrefabRepository");
        // Ships, by class: hardpoints at the ship's centre (its thrusters stay none), hull (the later ships
        // of a group stronger), energy and its recharge, a jump drive, and a turret on each but the fighters,
        // which fly with a gun.
        foreach (var (group, unitType, hull) in new (object, UnitComponent.UnitType, int)[] {
                     (entities.ship.pirate.fighter, UnitComponent.UnitType.Fighter, 40), (entities.ship.pirate.corvette, UnitComponent.UnitType.Corvette, 80),
                     (entities.ship.pirate.cruiser, UnitComponent.UnitType.Cruiser, 200), (entities.ship.pirate.industrial, UnitComponent.UnitType.Industrial, 120),
                     (entities.ship.sciFi.frigate, UnitComponent.UnitType.Frigate, 500), (entities.ship.sciFi.destroyer, UnitComponent.UnitType.Destroyer, 800) })
            foreach (var (ship, i) in All<Ship>(group).Select((ship, i) => (ship, i)))
            {
                ship.hardpoints.turrets = ship.hardpoints.rangedWeapons = ship.hardpoints.spawnWeapons = ship.hardpoints.skillWeapons =
                    Enumerable.Repeat(ship.transform, 4).ToArray();
                ship.GetComponent<UnitComponent>().unitType = unitType;
                var health = ship.GetComponent<HealthComponent>();
                health.currentHealth = health.maxHealth = hull + hull * i / 2;
                var energy = ship.GetComponent<EnergyComponent>();
                (energy.currentEnergy, energy.maxEnergy, energy.rechargeAmount, energy.rechargeFrequency) = (100, 100, 5, 1);
                ship.GetComponent<RechargeOverTimeComponent>().configuration = new AmountOverTimeUnitEffectConfiguration { amount = 5, frequency = 1, permanent = true };
                ship.GetComponent<JumpDriveComponent>().activationDuration = 1;
                bool fighter = unitType == UnitComponent.UnitType.Fighter;
                ship.loadout.turrets = fighter ? new Turret[0] : new[] { entities.turret.pirate.singlePulseLaser };
                ship.loadout.rangedWeapons = fighter ? new[] { entities.rangedWeapon.pirate.pulseLaser } : new RangedWeapon[0];
                // The player's ships carry the default loadout of a new player: the barrier and the two support weapons.
                if (group == entities.ship.sciFi.frigate || group == entities.ship.sciFi.destroyer)
                    (ship.loadout.spawnWeapons, ship.loadout.skillWeapons) = (new[] { entities.spawnWeapon.sciFi.barrier },
                        new[] { entities.skillWeapon.sciFi.emergencyRepair, entities.skillWeapon.sciFi.overloadReactor });
            }
        // Guns (the pirates' laser weaker and dearer than the plasma): damage, cost, pace and range; their
        // shots end where they hit.
        foreach (var weapon in All<RangedWeapon>(entities.rangedWeapon))
        {
            var gun = weapon.GetComponent<RangedWeaponComponent>();
            bool laser = weapon == entities.rangedWeapon.pirate.pulseLaser;
            (gun.damage, gun.energyCost, gun.cooldown, gun.speed, gun.lifespan) = (laser ? 3 : 10, laser ? 5 : 2, 0.5f, 15, 1);
            gun.projectile.GetComponent<DamageComponent>().destroySelf = true;
        }
        // Asteroids: hull, the damage of their impact, a life long enough to cross the field, and a flight
        // along the world's axes while they spin.
        foreach (var (name, hull) in new[] { ("Small", 10), ("Medium", 20), ("Large", 40) })
        {
            var asteroid = Resources.Load<Asteroid>("Asteroids/" + name);
            var health = asteroid.GetComponent<HealthComponent>();
            health.currentHealth = health.maxHealth = hull;
            asteroid.GetComponent<DamageComponent>().damage = hull / 2;
            asteroid.GetComponent<LifespanComponent>().lifespan = 60;
            asteroid.GetComponent<MovementComponent>().ignoreForwardVector = true;
        }
        entities.asteroid.easy = new[] { Resources.Load<Asteroid>("Asteroids/Small"), Resources.Load<Asteroid>("Asteroids/Medium") };
        entities.asteroid.hard = new[] { Resources.Load<Asteroid>("Asteroids/Large") };
        // Loot: picked up by a tap on it, grown to full size when dropped, gone after a while; its credits,
        // the cubes' effects, and the resource that GatherResource counts.
        var loot = entities.lootDrop;
        foreach (var (drop, credits) in new[] { (loot.energyCube, 10), (loot.healthEnergyCube, 10), (loot.smallMineral, 25), (loot.mediumMineral, 50),
                     (loot.largeMineral, 100), (loot.purpleResource, 0) })
        {
            var box = drop.gameObject.AddComponent<BoxCollider>();
            box.size = new Vector3(0.8f, 0.8f, 0.8f);
            drop.gameObject.AddComponent<ClickableComponent>().clickableCollider = box;
            var grow = drop.gameObject.AddComponent<ScaleOverTimeComponent>();
            (grow.targetScale, grow.scaleDuration) = (Vector3.one, 0.5f);
            drop.gameObject.AddComponent<LifespanComponent>().lifespan = 15;
            drop.GetComponent<RewardComponent>().credits = credits;
        }
        (loot.energyCube.GetComponent<RewardComponent>().hasEffect, loot.healthEnergyCube.GetComponent<RewardComponent>().hasEffect) = (true, true);
        loot.energyCube.GetComponent<RewardComponent>().effects.Add(Effect(UnitEffectBuilder.EffectType.Recharge, 20));
        loot.healthEnergyCube.GetComponent<RewardComponent>().effects.AddRange(new[] {
            Effect(UnitEffectBuilder.EffectType.Repair, 20), Effect(UnitEffectBuilder.EffectType.Recharge, 20) });
        loot.purpleResource.gameObject.AddComponent<GatherResourceGoalComponent>();
        // The support weapons: uses, pace, cost, and their effects (an instant amount, then the same kind over five seconds).
        foreach (var (weapon, instant, overTime) in new[] {
                     (entities.skillWeapon.sciFi.emergencyRepair, UnitEffectBuilder.EffectType.Repair, UnitEffectBuilder.EffectType.RepairOverTime),
                     (entities.skillWeapon.sciFi.overloadReactor, UnitEffectBuilder.EffectType.Recharge, UnitEffectBuilder.EffectType.RechargeOverTime) })
        {
            var skill = weapon.GetComponent<SkillWeaponComponent>();
            (skill.cooldown, skill.energyCost) = (5, 10);
            skill.effects = new System.Collections.Generic.List<UnitEffectBuilder> { Effect(instant, 25), Effect(overTime, 5) };
            skill.effects[1].configuration.frequency = 1;
            skill.effects[1].configuration.ticks = 5;
            var uses = weapon.GetComponent<ConsumableComponent>();
            uses.currentUses = uses.maxUses = 2;
        }
        // The barrier that the spawn weapons raise: the hull that stops the shots, its damage to what rams it;
        // and the weapons' pace, the barrier's life and its cost.
        var barrier = Resources.Load<Barrier>("Barrier");
        var shield = barrier.gameObject.AddComponent<BoxCollider>();
        shield.size = new Vector3(2, 1, 2);
        barrier.GetComponent<CollisionComponent>().collisionColliders = new Collider[] { shield };
        barrier.GetComponent<DamageComponent>().damage = 10;
        foreach (var weapon in All<SpawnWeapon>(entities.spawnWeapon))
        {
            var spawner = weapon.GetComponent<SpawnWeaponComponent>();
            (spawner.archetype, spawner.cooldown, spawner.lifespan, spawner.energyCost) = (barrier, 15, 5, 20);
        }

        // Each unit's hull collider (a shot's small), and the factions' physics layers: a faction's own objects, and the
        // asteroids among themselves, do not meet.
        foreach (var unit in All<Archetype>(entities).Concat(entities.asteroid.easy).Concat(entities.asteroid.hard)
                     .Concat(All<RangedWeapon>(entities.rangedWeapon).Select(gun => gun.GetComponent<RangedWeaponComponent>().projectile)))
            if (unit.GetComponent<CollisionComponent>() is CollisionComponent collision)
            {
                var hull = unit.gameObject.AddComponent<BoxCollider>();
                hull.size = Vector3.one * (unit is Projectile ? 0.3f : 1);
                collision.collisionColliders = new Collider[] { hull };
            }
        // The turrets' turning and guns (the player's turrets fire plasma), made after the guns' shots have their colliders.
        foreach (var turret in All<Turret>(entities.turret))
        {
            var gun = All<Turret>(entities.turret.sciFi).Contains(turret) ? entities.rangedWeapon.pirate.plasmaBolt : entities.rangedWeapon.pirate.pulseLaser;
            turret.rangedWeapons = new[] { UnityEngine.Object.Instantiate(gun, turret.transform) };
            turret.GetComponent<TurretComponent>().rotationSpeed = 720;
        }
        var layer = 8;
        foreach (var faction in new[] { entities.faction.player, entities.faction.enemy, entities.faction.environment })
        {
            (faction.destructiblePhysicsLayer, faction.nonDestructiblePhysicsLayer) = (layer, layer + 1);
            Physics.IgnoreLayerCollision(layer, layer);
            Physics.IgnoreLayerCollision(layer, layer + 1);
            Physics.IgnoreLayerCollision(layer + 1, layer + 1);
            layer += 2;
        }

        Engine.AddScene(SceneLoader.SCENE_PRELOAD, "Preload", () =>
        {
            var canvas = Canvas();
            Link(Root<Preload>("Preload"), "preloadDialog", Child<PreloadDialog>(canvas, "PreloadDialog"));
        });
        Engine.AddScene(SceneLoader.SCENE_MAIN_MENU, "MainMenu", () =>
        {
            Root<MainMenu>("MainMenu");
            var canvas = Canvas();
            Child<MainMenuPanel>(canvas, "MainMenuPanel");
            Child<AccountPanel>(canvas, "AccountPanel");
        });
        Engine.AddScene(SceneLoader.SCENE_PLAYER_HOME, "PlayerHome", () =>
        {
            Root<PlayerHome>("PlayerHome");
            var camera = Root<PlayerHomeCamera>("Main Camera");
            camera.tag = "MainCamera";
            camera.gameObject.AddComponent<Camera>();
            // The camera's idle spin around the ship.
            var spin = camera.gameObject.AddComponent<MovementComponent>();
            spin.angularVelocity = new Vector3(0, 5, 0);
            Link(camera, "movementComponent", spin);
            Link(Child<PlayerHomePanel>(Canvas(), "PlayerHomePanel"), "playerHomeCamera", camera);
        });
        Engine.AddScene(SceneLoader.SCENE_COMBAT_MISSION, "CombatMission", () =>
        {
            // A camera above the play plane looking down; the player in the middle, the others come out of
            // sight: fighters from above, capital ships from above and below, asteroids from the sides.
            var camera = Root<GamePlayCamera>("Main Camera");
            camera.tag = "MainCamera";
            camera.transform.position = new Vector3(0, 5, 0);
            camera.transform.rotation = Quaternion.Euler(90, 0, 0);
            Root<PlayerSpawnArea>("PlayerSpawnArea");
            // The plane that catches the taps aimed at open space.
            var plane = Root<TargetPlane>("TargetPlane");
            var planeCollider = plane.gameObject.AddComponent<BoxCollider>();
            planeCollider.size = new Vector3(20, 0, 15);
            plane.GetComponent<ClickableComponent>().clickableCollider = planeCollider;
            Area<AsteroidSpawnArea>(new Vector3(-5.8f, 0, 0), new Vector3(1, 0, 4));
            Area<AsteroidSpawnArea>(new Vector3(5.8f, 0, 0), new Vector3(1, 0, 4));
            Area<FighterEnemySpawnArea>(new Vector3(0, 0, 4), new Vector3(8, 0, 1));
            Area<CapitalEnemySpawnArea>(new Vector3(-3, 0, 4), new Vector3(2, 0, 1));
            Area<CapitalEnemySpawnArea>(new Vector3(3, 0, -4), new Vector3(2, 0, 1));
            var canvas = Canvas();
            Root<MissionLoader>("MissionLoader");
            Link(Root<CombatMission>("CombatMission"), "canvas", canvas.GetComponent<Canvas>());
            Child<ShipStatePanel>(canvas, "ShipStatePanel");
            // The two skill buttons, for the ship's first and second support weapon.
            var actions = Child<ShipActionPanel>(canvas, "ShipActionPanel");
            foreach (var (field, index) in new[] { ("consumableButtonOne", 0), ("consumableButtonTwo", 1) })
            {
                var button = Child<ConsumableButton>(actions.gameObject, field);
                Link(button, "weaponIndex", index);
                Link(actions, field, button);
            }
            Child<PlayerGoalPanel>(canvas, "PlayerGoalPanel");
            Child<BarrierTimerBar>(canvas, "BarrierTimerBar");
            Child<OptionsButton>(canvas, "OptionsButton");
        });
    }

    static void Run(string[] words)
    {
        switch (words[0])
        {
            case "click":
                var button = words.Length > 2 ? FindAll<Button>(words[1]).ElementAt(int.Parse(words[2]) - 1) : Find<Button>(words[1]);
                if (!button.interactable) throw new InvalidOperationException(words[1] + " is not interactable");
                button.onClick.Invoke();
                break;
            case "type":
                Find<InputField>(words[1]).text = words.Length > 2 ? words[2] : "";
                break;
            case "choose":
                Find<Dropdown>(words[1]).value = int.Parse(words[2]);
                break;
            case "toggle":
                var toggle = Find<Toggle>(words[1]);
                toggle.isOn = !toggle.isOn;
                break;
            case "tap":
                var rest = words[2].Split(' ');
                Input.SetTouch(new Vector2(float.Parse(words[1]), float.Parse(rest[0])));
                Engine.Frame(FrameStep);
                Input.ClearTouches();
                break;
            case "wait":
                for (float t = 0; t < float.Parse(words[1]) && !Engine.QuitRequested; t += FrameStep)
                    Engine.Frame(FrameStep);
                return;
            case "show":
                Console.Write(Show());
                return;
            case "scene":
                var types = string.Join(" ", words.Skip(1)).Split(' ');
                // One blank object a component (TYPE+TYPE: with more), or an instance of a catalogue prefab (a dotted path), under
                // the scene's canvas (>TYPE: under the last object without >); FIELD=VALUE sets an inspector value of the object before.
                Engine.AddScene(TestScene, "Test", () =>
                {
                    var canvas = Canvas();
                    // A new scene's main camera, here above the play plane looking down, as in the combat scene.
                    var camera = new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
                    (camera.transform.position, camera.transform.rotation) = (new Vector3(0, 5, 0), Quaternion.Euler(90, 0, 0));
                    Component last = null, parent = null;
                    foreach (var word in types)
                    {
                        var name = word.TrimStart('>');
                        if (name.Contains('=')) { Set(last, name.Split('=')[0], name.Split('=')[1]); continue; }
                        var parts = name.Split('+');
                        last = name.Contains('.') ? UnityEngine.Object.Instantiate((Component)Prefab(name)) : new GameObject(parts[0]).AddComponent(ComponentType(parts[0]));
                        foreach (var part in parts.Skip(1)) last.gameObject.AddComponent(ComponentType(part));
                        if (word.StartsWith(">")) last.transform.SetParent(parent.transform, false);
                        else (parent = last).transform.SetParent(canvas.transform, false);
                    }
                });
                SceneManager.LoadScene(TestScene);
                break;
            default:
                throw new ArgumentException("unknown command " + words[0]);
        }
        Engine.Frame(FrameStep);
    }

    /// <summary>The loaded scene, the music, each active dialog, panel or notification with the texts, buttons, toggles and input fields under it.</summary>
    public static string Show()
    {
        var text = new StringBuilder("scene " + SceneManager.GetActiveScene().name + "\n");
        var music = GameInstance.Instance() ? GameInstance.Instance().GetMusicAudioSource() : null;
        if (music != null && music.isPlaying) text.Append("  music " + music.clip.name + (music.mute ? " (muted)" : "") + "\n");
        var camera = Camera.main;
        foreach (var unit in UnityEngine.Object.FindObjectsOfType<Archetype>().Where(a => a is Ship || a is Asteroid || a is LootDrop || a is Projectile || a is Barrier).Reverse())
        {
            var point = camera ? camera.ViewportToScreenPoint(camera.WorldToViewportPoint(unit.transform.position)) : Vector3.zero;
            text.Append("  unit " + unit.name + " at " + point.x.ToString("0") + " " + point.y.ToString("0") + "\n");
        }
        foreach (var label in GUI.Labels) text.Append("  gui " + label + "\n");
        foreach (var grid in UnityEngine.Object.FindObjectsOfType<AutoGridLayout>())
            text.Append("  grid " + grid.name + ": " + grid.transform.childCount + " children, cell " + grid.cellSize.x.ToString("0.#") + " x " + grid.cellSize.y.ToString("0.#") + "\n");
        foreach (var root in Engine.LiveRootObjects())
            foreach (var holder in root.GetComponentsInChildren<MonoBehaviour>().Where(IsHolder))
            {
                text.Append("  [" + holder.GetType().Name + "] " + holder.name + "\n");
                foreach (var part in holder.GetComponentsInChildren<Component>()
                             .Where(c => c.GetComponentsInParent<MonoBehaviour>().First(IsHolder) == holder))
                {
                    if (part is Text label && label.text.Length > 0) text.Append("    " + label.name + ": " + label.text + "\n");
                    else if (part is Button shown) text.Append("    (" + part.name + ")" + (part.GetComponent<Image>()?.sprite is Sprite sprite ? " " + sprite.name : "")
                                                               + (shown.interactable ? "" : " (not interactable)") + "\n");
                    else if (part is Slider slider) text.Append("    " + part.name + ": " + slider.value.ToString("0.00") + "\n");
                    else if (part is Dropdown dropdown && dropdown.options.Count > 0)
                        text.Append("    " + part.name + ": " + string.Join(" | ", dropdown.options.Select((o, i) => i == dropdown.value ? "[" + o.text + "]" : o.text)) + "\n");
                    else if (part is Toggle toggle) text.Append("    " + part.name + ": " + (toggle.isOn ? "on" : "off") + "\n");
                    else if (part is InputField field) text.Append("    " + part.name + ": " + field.text + "\n");
                }
            }
        return text.ToString();
    }

    static bool IsDialogOrPanel(MonoBehaviour m) =>
        m.GetType().Name.EndsWith("Dialog") || m.GetType().Name.EndsWith("Details") || m.GetType().Name.EndsWith("Panel") || m.GetType().Name.EndsWith("Controller") || m is NotificationWidget || m is BarrierTimerBar || m is OptionsButton || m is ProgressionEditor;

    static T Find<T>(string name) where T : Component =>
        FindAll<T>(name).LastOrDefault() ?? throw new ArgumentException("no active " + typeof(T).Name + " " + name);

    static System.Collections.Generic.IEnumerable<T> FindAll<T>(string name) where T : Component =>
        Engine.LiveRootObjects().SelectMany(g => g.GetComponentsInChildren<T>()).Where(c => c.name == name);

    static T Root<T>(string name) where T : Component => new GameObject(name).AddComponent<T>();

    static T Child<T>(GameObject parent, string name) where T : Component
    {
        var component = Root<T>(name);
        component.transform.SetParent(parent.transform, false);
        return component;
    }

    static void Area<T>(Vector3 center, Vector3 size) where T : Component
    {
        var area = Root<T>(typeof(T).Name);
        area.transform.position = center;
        area.GetComponent<BoxCollider>().size = size;
    }

    static GameObject Canvas()
    {
        var canvas = Root<Canvas>("Canvas").gameObject;
        canvas.AddComponent<CanvasScaler>();
        Root<UnityEngine.EventSystems.EventSystem>("EventSystem");
        return canvas;
    }

    /// <summary>The prefabs of type T in a catalogue and its nested groups.</summary>
    static System.Collections.Generic.IEnumerable<T> All<T>(object repository) =>
        repository.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public).Select(f => f.GetValue(repository))
            .SelectMany(value => value is T item ? new[] { item }
                : value != null && value.GetType().IsDefined(typeof(SerializableAttribute), false) && value.GetType().IsClass ? All<T>(value)
                : Enumerable.Empty<T>());

    static UnitEffectBuilder Effect(UnitEffectBuilder.EffectType type, int amount) =>
        new UnitEffectBuilder { effectType = type, configuration = new AmountOverTimeUnitEffectConfiguration { amount = amount } };

    static object Field(object owner, string field) =>
        owner.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(owner);

    /// <summary>What show lists with its parts: a dialog or panel, or an entry or card of a test scene, that no dialog or panel holds.</summary>
    static bool IsHolder(MonoBehaviour m) => IsDialogOrPanel(m)
        || (m.GetType().Name.EndsWith("Entry") || m is ItemCard) && !m.GetComponentsInParent<MonoBehaviour>().Any(p => p != m && IsDialogOrPanel(p));

    /// <summary>A component type of the game or of the engine, by its name.</summary>
    static Type ComponentType(string name) => new[] { "PeldaNor.", "", "UnityEngine.", "UnityEngine.UI." }
        .SelectMany(space => new[] { typeof(World).Assembly.GetType(space + name), typeof(Camera).Assembly.GetType(space + name) })
        .FirstOrDefault(type => type != null && typeof(Component).IsAssignableFrom(type)) ?? throw new ArgumentException("no component " + name);

    /// <summary>A prefab or group of the entity catalogue, by its path (ship.sciFi.frigate.wyrm).</summary>
    static object Prefab(string path) => path.Split('.').Aggregate((object)Context.EntityPrefabRepository, Field);

    /// <summary>An inspector value of a test scene's object: a number, word, enum name, or catalogue path (a group for an array).</summary>
    static void Set(Component owner, string field, string text)
    {
        var type = owner.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).FieldType;
        var value = type.IsEnum ? Enum.Parse(type, text)
            : type.IsPrimitive || type == typeof(string) ? Convert.ChangeType(text, type, System.Globalization.CultureInfo.InvariantCulture) : Prefab(text);
        if (type.IsArray)
        {
            var items = value.GetType().GetFields().Select(f => f.GetValue(value)).Where(type.GetElementType().IsInstanceOfType).ToArray();
            Array.Copy(items, (Array)(value = Array.CreateInstance(type.GetElementType(), items.Length)), items.Length);
        }
        Link(owner, field, type == typeof(GameObject) ? ((Component)value).gameObject : value);
    }

    /// <summary>A reference that the editor sets between two objects of a scene.</summary>
    static void Link(Component owner, string field, object value) =>
        owner.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(owner, value);
}
