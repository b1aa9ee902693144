/*
 * Keeps an ordered list of back handlers. On each Escape key press it invokes only the most
 * recently added one, so the handler registered last takes the key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SyroLio.Core;
using UnityEngine;

namespace FootbalTycoon.UI.Components
{
    public sealed class AndroidBackButtonController : MonoSingleton<AndroidBackButtonController>
    {
        private List<Action> _handlers = new List<Action>();

        public void AddHandler(Action handler)
        {
            // Duplicates are allowed, and RemoveHandler removes only the first matching entry.
            _handlers.Add(handler);
        }

        public void RemoveHandler(Action handler)
        {
            if(_handlers.Contains(handler))
                _handlers.Remove(handler);
        }

        protected override void Update()
        {
            base.Update();
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                // Earlier handlers are reached only after the later ones are removed.
                if (_handlers.Count > 0)
                    _handlers.Last().SafeInvoke();
            }
        }
    }
}
