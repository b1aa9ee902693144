/*
 * Two travel modes for the travel screen pop-up: Air at 0, the default, and Bus at 1.
 */
using DG.Tweening;

using FootbalTycoon.UI.Components;
using FootbalTycoon.UI.Components.PopUps;
using FootbalTycoon.UI.Components.Tabs;
using FootbalTycoon.UI.Components.Tabs.Header;

using SyroLio.Core.Utils;


using UnityEngine;
using UnityEngine.UI;



namespace FootbalTycoon.UI.Game.Components.PopUps.TravelScreenPopUp
{
    public enum TypeTravel { Air, Bus}
}
