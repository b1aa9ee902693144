using System;

namespace FootbalTycoon.UI.Tutorial.Components
{
    /// <summary>
    /// Rotation in degrees that turns the tutorial arrow to point the way its direction names.
    /// </summary>
    public sealed class TutorialArrowAngleAttribute : Attribute
    {
        public float Angle;

        public TutorialArrowAngleAttribute(float angle)
        {
            Angle = angle;
        }
    }
}
