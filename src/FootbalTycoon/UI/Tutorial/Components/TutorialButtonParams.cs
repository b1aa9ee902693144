namespace FootbalTycoon.UI.Tutorial.Components
{
    /// <summary>
    /// How a tutorial step is left: by the next-step button when it has a text, by a tap anywhere
    /// on the screen, or by a tap on the highlighted target.
    /// </summary>
    public class TutorialButtonParams
    {
        #region Properties

        /// <summary>
        /// Empty hides the next-step button.
        /// </summary>
        public string ButtonText { get; private set; }

        /// <summary>
        /// Caption over the next-step button; empty hides it.
        /// </summary>
        public string Title { get; private set; }

        public TutorialNextStepButtonPosition Position { get; private set; }

        /// <summary>
        /// A tap anywhere on the screen ends the step, and the tap-the-screen hint shows.
        /// </summary>
        public bool IsTapScreen { get; private set; }

        /// <summary>
        /// A tap on the highlighted target ends the step and reaches the target too.
        /// </summary>
        public bool IsTargetClickable { get; private set; }

        #endregion

        #region Ctor

        public TutorialButtonParams(string buttonText, string title, TutorialNextStepButtonPosition position)
            : this(buttonText, title, position, true, false)
        {}

        public TutorialButtonParams(string buttonText, string title, TutorialNextStepButtonPosition position, bool isTapScreen)
            : this(buttonText, title, position, isTapScreen, false)
        {}

        public TutorialButtonParams(string buttonText, TutorialNextStepButtonPosition position, bool isTapScreen)
            : this(buttonText, string.Empty, position, isTapScreen, false)
        {}

        public TutorialButtonParams(string buttonText, TutorialNextStepButtonPosition position, bool isTapScreen, bool isTargetClickable)
            : this(buttonText, string.Empty, position, isTapScreen, isTargetClickable)
        {}

        private TutorialButtonParams(string buttonText, string title, TutorialNextStepButtonPosition position, bool isTapScreen, bool isTargetClickable)
        {
            ButtonText = buttonText;
            Title = title;
            Position = position;
            IsTapScreen = isTapScreen;
            IsTargetClickable = isTargetClickable;
        }

        #endregion
    }
}
