using System;
using UnityEngine;
using Object = UnityEngine.Object;

namespace SyroLio.UI
{
    /// <summary>
    /// Creates UI objects: components on new objects, and copies of prefabs from Resources.
    /// </summary>
    public static class PrefabFactory
    {
        public static T CreateInstance<T>() where T : Component
        {
            return (T)CreateInstance(typeof(T));
        }

        /// <summary>
        /// A new object named after the type, carrying the component.
        /// </summary>
        public static Component CreateInstance(Type type)
        {
            return new GameObject(type.Name).AddComponent(type);
        }

        /// <summary>
        /// A copy of the prefab at the Resources path.
        /// </summary>
        public static GameObject InstantiatePrefab(string resourcePath)
        {
            return Object.Instantiate(Resources.Load<GameObject>(resourcePath));
        }
    }
}
