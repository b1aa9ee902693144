/*
 * Keeps a fixed set of prefab instances, created up front, inactive and parked under one container
 * object, and hands them out and takes them back. Initialize must run before Create. Once every
 * unit is out, Create returns null rather than growing the pool.
 */
using System;
using System.Collections.Generic;
using SyroLio.UI;
using UnityEngine;

namespace SyroLio.Core
{
    public class Pool<T> where T : MonoBehaviour, ICachedTransform
    {
        private readonly Queue<T> _units;
        private int _capacity;
        private Transform _container;

        public Pool()
        {
            _units = new Queue<T>();
        }

        public int ActiveCount
        {
            // Counts the units handed out: with capacity 10 and 7 still queued, this returns 3.
            get { return _capacity - _units.Count; }
        }

        public int Capacity
        {
            get { return _capacity; }
        }

        public void Initialize(int capacity)
        {
            _container = new GameObject("PoolOf" + typeof(T).Name).transform;
            _capacity = capacity;
            for (int i = 0; i < capacity; i++)
            {
                T unit = PrefabFactory.CreateInstance<T>();
                // Parks the unit at (-100, -100) and keeps its z.
                unit.CachedTransform.position = new Vector3(-100, -100, unit.CachedTransform.position.z);
                unit.CachedTransform.parent = _container;
                unit.gameObject.SetActive(false);
                _units.Enqueue(unit);
            }
        }

        public void ReleasePool()
        {
            // Units still parented to the container are destroyed with it, and because Create does
            // not reparent, this includes units that were handed out.
            if (null != _container)
                GameObject.Destroy(_container.gameObject);
        }

        public bool IsEmpty
        {
            get { return _units.Count == 0; }
        }

        public IEnumerable<T> Enumerator
        {
            get { return _units; }
        }

        public T Create(Vector2 position)
        {
            if (_units.Count == 0)
            {
                return null;
            }

            T unit = _units.Dequeue();
            // Only x and y come from the argument, and z is kept.
            unit.CachedTransform.position = new Vector3(position.x, position.y, unit.CachedTransform.position.z);
            unit.gameObject.SetActive(true);
            return unit;
        }

        public void Release(T unit)
        {
            unit.gameObject.SetActive(false);
            // Reparenting keeps world scale, which would change the local scale under a
            // differently scaled parent, so the local scale is saved and restored.
            var scale = unit.CachedTransform.localScale;
            unit.CachedTransform.parent = _container;
            unit.CachedTransform.localScale = scale;
            if (_units.Contains(unit))
            {
                Debug.LogWarning(" UNIT ALREADY RETURNED TO POOL");
            }

            _units.Enqueue(unit);
        }
    }
}
