/*
 * Tutorial arrow directions and next-step button positions; each member carries an attribute with
 * a number, an angle or a vertical position, which only reflection on the enum field can read.
 */
using FootbalTycoon.UI.Components;
using SyroLio.Core.Utils;

using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace FootbalTycoon.UI.Tutorial.Components
{
    public enum TutorialArrowDirection
    {
        [TutorialArrowAngle(90f)]
        TopRight,
        [TutorialArrowAngle(-180)]
        TopLeft,
        [TutorialArrowAngle(0f)]
        BottomRight,
        [TutorialArrowAngle(-90)]
        BottomLeft
    }

    public enum TutorialNextStepButtonPosition
    {
        [TutorialNextStepButtonVerticalPosition(644)]
        Top,
        [TutorialNextStepButtonVerticalPosition(0)]
        Middle,
        [TutorialNextStepButtonVerticalPosition(-292)]
        Bottom
    }
}
