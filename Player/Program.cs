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

        // The prefabs' data that the game reads: each ship's hardpoints (at the ship's centre; its thrusters
        // stay none), health and energy; the guns' damage, cost, pace and range; the turrets' turning and
        // guns; a turret on each ship and a gun on each fighter; the asteroid catalogue; and the damage of
        // the barriers that spawn weapons raise.
        var entities = (EntityPrefabRepository)Field(Resources.Load<GameInstance>("GameInstance"), "entityPrefabRepository");
        foreach (var ship in All<Ship>(entities.ship))
        {
            ship.hardpoints.turrets = ship.hardpoints.rangedWeapons = ship.hardpoints.spawnWeapons = ship.hardpoints.skillWeapons =
                Enumerable.Repeat(ship.transform, 4).ToArray();
            var health = ship.GetComponent<HealthComponent>();
            health.currentHealth = health.maxHealth = 100;
            var energy = ship.GetComponent<EnergyComponent>();
            (energy.currentEnergy, energy.maxEnergy, energy.rechargeAmount, energy.rechargeFrequency) = (100, 100, 5, 1);
            ship.GetComponent<RechargeOverTimeComponent>().configuration = new AmountOverTimeUnitEffectConfiguration { amount = 5, frequency = 1, permanent = true };
            ship.loadout.turrets = new[] { entities.turret.pirate.singlePulseLaser };
        }
        foreach (var weapon in All<RangedWeapon>(entities.rangedWeapon))
        {
            var gun = weapon.GetComponent<RangedWeaponComponent>();
            (gun.damage, gun.energyCost, gun.cooldown, gun.speed, gun.lifespan) = (10, 5, 0.5f, 20, 2);
        }
        foreach (var turret in All<Turret>(entities.turret))
        {
            turret.rangedWeapons = new[] { UnityEngine.Object.Instantiate(entities.rangedWeapon.pirate.pulseLaser, turret.transform) };
            turret.GetComponent<TurretComponent>().rotationSpeed = 180;
        }
        // Each ship's class, from its catalogue group.
        foreach (var (group, unitType) in new (object, UnitComponent.UnitType)[] {
                     (entities.ship.pirate.fighter, UnitComponent.UnitType.Fighter), (entities.ship.pirate.corvette, UnitComponent.UnitType.Corvette),
                     (entities.ship.pirate.cruiser, UnitComponent.UnitType.Cruiser), (entities.ship.pirate.industrial, UnitComponent.UnitType.Industrial),
                     (entities.ship.sciFi.frigate, UnitComponent.UnitType.Frigate), (entities.ship.sciFi.destroyer, UnitComponent.UnitType.Destroyer) })
            foreach (var ship in All<Ship>(group))
                ship.GetComponent<UnitComponent>().unitType = unitType;
        foreach (var fighter in All<Ship>(entities.ship.pirate.fighter))
            fighter.loadout.rangedWeapons = new[] { entities.rangedWeapon.pirate.pulseLaser };
        entities.asteroid.easy = new[] { Resources.Load<Asteroid>("Asteroids/Small"), Resources.Load<Asteroid>("Asteroids/Medium") };
        entities.asteroid.hard = new[] { Resources.Load<Asteroid>("Asteroids/Large") };
        // The support weapons: uses, pace, cost, and their effects (an instant amount, then the same kind over five seconds).
        foreach (var (weapon, instant, overTime) in new[] {
                     (entities.skillWeapon.sciFi.emergencyRepair, UnitEffectBuilder.EffectType.Repair, UnitEffectBuilder.EffectType.RepairOverTime),
                     (entities.skillWeapon.sciFi.overloadReactor, UnitEffectBuilder.EffectType.Recharge, UnitEffectBuilder.EffectType.RechargeOverTime) })
        {
            var skill = weapon.GetComponent<SkillWeaponComponent>();
            (skill.cooldown, skill.energyCost) = (5, 10);
            skill.effects = new System.Collections.Generic.List<UnitEffectBuilder> {
                new UnitEffectBuilder { effectType = instant, configuration = new AmountOverTimeUnitEffectConfiguration { amount = 25 } },
                new UnitEffectBuilder { effectType = overTime, configuration = new AmountOverTimeUnitEffectConfiguration { amount = 5, frequency = 1, ticks = 5 } } };
            var uses = weapon.GetComponent<ConsumableComponent>();
            uses.currentUses = uses.maxUses = 2;
        }
        foreach (var weapon in All<SpawnWeapon>(entities.spawnWeapon))
            weapon.GetComponent<SpawnWeaponComponent>().archetype.gameObject.AddComponent<DamageComponent>();

        // Each unit's hull collider, and the factions' physics layers: a faction's own objects, and the
        // asteroids among themselves, do not meet.
        foreach (var unit in All<Archetype>(entities).Concat(entities.asteroid.easy).Concat(entities.asteroid.hard)
                     .Concat(All<RangedWeapon>(entities.rangedWeapon).Select(gun => gun.GetComponent<RangedWeaponComponent>().projectile)))
            if (unit.GetComponent<CollisionComponent>() is CollisionComponent collision)
                collision.collisionColliders = new Collider[] { unit.gameObject.AddComponent<BoxCollider>() };
        var layer = 8;
        foreach (var faction in new[] { entities.faction.player, entities.faction.enemy, entities.faction.environment })
        {
            (faction.destructiblePhysicsLayer, faction.nonDestructiblePhysicsLayer) = (layer, layer + 1);
            Physics.IgnoreLayerCollision(layer, layer);
            Physics.IgnoreLayerCollision(layer, layer + 1);
            Physics.IgnoreLayerCollision(layer + 1, layer + 1);
            layer += 2;
        }
        // The player's ships carry the default loadout of a new player: the barrier and the two support weapons.
        foreach (var ship in All<Ship>(entities.ship.sciFi))
            (ship.loadout.spawnWeapons, ship.loadout.skillWeapons) = (new[] { entities.spawnWeapon.sciFi.barrier },
                new[] { entities.skillWeapon.sciFi.emergencyRepair, entities.skillWeapon.sciFi.overloadReactor });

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
            // A camera above the play plane looking down; the player in the middle, the others come from
            // the sides out of sight.
            var camera = Root<GamePlayCamera>("Main Camera");
            camera.tag = "MainCamera";
            camera.transform.position = new Vector3(0, 10, 0);
            camera.transform.rotation = Quaternion.Euler(90, 0, 0);
            Root<PlayerSpawnArea>("PlayerSpawnArea");
            // The plane that catches the taps aimed at open space.
            var plane = Root<TargetPlane>("TargetPlane");
            var planeCollider = plane.gameObject.AddComponent<BoxCollider>();
            planeCollider.size = new Vector3(40, 0, 30);
            plane.GetComponent<ClickableComponent>().clickableCollider = planeCollider;
            Area<AsteroidSpawnArea>(new Vector3(-13, 0, 0), new Vector3(2, 0, 10));
            Area<AsteroidSpawnArea>(new Vector3(13, 0, 0), new Vector3(2, 0, 10));
            Area<FighterEnemySpawnArea>(new Vector3(0, 0, 8), new Vector3(16, 0, 2));
            Area<CapitalEnemySpawnArea>(new Vector3(-15, 0, 4), new Vector3(2, 0, 4));
            Area<CapitalEnemySpawnArea>(new Vector3(15, 0, 4), new Vector3(2, 0, 4));
            var canvas = Canvas();
            Root<MissionLoader>("MissionLoader");
            Link(Root<CombatMission>("CombatMission"), "canvas", canvas.GetComponent<Canvas>());
            Child<ShipStatePanel>(canvas, "ShipStatePanel");
            Child<ShipActionPanel>(canvas, "ShipActionPanel");
            Child<PlayerGoalPanel>(canvas, "PlayerGoalPanel");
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
                    (camera.transform.position, camera.transform.rotation) = (new Vector3(0, 10, 0), Quaternion.Euler(90, 0, 0));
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

    /// <summary>The loaded scene, the music, each active dialog, panel or notification with the texts, buttons and toggles under it.</summary>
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
                }
            }
        return text.ToString();
    }

    static bool IsDialogOrPanel(MonoBehaviour m) =>
        m.GetType().Name.EndsWith("Dialog") || m.GetType().Name.EndsWith("Details") || m.GetType().Name.EndsWith("Panel") || m.GetType().Name.EndsWith("Controller") || m is NotificationWidget;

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
