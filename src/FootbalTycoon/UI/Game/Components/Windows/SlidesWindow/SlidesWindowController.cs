/*
 * Shows a narrative slide popup with a random picture and a typewriter text reveal. A model change
 * hides the buttons and collapses the mask. It then fills the text by slide type and copies it
 * into a hidden measuring text. After a short delay, ShowWindow animates the mask open to fit that
 * measured height. The ShowText coroutine then reveals characters one by one with a sound, and
 * finally the OK button appears, plus Cancel for Slide2. Result records which of the two buttons
 * closed the window.
 */
using DG.Tweening;
using FootbalTycoon.Enums;
using FootbalTycoon.UI.Components;
using FootbalTycoon.UI.Game;
using SyroLio.Core;
using SyroLio.UI;
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace FootbalTycoon.UI.Game.Components.Windows.SlidesWindow
{
    public class SlidesWindowController : PopUpWindowControllerWithModel<SlidesWindowModel>
    {
        /// <summary>
        /// Set to true by OK and false by Cancel just before Close; it keeps its last value
        /// otherwise.
        /// </summary>
        public bool Result;
        [SerializeField]
        private TextMeshProUGUI _text;
        [SerializeField]
        private TextMeshProUGUI _tempText;
        [SerializeField]
        private Image _image;
        [SerializeField]
        private ExtendedButton _okButton;
        [SerializeField]
        private TextMeshProUGUI _okButtonText;
        [SerializeField]
        private ExtendedButton _cancelButton;
        [SerializeField]
        private TextMeshProUGUI _cancelButtonText;
        [SerializeField]
        private RectTransform _mask;
        [SerializeField]
        private Image tshirtSlide3;
        [SerializeField]
        private Image tshirtSlide4;
        [SerializeField]
        private Image tshirtSlide10;
        /// <summary>
        /// Upper limit on the mask height; _heightDif is padding added to the measured text height.
        /// Text 80 high gives 96; text 120 high gives 136, which is capped to 122.
        /// </summary>
        private float _maxHeight = 122;
        private float _heightDif = 16;

        /// <summary>
        /// The slide's resource name is appended to this prefix to get the folder whose sprites are
        /// loaded.
        /// </summary>
        private const string kSpritesPathFormat = "NonFunctioning{0}";

        protected override void OnStart()
        {
            base.OnStart();
            _okButton.PointerClick.AddListener(OnOkButtonClicked);
            _cancelButton.PointerClick.AddListener(OnCancelButtonClicked);
            // Starts with no characters visible and the mask at zero width, so nothing shows
            // before the opening animation.
            _text.maxVisibleCharacters = 0;
            _mask.sizeDelta = new Vector2(0, 2);
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();
            _okButton.PointerClick.RemoveListener(OnOkButtonClicked);
            _cancelButton.PointerClick.RemoveListener(OnCancelButtonClicked);
        }

        protected override void OnPopUpWindowModelChanged(SlidesWindowModel model)
        {
            _okButton.gameObject.SetActive(false);
            _cancelButton.gameObject.SetActive(false);

            // Random.Range with ints excludes the upper bound, so any sprite in the folder can be
            // picked.
            Sprite[] sprites = Resources.LoadAll<Sprite>(string.Format(kSpritesPathFormat, model.Type.GetResourceName()));
            _image.sprite = sprites[Random.Range(0, sprites.Length)];
            // These resets are needed because the same window can be reused for another model,
            // which would otherwise keep the last mask size and jersey images.
            _mask.sizeDelta = new Vector2(0, 2);
            tshirtSlide3.gameObject.SetActive(false);
            tshirtSlide4.gameObject.SetActive(false);
            tshirtSlide10.gameObject.SetActive(false);

            switch (model.Type)
            {
                case Enums.NonFunctioningSlide.Slide1:
                    _text.text = GetText(model.Type);
                    _okButtonText.text = AppConfig.Texts.NonFunctioningSlideWindows.ButtonTextOk;
                    break;
                case Enums.NonFunctioningSlide.Slide2:
                    _text.text = GetText(model.Type);
                    _okButtonText.text = AppConfig.Texts.NonFunctioningSlideWindows.ButtonTextTransferMarket;
                    _cancelButtonText.text = AppConfig.Texts.NonFunctioningSlideWindows.ButtonTextFireCoach;
                    break;
                case Enums.NonFunctioningSlide.Slide3:
                    _text.text = GetText(model.Type);
                    tshirtSlide3.gameObject.SetActive(true);
                    // The jersey image is tinted with the team's back colour, looked up by index
                    // in the configured jersey colours.
                    tshirtSlide3.color = AppConfig.Colors.JerseyColors[model.Team.Jersey.BackColor.ColorIndex];
                    _okButtonText.text = AppConfig.Texts.NonFunctioningSlideWindows.ButtonTextOk;
                    break;
                case Enums.NonFunctioningSlide.Slide4:
                    _text.text = string.Format(GetText(model.Type), model.Player.FirstName);
                    tshirtSlide4.gameObject.SetActive(true);
                    tshirtSlide4.color = AppConfig.Colors.JerseyColors[model.Team.Jersey.BackColor.ColorIndex];
                    _okButtonText.text = AppConfig.Texts.NonFunctioningSlideWindows.ButtonTextOk;
                    break;
                case Enums.NonFunctioningSlide.Slide5:
                    string text = AppConfig.Texts.NonFunctioningSlideWindows.Slide5Text;
                    string greeting = AppConfig.Texts.NonFunctioningSlideWindows.Slide5Greetings[Random.Range(0, AppConfig.Texts.NonFunctioningSlideWindows.Slide5Greetings.Length)];
                    string activation = string.Empty;
                    // The activation chooses the second half of the message and the OK label; any
                    // other value leaves activation empty and the OK label unchanged.
                    switch (model.Activation)
                    {
                        case Enums.FiveSlideActivation.Activation1:
                            activation = string.Format(AppConfig.Texts.NonFunctioningSlideWindows.Slide5Activation1,
                                model.Player.ShortenedFullName);
                            _okButtonText.text = AppConfig.Texts.NonFunctioningSlideWindows.ButtonTextTeamMangment;
                            break;
                        case Enums.FiveSlideActivation.Activation2:
                            string refereeInsult = AppConfig.Texts.NonFunctioningSlideWindows.Slide5Ref[Random.Range(0, AppConfig.Texts.NonFunctioningSlideWindows.Slide5Ref.Length)];
                            activation = string.Format(AppConfig.Texts.NonFunctioningSlideWindows.Slide5Activation2, refereeInsult,
                                model.Player.ShortenedFullName);
                            _okButtonText.text = AppConfig.Texts.NonFunctioningSlideWindows.ButtonTextTeamMangment;
                            break;
                        case Enums.FiveSlideActivation.Activation3:
                            activation = string.Format(AppConfig.Texts.NonFunctioningSlideWindows.Slide5Activation3,
                                model.User.Name);
                            _okButtonText.text = AppConfig.Texts.NonFunctioningSlideWindows.ButtonTextFunds;
                            break;
                    }
                    // The greeting fills the first slot of the Slide5 format and the activation
                    // line fills the second.
                    _text.text = string.Format(text, greeting, activation);
                    break;
                case Enums.NonFunctioningSlide.Slide6:
                    _text.text = GetText(model.Type);
                    _okButtonText.text = AppConfig.Texts.NonFunctioningSlideWindows.ButtonTextOk;
                    break;
                case Enums.NonFunctioningSlide.Slide7:
                    _text.text = string.Format(GetText(model.Type), model.Player.ShortenedFullName);
                    _okButtonText.text = AppConfig.Texts.NonFunctioningSlideWindows.ButtonTextOk;
                    break;
                case Enums.NonFunctioningSlide.Slide8:
                    _text.text = GetText(model.Type);
                    _okButtonText.text = AppConfig.Texts.NonFunctioningSlideWindows.ButtonTextTransferMarket;
                    break;
                case Enums.NonFunctioningSlide.Slide9:
                    // Slide9 takes its text and button label from tables keyed by the model's
                    // division.
                    _text.text = AppConfig.Texts.NonFunctioningSlideWindows.Slide9Texts[model.DivisionType];
                    _okButtonText.text = AppConfig.Texts.NonFunctioningSlideWindows.Slide9Buttons[model.DivisionType];
                    break;
                case Enums.NonFunctioningSlide.Slide10:
                    _text.text = string.Format(GetText(model.Type), model.Player.FirstName);
                    tshirtSlide10.gameObject.SetActive(true);
                    tshirtSlide10.color = AppConfig.Colors.JerseyColors[model.Team.Jersey.BackColor.ColorIndex];
                    _okButtonText.text = AppConfig.Texts.NonFunctioningSlideWindows.ButtonTextGameOver;
                    break;
                default:
                    // Unlisted slide types get random text but keep whatever OK label the previous
                    // slide set.
                    _text.text = GetText(model.Type);
                    break;
            }
            // The hidden copy holds the full text so ShowWindow can read its laid-out height while
            // _text shows no characters.
            _tempText.text = _text.text;

            // The 0.1 second delay lets the new text lay out before ShowWindow reads the measured
            // height.
            DOVirtual.DelayedCall(0.1f, ShowWindow).Play();
        }

        private void ShowWindow()
        {
            Debug.Log(_tempText.rectTransform.sizeDelta.y);
            float textH = _tempText.rectTransform.sizeDelta.y;
            float targetH = textH + _heightDif;
            Sequence sequence = DOTween.Sequence();
            float duration = 0.5f;
            // Two 0.5 second steps: the mask first widens to 362 at height 2, then grows to the
            // capped target height; the text reveal starts only after both steps end.
            sequence.
                Append(_mask.DOSizeDelta(new Vector2(362, 2), duration)).
                Append(_mask.DOSizeDelta(new Vector2(362, targetH > _maxHeight ? _maxHeight : targetH), duration)).
                AppendCallback(OnAnimationFinished).
                Play();
        }

        /// <summary>
        /// Each slide type has several text variants, and one is picked at random.
        /// </summary>
        private string GetText(Enums.NonFunctioningSlide type)
        {
            string[] texts = type.GetSlideText();
            return texts[Random.Range(0, texts.Length)];
        }

        /// <summary>
        /// Left empty, so the hardware back key does nothing and only OK or Cancel can close the
        /// slide.
        /// </summary>
        protected override void OnAndroidBackButtonDown()
        {
            
        }

        private void OnOkButtonClicked()
        {
            MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.OkButtonClick);
            Result = true;
            Close();
        }

        private void OnCancelButtonClicked()
        {
            MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.OkButtonClick);
            Result = false;
            Close();
        }

        private void OnAnimationFinished()
        {
            StartCoroutine(ShowText());
        }

        /// <summary>
        /// Each pass reveals one more character and then waits 0.05 seconds. For "Hi you" (6
        /// characters) it takes 6 passes, 5 waits (0.25 seconds) and 5 sounds, because spaces and
        /// newlines make no sound.
        /// </summary>
        private IEnumerator ShowText()
        {
            var totalVisibleCharacters = _text.textInfo.characterCount;
            var counter = 1;

            while (true)
            {
                // The character count is read again each pass, because the text info may update
                // after the coroutine starts.
                totalVisibleCharacters = _text.textInfo.characterCount;
                _text.maxVisibleCharacters = counter;
                if (_text.text[counter - 1] != ' ' && _text.text[counter - 1] != '\n')
                {
                    MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.SlideCharacter);
                }
                
                if (counter >= totalVisibleCharacters)
                {
                    Debug.Log(_text.rectTransform.sizeDelta.y);
                    OnShowTextFinished();
                    break;
                }

                counter += 1;
                yield return new WaitForSeconds(0.05f);
            }
        }

        /// <summary>
        /// The y position is kept. For Slide2 the OK button moves to x -100 so the Cancel button
        /// can sit beside it; for every other slide OK is centred at x 0 and Cancel stays hidden.
        /// </summary>
        private void OnShowTextFinished()
        {
            _okButton.gameObject.SetActive(true);

            Vector2 okButtonPosition = ((RectTransform)_okButton.transform).anchoredPosition;
            if (PopUpWindowModel.Type == Enums.NonFunctioningSlide.Slide2)
            {
                ((RectTransform)_okButton.transform).anchoredPosition = new Vector2(-100, okButtonPosition.y);
                _cancelButton.gameObject.SetActive(true);
            }
            else
            {
                ((RectTransform)_okButton.transform).anchoredPosition = new Vector2(0, okButtonPosition.y);
                _cancelButton.gameObject.SetActive(false);
            }
        }
    }
}
