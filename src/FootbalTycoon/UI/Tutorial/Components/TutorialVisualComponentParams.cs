using UnityEngine;

namespace FootbalTycoon.UI.Tutorial.Components
{
    /// <summary>
    /// One tutorial step as the visual component shows it: the coach's text placed on the
    /// TextAnchor side of the target (or of the screen when there is no target), the target to
    /// highlight, the way on, and an optional dialog text.
    /// </summary>
    public class TutorialVisualComponentParams
    {
        #region Properties

        public string Text { get; private set; }

        public TextAnchor TextAnchor { get; private set; }

        public bool NoTarget { get; private set; }

        public RectTransform Target { get; private set; }

        public TutorialButtonParams ButtonParams { get; private set; }

        /// <summary>
        /// Empty hides the dialog.
        /// </summary>
        public string DialogText { get; private set; }

        #endregion

        #region Ctor

        public TutorialVisualComponentParams(string text, TextAnchor textAnchor, bool noTarget, RectTransform target, TutorialButtonParams buttonParams)
            : this(text, textAnchor, noTarget, target, buttonParams, string.Empty)
        {}

        public TutorialVisualComponentParams(string text, TextAnchor textAnchor, bool noTarget, RectTransform target, TutorialButtonParams buttonParams, string dialogText)
        {
            Text = text;
            TextAnchor = textAnchor;
            NoTarget = noTarget;
            Target = target;
            ButtonParams = buttonParams;
            DialogText = dialogText;
        }

        #endregion
    }
}
