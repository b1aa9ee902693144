// Stand-in for the engine's scene and prefab files (which fill serialized fields) and for Instantiate's copying of a hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Plays the part of the scene and prefab files, which this build does not have: when a component is added, each
    /// serialized field (marked [SerializeField], or public and not [NonSerialized]) that is null and holds a
    /// GameObject, a component or a sprite gets one: a child object named after the field (a GameObject so made
    /// stands for a prefab and gains the components asked of it; a Canvas comes with its scaler and raycaster, as the
    /// editor makes one), a blank sprite. Empty arrays and lists of those
    /// get <see cref="ElementCount"/> elements. Objects made this way are filled the same way, <see cref="MaxDepth"/> levels deep.
    /// </summary>
    internal static class SceneFiller
    {
        public const int ElementCount = 9;
        public const int MaxDepth = 4;

        /// <summary>Arrays and lists whose prefab holds a set number of elements, by "Type.field".</summary>
        private static readonly Dictionary<string, int> _prefabCounts = new Dictionary<string, int>
        {
            { "HorseRacingGamePopUpController.horses", 4 },
            { "HorseRacingResultPopUpController.horsesItems", 4 },
            { "ShopWindowController._buttons", 4 },
            { "PracticeWindowController.Panels", 3 },
            { "GroupedSponsorsCellController._sponsors", 3 },
        };

        /// <summary>Objects the prefab holds inactive until the code shows them, by "Type.field".</summary>
        private static readonly HashSet<string> _prefabInactive = new HashSet<string>
        {
            "ShopWindowController._noConnectionWindow",
            "SettingsWindowController._informationWindow",
        };

        /// <summary>Objects whose prefab gives them a set size, by "Type.field": a table's view fills most of its window.</summary>
        private static readonly Dictionary<string, Vector2> _prefabSizes = new Dictionary<string, Vector2>
        {
            { "Table._view", new Vector2(1080f, 1200f) },
        };

        private static int _depth;

        public static void Fill(Component component)
        {
            if (_depth >= MaxDepth) return;
            _depth++;
            try
            {
                foreach (var field in SerializedFields(component.GetType()))
                {
                    var type = field.FieldType;
                    var current = field.GetValue(component);
                    var key = component.GetType().Name + "." + field.Name;
                    if (IsFillable(type))
                    {
                        if (current is Object o && !Object.IsNull(o)) continue;
                        var made = Make(type, field.Name, component.transform, _prefabInactive.Contains(key));
                        if (_prefabSizes.TryGetValue(key, out var size) && made is Component c && c.transform is RectTransform rect) rect.sizeDelta = size;
                        field.SetValue(component, made);
                    }
                    else if (type.IsArray && type.GetArrayRank() == 1 && IsFillable(type.GetElementType()))
                    {
                        if (current is Array a && a.Length > 0) continue;
                        if (!_prefabCounts.TryGetValue(key, out var count)) count = ElementCount;
                        var array = Array.CreateInstance(type.GetElementType(), count);
                        for (var i = 0; i < count; i++) array.SetValue(Make(type.GetElementType(), field.Name + i, component.transform), i);
                        field.SetValue(component, array);
                    }
                    else if (IsList(type) && IsFillable(type.GetGenericArguments()[0]))
                    {
                        if (current is IList l && l.Count > 0) continue;
                        var list = (IList)Activator.CreateInstance(type);
                        if (!_prefabCounts.TryGetValue(key, out var count)) count = ElementCount;
                        for (var i = 0; i < count; i++) list.Add(Make(type.GetGenericArguments()[0], field.Name + i, component.transform));
                        field.SetValue(component, list);
                    }
                }
            }
            finally
            {
                _depth--;
            }
        }

        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            return AllFields(type).Where(f =>
                !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false)
                && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)));
        }

        internal static IEnumerable<FieldInfo> AllFields(Type type)
        {
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    yield return f;
                }
            }
        }

        internal static bool IsList(Type type) => type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>);

        private static bool IsFillable(Type type)
            => type == typeof(GameObject) || type == typeof(Sprite) || (typeof(Component).IsAssignableFrom(type) && !type.IsAbstract);

        private static Object Make(Type type, string name, Transform parent, bool inactive = false)
        {
            if (type == typeof(Sprite)) return Placeholders.Create(typeof(Sprite), name);
            var go = new GameObject(name);
            go._transform.SetParent(parent, false);
            go._activeSelf = !inactive;
            if (type == typeof(GameObject))
            {
                go._addsMissingComponents = true;
                return go;
            }
            var component = go.AddComponent(type);
            if (type == typeof(Canvas))
            {
                go.AddComponent<UI.CanvasScaler>();
                go.AddComponent<UI.GraphicRaycaster>();
            }
            return component;
        }
    }

    /// <summary>Copies a hierarchy for Instantiate: objects, components and their field values, references inside pointed at the copy.</summary>
    internal static class Cloner
    {
        private static readonly Type[] _engineBookkeeping =
        {
            typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform), typeof(RectTransform), typeof(GameObject)
        };

        public static Object Clone(Object original, Transform parent, bool worldPositionStays)
        {
            if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            var sourceGo = original as GameObject ?? (original as Component)?.gameObject;
            if (sourceGo == null)
            {
                // This is a shallow copy. Arrays, lists and other reference-type fields stay
                // shared with the original. Unity instead copies an object's serialized data, so
                // the clone gets its own collections.
                var copy = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
                copy._destroyed = copy._destroyPending = false;
                copy.name = original.name + "(Clone)";
                return copy;
            }

            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var root = CopyNode(sourceGo, map);
            root.name = sourceGo.name + "(Clone)";
            if (!Object.IsNull(parent))
            {
                root._transform._parent = parent;
                parent._children.Add(root._transform);
            }
            if (worldPositionStays)
            {
                root._transform.position = sourceGo._transform.position;
                root._transform.rotation = sourceGo._transform.rotation;
            }

            foreach (var pair in map.ToArray())
            {
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
            }
            foreach (var go in root.Walk(true).ToArray())
            {
                foreach (var c in go._components.ToArray()) Lifecycle.Added(c);
            }
            return map[original];
        }

        private static GameObject CopyNode(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name, false)
            {
                _activeSelf = source._activeSelf,
                _addsMissingComponents = source._addsMissingComponents
            };
            map[source] = copy;
            map[source._transform] = copy._transform;
            var from = source._transform;
            var to = copy._transform;
            to._localPosition = from._localPosition;
            to._localRotation = from._localRotation;
            to._localScale = from._localScale;
            to.anchorMin = from.anchorMin;
            to.anchorMax = from.anchorMax;
            to.pivot = from.pivot;
            to.sizeDelta = from.sizeDelta;
            foreach (var component in source._components)
            {
                if (component is Transform) continue;
                var added = copy.AddComponentUninitialized(component.GetType());
                if (component is Behaviour b) ((Behaviour)added)._enabled = b._enabled;
                map[component] = added;
            }
            foreach (var child in from._children)
            {
                var childCopy = CopyNode(child._gameObject, map);
                childCopy._transform._parent = to;
                to._children.Add(childCopy._transform);
            }
            return copy;
        }

        /// <summary>Serialized fields of project types, every field of engine types; values, objects and their arrays and lists.</summary>
        private static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            var engine = typeof(Object).Assembly;
            foreach (var field in SceneFiller.AllFields(from.GetType()))
            {
                // The copy made by AddComponentUninitialized already carries its own gameObject
                // and hierarchy links. Skipping the engine's base types keeps those links from
                // being overwritten with the original's.
                if (_engineBookkeeping.Contains(field.DeclaringType) || field.IsInitOnly) continue;
                var isEngine = field.DeclaringType.Assembly == engine;
                if (!isEngine && (field.IsDefined(typeof(NonSerializedAttribute), false) || !(field.IsPublic || field.IsDefined(typeof(SerializeField), false)))) continue;
                var value = field.GetValue(from);
                if (TryCopy(value, field.FieldType, map, out var copy)) field.SetValue(to, copy);
            }
        }

        private static bool TryCopy(object value, Type type, Dictionary<Object, Object> map, out object copy)
        {
            copy = value;
            if (value == null) return !type.IsValueType;
            if (type.IsValueType || type == typeof(string)) return true;
            if (value is Object o)
            {
                copy = map.TryGetValue(o, out var mapped) ? mapped : o;
                return true;
            }
            if (value is Array array && array.Rank == 1 && IsCopyableElement(type.GetElementType()))
            {
                var newArray = Array.CreateInstance(type.GetElementType(), array.Length);
                for (var i = 0; i < array.Length; i++)
                {
                    TryCopy(array.GetValue(i), type.GetElementType(), map, out var element);
                    newArray.SetValue(element, i);
                }
                copy = newArray;
                return true;
            }
            if (SceneFiller.IsList(type) && IsCopyableElement(type.GetGenericArguments()[0]))
            {
                var newList = (IList)Activator.CreateInstance(type);
                foreach (var item in (IList)value)
                {
                    TryCopy(item, type.GetGenericArguments()[0], map, out var element);
                    newList.Add(element);
                }
                copy = newList;
                return true;
            }
            // Other reference types land here and are left at whatever the new component's field
            // initializer gave. These include plain [Serializable] classes and arrays or lists of
            // them. Unity copies such nested serializable values into the clone.
            return false;
        }

        private static bool IsCopyableElement(Type type)
            => type.IsValueType || type == typeof(string) || typeof(Object).IsAssignableFrom(type);
    }
}
