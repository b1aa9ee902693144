/*
 * Base behaviour that caches its Transform and runs OnReleaseResources once when destroyed, but
 * skips it when destruction comes from application quit.
 */
using UnityEngine;

namespace SyroLio.Core
{
    public abstract class MGMonoBehaviour : MonoBehaviour, ICachedTransform
    {
        private Transform _transform;
        bool _released;

        public MGMonoBehaviour() {}

        public Transform CachedTransform
        {
            get
            {
                if (_transform == null)
                {
                    _transform = transform;
                }

                return _transform;
            }
        }

        protected virtual void Start() { }

        /// <summary>
        /// Marks quitting so the OnDestroy calls that follow skip resource release.
        /// </summary>
        private void OnApplicationQuit()
        {
            _released = true;
        }

        /// <summary>
        /// Overrides must call base, or OnReleaseResources never runs.
        /// </summary>
        protected virtual void OnDestroy()
        {
            if (!_released)
            {
                OnReleaseResources();
            }

            _released = true;
        }

        protected virtual void OnReleaseResources() { }
    }

}
