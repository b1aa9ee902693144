// Stand-in for UnityEngine.GameObject: a named node holding components, active or not.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        internal readonly RectTransform _transform;
        internal bool _activeSelf = true;
        /// <summary>Lives outside the scene (a loaded resource): gets no messages until instantiated.</summary>
        internal bool _isAsset;
        /// <summary>Stands for a prefab: a component asked for and missing is added.</summary>
        internal bool _addsMissingComponents;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, false) { }

        public GameObject(string name, params Type[] components) : this(name, false)
        {
            foreach (var type in components) AddComponent(type);
        }

        internal GameObject(string name, bool isAsset)
        {
            this.name = name;
            _isAsset = isAsset;
            // Every object gets a RectTransform, unlike Unity, where ordinary objects have a plain
            // Transform.
            _transform = new RectTransform { _gameObject = this };
            _components.Add(_transform);
            EngineLoop.Register(this);
        }

        public Transform transform => _transform;

        public GameObject gameObject => this;

        public bool activeSelf => _activeSelf;

        public bool activeInHierarchy
        {
            get
            {
                var parent = _transform._parent;
                return _activeSelf && !_destroyed && (parent == null ? !_isAsset : parent._gameObject.activeInHierarchy);
            }
        }

        public void SetActive(bool value)
        {
            if (_activeSelf == value || _destroyed) return;
            var was = activeInHierarchy;
            _activeSelf = value;
            if (was != activeInHierarchy) Lifecycle.ActivationChanged(this, !was);
        }

        #region Components

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type componentType)
        {
            var component = AddComponentUninitialized(componentType);
            if (component == null) return null;
            SceneFiller.Fill(component);
            Lifecycle.Added(component);
            return component;
        }

        internal Component AddComponentUninitialized(Type componentType)
        {
            if (componentType == typeof(Transform) || componentType == typeof(RectTransform)) return _transform;
            if (!typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract || componentType.IsInterface)
            {
                Debug.LogError("AddComponent: " + componentType + " is not a component type that can be added");
                return null;
            }
            var component = (Component)Activator.CreateInstance(componentType, true);
            component._gameObject = this;
            _components.Add(component);
            return component;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        public Component GetComponent(Type type)
        {
            foreach (var c in _components)
            {
                if (type.IsInstanceOfType(c)) return c;
            }
            // Unity gives null here; only a placeholder prefab differs, adding the component.
            return AddMissing(type);
        }

        public T[] GetComponents<T>() => _components.OfType<T>().ToArray();

        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            // Walk checks each object's own active flag, so this object is searched even under an
            // inactive parent, unlike Unity, which looks only at objects active in the hierarchy.
            var found = Walk(includeInactive).SelectMany(go => go._components).OfType<T>().FirstOrDefault();
            return found != null ? found : (T)(object)AddMissing(typeof(T));
        }

        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);

        public T[] GetComponentsInChildren<T>(bool includeInactive)
            => Walk(includeInactive).SelectMany(go => go._components).OfType<T>().ToArray();

        public T GetComponentInParent<T>()
        {
            // Inactive ancestors are searched too, unlike Unity, whose default call skips
            // components on inactive objects.
            for (var t = _transform; t != null; t = t._parent as RectTransform)
            {
                var found = t._gameObject._components.OfType<T>().FirstOrDefault();
                if (found != null) return found;
            }
            return (T)(object)AddMissing(typeof(T));
        }

        private Component AddMissing(Type type)
        {
            if (!_addsMissingComponents || _destroyed || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract) return null;
            return AddComponent(type);
        }

        /// <summary>This object and its descendants, depth first; inactive ones only when asked.</summary>
        internal IEnumerable<GameObject> Walk(bool includeInactive)
        {
            if (!includeInactive && !_activeSelf) yield break;
            yield return this;
            foreach (var child in _transform._children.ToArray())
            {
                foreach (var go in child._gameObject.Walk(includeInactive)) yield return go;
            }
        }

        #endregion
    }
}
