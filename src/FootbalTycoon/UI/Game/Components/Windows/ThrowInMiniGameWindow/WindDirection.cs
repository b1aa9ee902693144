/*
 * Wind direction for the throw-in mini-game: None is 0 and the default, then Left, Up, Right and
 * Down run clockwise as 1 to 4.
 */
using DG.Tweening;

using FootbalTycoon.Components.Flurry;

using FootbalTycoon.Gameplay.Events;

using FootbalTycoon.Managers;
using FootbalTycoon.Managers.Sounds;

using SyroLio.Core.Randomization.Percentages;
using SyroLio.Core.Utils;

using UnityEngine;
using UnityEngine.UI;

namespace FootbalTycoon.UI.Game.Components.Windows.ThrowInMiniGameWindow
{
    public enum WindDirection
    {
        None,
        Left,
        Up,
        Right,
        Down
    }
}
