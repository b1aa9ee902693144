using System;

namespace FootbalTycoon.UI.Tutorial.Components
{
    /// <summary>
    /// Vertical anchored position of the tutorial's next-step button for the position it marks.
    /// </summary>
    public sealed class TutorialNextStepButtonVerticalPositionAttribute : Attribute
    {
        public float Position;

        public TutorialNextStepButtonVerticalPositionAttribute(float position)
        {
            Position = position;
        }
    }
}
