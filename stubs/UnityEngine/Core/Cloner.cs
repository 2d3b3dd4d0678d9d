// Stand-in for Unity's serializer as Instantiate and the loaded scenes/prefabs use it: hierarchy cloning and blank placeholders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    static class Cloner
    {
        const int MaxFillDepth = 4, MaxNesting = 8, MaxCopyDepth = 10;
        static readonly object Skip = new object();
        static readonly Assembly StandIn = typeof(Object).Assembly;
        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

        internal static Object Clone(Object original, Transform parent, bool worldPositionStays, (Vector3 position, Quaternion rotation)? pose)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var srcRoot = original as GameObject ?? (original as Component)?.gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            if (srcRoot == null)
            {
                var copy = (Object)New(original.GetType());
                CopyFields(original, copy, map, 0);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var pairs = new List<(Component src, Component dst)>();
            foreach (var src in srcRoot.Hierarchy())
            {
                var dst = new GameObject(src.name, true, src.transform.GetType())
                    { layer = src.layer, tag = src.tag, activeSelfFlag = src.activeSelfFlag };
                dst.dormant = src != srcRoot && src.dormant;
                map[src] = dst;
                map[src.transform] = dst.transform;
                dst.transform.CopyFrom(src.transform);
                if (src != srcRoot) dst.transform.SetParentRaw((Transform)map[src.transform.parent]);
                foreach (var c in src.components)
                {
                    if (c is Transform || c.destroyed) continue;
                    var cc = (Component)New(c.GetType());
                    cc.Attach(dst);
                    if (c is Behaviour b) ((Behaviour)cc).SetEnabledRaw(b.enabled);
                    map[c] = cc;
                    pairs.Add((c, cc));
                }
            }
            foreach (var (src, dst) in pairs) CopyFields(src, dst, map, 0);
            var root = (GameObject)map[srcRoot];
            root.name = srcRoot.name + "(Clone)";
            var t = root.transform;
            if (parent != null) t.SetParentRaw(parent);
            if (parent == null || worldPositionStays) { t.position = srcRoot.transform.position; t.rotation = srcRoot.transform.rotation; }
            if (pose.HasValue) { t.position = pose.Value.position; t.rotation = pose.Value.rotation; }
            // While Engine.Building, the clone is kept dormant and queued with MarkBuilt, so Awake
            // and OnEnable of its components are left to Engine.Build after the scene's build,
            // whereas Unity's Instantiate runs them for active components before returning.
            root.dormant = Engine.Building;
            if (Engine.Building) Engine.MarkBuilt(root);
            Engine.Refresh(root);
            return (Object)map[original];
        }

        static object New(Type t) =>
            t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);

        // Serialized fields: public or [SerializeField], not static/readonly/[NonSerialized]; a stand-in type keeps its state in any field.
        static FieldInfo[] Fields(Type type)
        {
            if (fieldCache.TryGetValue(type, out var fs)) return fs;
            var list = new List<FieldInfo>();
            for (var t = type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(Component)
                 && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(Transform); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && !f.IsNotSerialized && !typeof(Delegate).IsAssignableFrom(f.FieldType)
                        && (f.IsPublic || f.IsDefined(typeof(SerializeField)) || t.Assembly == StandIn))
                        list.Add(f);
            return fieldCache[type] = list.ToArray();
        }

        static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth)
        {
            foreach (var f in Fields(src.GetType()))
            {
                var v = CopyValue(f.GetValue(src), map, depth);
                if (v != Skip) f.SetValue(dst, v);
            }
        }

        static object CopyValue(object v, Dictionary<object, object> map, int depth)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var m) ? m : o;
                case string _: return v;
                case Delegate _: return Skip;
            }
            var type = v.GetType();
            // A struct is returned as it is, so a list or class inside it stays shared with the
            // original, whereas Unity's Instantiate copies the serialized fields of a struct as
            // well.
            if (type.IsValueType) return v;
            if (depth >= MaxCopyDepth) return Skip;
            if (v is Array a)
            {
                var copy = Array.CreateInstance(type.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) { var e = CopyValue(a.GetValue(i), map, depth + 1); copy.SetValue(e == Skip ? a.GetValue(i) : e, i); }
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                if (typeof(Delegate).IsAssignableFrom(type.GetGenericArguments()[0])) return Skip;
                var list = (IList)Activator.CreateInstance(type);
                foreach (var item in (IList)v) { var e = CopyValue(item, map, depth + 1); list.Add(e == Skip ? item : e); }
                return list;
            }
            if (!type.IsDefined(typeof(SerializableAttribute), false)) return Skip;
            // A plain class reached twice yields one shared copy here; Unity serializes such a
            // class inline unless the field has [SerializeReference], so each field would get its
            // own copy.
            if (map.TryGetValue(v, out var done)) return done;
            var obj = New(type);
            map[v] = obj;
            CopyFields(v, obj, map, depth + 1);
            return obj;
        }

        // ---- placeholders ----
        // Fields set at run time ([HideInInspector]) stay as they are.

        internal static void Fill(Component c, int depth)
        {
            if (c.GetType().Assembly != StandIn) FillFields(c, c.gameObject, depth, 0);
        }

        // depth counts placeholder objects (to stop cycles between prefabs), nesting counts plain class values.
        static void FillFields(object o, GameObject owner, int depth, int nesting)
        {
            string section = null;
            Type declaring = null;
            foreach (var f in Fields(o.GetType()))
            {
                // The inspector section a field is in: the last [Header] of its class up to it.
                if (f.DeclaringType != declaring) (declaring, section) = (f.DeclaringType, null);
                section = f.GetCustomAttribute<HeaderAttribute>()?.header ?? section;
                if (f.DeclaringType.Assembly == StandIn || f.IsDefined(typeof(HideInInspector))) continue;
                var ft = f.FieldType;
                var v = f.GetValue(o);
                if (typeof(Object).IsAssignableFrom(ft))
                {
                    // An unset reference gets a generated placeholder here, whereas in Unity an
                    // unassigned inspector reference stays null.
                    if (!(v as Object)) f.SetValue(o, Placeholder(ft, f.Name, owner, depth, section));
                }
                else if (ft.IsArray) { if (v == null) f.SetValue(o, Array.CreateInstance(ft.GetElementType(), 0)); }
                else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) { if (v == null) f.SetValue(o, Activator.CreateInstance(ft)); }
                else if (ft.IsClass && !ft.IsAbstract && ft != typeof(string) && ft.IsDefined(typeof(SerializableAttribute), false) && nesting < MaxNesting)
                {
                    if (v == null) f.SetValue(o, v = New(ft));
                    FillFields(v, owner, depth, nesting + 1);
                }
            }
        }

        // The stand-in's rule for a placeholder of a component: the engine's own controls, and a game's
        // panel, bar or button, or a part other than a dialog in its owner's "Component" section (outside a
        // prefab catalogue), are children alive with their owner; a GameObject or any other game class is
        // a prefab, dormant until instantiated or activated.
        static bool AliveChild(Type t, GameObject owner, string section) =>
            t != typeof(GameObject) && (t.Assembly == StandIn
                || ((new[] { "Panel", "Bar", "Button" }.Any(t.Name.EndsWith) || section == "Component" && !t.Name.EndsWith("Dialog"))
                    && owner != null && !owner.components.Any(c => c.GetType().Name.EndsWith("Repository"))));

        internal static Object Placeholder(Type t, string name, GameObject owner, int depth, string section = null)
        {
            if (depth >= MaxFillDepth || t.IsAbstract || t == typeof(Object) || t == typeof(Component)
                || t == typeof(Behaviour) || t == typeof(MonoBehaviour)) return null;
            if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
            {
                var g = new GameObject(name, !AliveChild(t, owner, section), owner?.transform.GetType());
                if (owner != null) g.transform.SetParentRaw(owner.transform);
                var result = t == typeof(GameObject) ? g : (Object)g.AddComponent(t);
                foreach (var c in g.components.ToArray()) Fill(c, depth + 1);
                return result;
            }
            var obj = (Object)New(t);
            obj.name = name;
            return obj;
        }
    }
}
