using UnityEngine;

namespace SyroLio.Core
{
    /// <summary>
    /// Adds a per-frame update hook and one scheduled update with its own interval. An interval of
    /// zero fires every frame; a schedule without repeat fires once.
    /// </summary>
    public abstract class MGScheduledMonoBehaviour : MGMonoBehaviour
    {
        #region Fields

        private bool _scheduled;
        private bool _repeat;
        private float _interval;
        private float _elapsed;

        #endregion

        #region Methods

        protected void ScheduleUpdate(float interval = 0f, bool repeat = true)
        {
            _interval = interval;
            _repeat = repeat;
            _elapsed = 0f;
            _scheduled = true;
        }

        protected void UnscheduleUpdate()
        {
            _scheduled = false;
        }

        protected virtual void OnScheduledUpdate() { }

        protected virtual void OnUpdate() { }

        /// <summary>
        /// At most one scheduled update per frame; the scheduled update runs before OnUpdate.
        /// </summary>
        protected virtual void Update()
        {
            if (_scheduled)
            {
                _elapsed += Time.deltaTime;
                if (_elapsed >= _interval)
                {
                    _elapsed -= _interval;
                    _scheduled = _repeat;
                    OnScheduledUpdate();
                }
            }

            OnUpdate();
        }

        #endregion
    }
}
