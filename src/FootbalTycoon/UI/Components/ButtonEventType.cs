/*
 * Six button interaction kinds, Click 0 through LongPress 5, numbered by declaration order.
 */
using UnityEngine;
using UnityEngine.Profiling;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace FootbalTycoon.UI.Components
{
    public enum ButtonEventType
    {
        Click,
        Up,
        Down,
        Enter,
        Exit,
        LongPress
    }
}
