using System;
using FootbalTycoon.UI.Components;
using SyroLio.Core;
using SyroLio.UI;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

namespace FootbalTycoon.UI.Tutorial.Components
{
    /// <summary>
    /// Overlay of one tutorial step on the tutorial canvas: a highlight and an arrow on the target,
    /// the coach's text, an optional dialog, and the way on (the next-step button, a tap anywhere
    /// or a tap on the target). It hides itself before raising ButtonClicked, so a handler can show
    /// the next step at once.
    /// </summary>
    public class TutorialVisualComponent : MGComponent
    {
        #region Events

        public event Action ButtonClicked;

        #endregion

        #region Fields

        [SerializeField] private ExtendedButton             _background;
        [SerializeField] private TutorialTapScreenView      _tapScreenView;
        [SerializeField] private RectTransform              _highlight;
        [SerializeField] private ExtendedButton             _targetButton;
        [SerializeField] private RectTransform              _arrow;
        [SerializeField] private TutorialTrainerComponent   _trainer;
        [SerializeField] private GameObject                 _dialog;
        [SerializeField] private TextMeshProUGUI            _dialogText;
        [SerializeField] private ExtendedButton             _nextButton;
        [SerializeField] private TextMeshProUGUI            _nextButtonText;
        [SerializeField] private TextMeshProUGUI            _nextButtonTitle;

        private RectTransform _target;

        #endregion

        #region Overrides

        protected override void OnStart()
        {
            base.OnStart();

            _background.PointerClick.AddListener(OnNextStepClicked);
            _nextButton.PointerClick.AddListener(OnNextStepClicked);
            _targetButton.PointerClick.AddListener(OnTargetClicked);
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();

            _background.PointerClick.RemoveListener(OnNextStepClicked);
            _nextButton.PointerClick.RemoveListener(OnNextStepClicked);
            _targetButton.PointerClick.RemoveListener(OnTargetClicked);
        }

        #endregion

        #region Methods

        public void VisualizeStep(TutorialVisualComponentParams visualComponentParams)
        {
            var buttonParams = visualComponentParams.ButtonParams;
            _target = visualComponentParams.NoTarget ? null : visualComponentParams.Target;

            gameObject.SetActive(true);

            _trainer.gameObject.SetActive(!string.IsNullOrEmpty(visualComponentParams.Text));
            _trainer.Set(visualComponentParams.Text);
            _dialog.SetActive(!string.IsNullOrEmpty(visualComponentParams.DialogText));
            _dialogText.text = visualComponentParams.DialogText;

            _highlight.gameObject.SetActive(_target != null);
            _arrow.gameObject.SetActive(_target != null);
            _targetButton.gameObject.SetActive(_target != null && buttonParams.IsTargetClickable);

            if (_target != null)
            {
                PointAtTarget(visualComponentParams.TextAnchor);
            }
            else
            {
                PlaceOnScreen(visualComponentParams.TextAnchor);
            }

            // Without a tap on the screen the background still takes the touches, so only the
            // buttons of the step lead on.
            _background.interactable = buttonParams.IsTapScreen;
            _tapScreenView.gameObject.SetActive(buttonParams.IsTapScreen);

            _nextButton.gameObject.SetActive(!string.IsNullOrEmpty(buttonParams.ButtonText));
            _nextButtonText.text = buttonParams.ButtonText;
            _nextButtonTitle.gameObject.SetActive(!string.IsNullOrEmpty(buttonParams.Title));
            _nextButtonTitle.text = buttonParams.Title;

            var buttonTransform = (RectTransform) _nextButton.transform;
            buttonTransform.anchoredPosition = new Vector2(buttonTransform.anchoredPosition.x,
                EnumUtils.GetAttribute<TutorialNextStepButtonVerticalPositionAttribute>(buttonParams.Position).Position);
        }

        /// <summary>
        /// A step with only the way on: no text, no target.
        /// </summary>
        public void VisualizeStep(TutorialButtonParams buttonParams)
        {
            VisualizeStep(new TutorialVisualComponentParams(string.Empty, TextAnchor.MiddleCenter, true, null, buttonParams));
        }

        /// <summary>
        /// The side a TextAnchor names, as -1, 0 or 1 on each axis: LowerLeft gives (-1, -1) and
        /// UpperCenter gives (0, 1).
        /// </summary>
        private static Vector2 GetSide(TextAnchor textAnchor)
        {
            return new Vector2((int) textAnchor % 3 - 1, 1 - (int) textAnchor / 3);
        }

        private void PointAtTarget(TextAnchor textAnchor)
        {
            var side = GetSide(textAnchor);
            var targetRect = _target.rect;

            Cover(_highlight);
            Cover((RectTransform) _targetButton.transform);

            // The arrow sits on the target's edge or corner on the text's side and points back at
            // the target.
            var edge = targetRect.min + Vector2.Scale(targetRect.size, new Vector2(0.5f + side.x / 2, 0.5f + side.y / 2));
            _arrow.position = _target.TransformPoint(edge);

            var direction = side.y > 0
                ? (side.x > 0 ? TutorialArrowDirection.BottomLeft : TutorialArrowDirection.BottomRight)
                : (side.x > 0 ? TutorialArrowDirection.TopLeft : TutorialArrowDirection.TopRight);
            _arrow.localEulerAngles = new Vector3(0, 0, EnumUtils.GetAttribute<TutorialArrowAngleAttribute>(direction).Angle);

            // The text lies past the arrow and grows away from the target.
            var bubble = (RectTransform) _trainer.transform;
            bubble.pivot = new Vector2(0.5f - side.x / 2, 0.5f - side.y / 2);
            bubble.position = (Vector2) _arrow.position + Vector2.Scale(side, _arrow.rect.size);
        }

        private void PlaceOnScreen(TextAnchor textAnchor)
        {
            var side = GetSide(textAnchor);
            var bubble = (RectTransform) _trainer.transform;
            var anchor = new Vector2(0.5f + side.x / 2, 0.5f + side.y / 2);

            bubble.anchorMin = anchor;
            bubble.anchorMax = anchor;
            bubble.pivot = anchor;
            bubble.anchoredPosition = Vector2.zero;
        }

        private void Cover(RectTransform cover)
        {
            cover.pivot = _target.pivot;
            cover.position = _target.position;
            cover.sizeDelta = _target.rect.size;
        }

        private void OnNextStepClicked()
        {
            gameObject.SetActive(false);
            ButtonClicked.SafeInvoke();
        }

        /// <summary>
        /// The tap landed on the cover over the target, so the target is handed the click as well
        /// and does what a tap on it does.
        /// </summary>
        private void OnTargetClicked(PointerEventData eventData)
        {
            var target = _target;
            OnNextStepClicked();

            var clickHandler = target.GetComponentInChildren<IPointerClickHandler>();
            if (clickHandler != null)
            {
                clickHandler.OnPointerClick(eventData);
            }
        }

        #endregion
    }
}
