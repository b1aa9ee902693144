/*
 * Base for states that work on a scene controller found on the same GameObject, fetched once and
 * cached.
 */
using FootbalTycoon.UI.Tutorial;
using JetBrains.Annotations;
using SyroLio.Core;
using SyroLio.UI;
using UnityEngine;

namespace FootbalTycoon.UI
{
    [UsedImplicitly]
    public abstract class UIFootbalTycoonState<T> : StateCommand where T:UISceneController
    {
        private T _controller;

        public T Controller
        {
            get
            {
                // Unity's overloaded null check also treats a destroyed component as null, so the
                // lookup runs again.
                if (null == _controller)
                {
                    _controller = GetComponent<T>();
                }
                return _controller;
            }
        }
    }
}
