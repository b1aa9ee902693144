/*
 * Prepares and starts the next match. When the model is applied, the window shows both teams and,
 * if the model has a boost, the boost's name, price and fitness bonus. The boost button only
 * toggles a local choice. Begin charges for the boost only if it is chosen and affordable, then
 * plays the match through the MainSingletonController given in args[0]. After that it closes and
 * opens the result window built from the same match. The Android back button is turned off, so
 * Begin is the only way out.
 */
using FootbalTycoon.Enums;
using FootbalTycoon.Services;
using FootbalTycoon.UI.Components;
using FootbalTycoon.UI.Game.Components.Windows.GameResultWindow;
using SyroLio.Core;
using TMPro;
using UnityEngine;

namespace FootbalTycoon.UI.Game.Components.Windows.GamePreparationWindow
{
    /// <summary>
    /// The last step before a match: the two teams and a pregame boost that can be bought for a
    /// fitness bonus. "Begin Match" pays for a chosen boost, plays the match through the
    /// MainSingletonController given in args[0] and opens its result.
    /// </summary>
    public sealed class GamePreparationWindowController : PopUpWindowControllerWithModel<GamePreparationWindowModel>
    {
        [SerializeField]
        private TextMeshProUGUI _caption;
        [SerializeField]
        private TextMeshProUGUI _versus;
        [SerializeField]
        private GameTeamController _homeTeam;
        [SerializeField]
        private GameTeamController _awayTeam;
        [SerializeField]
        private GameObject _boost;
        [SerializeField]
        private ExtendedButton _boostButton;
        [SerializeField]
        private GameObject _boostSelected;
        [SerializeField]
        private TextMeshProUGUI _boostName;
        [SerializeField]
        private TextMeshProUGUI _priceCaption;
        [SerializeField]
        private TextMeshProUGUI _price;
        [SerializeField]
        private TextMeshProUGUI _fitnessBonusCaption;
        [SerializeField]
        private TextMeshProUGUI _fitnessBonus;
        [SerializeField]
        private ExtendedButton _beginButton;
        [SerializeField]
        private TextMeshProUGUI _beginButtonText;

        /// <summary>
        /// Set from args[0] in OnPopUpStart. Begin uses it to play the match, so the pop-up must be
        /// opened with it as its first argument.
        /// </summary>
        private MainSingletonController _mainSingletonController;
        /// <summary>
        /// Toggled by the boost button and reset whenever a new model is applied. No money moves
        /// until Begin.
        /// </summary>
        private bool _isBoostSelected;

        protected override void OnStart()
        {
            base.OnStart();

            _caption.text = AppConfig.Texts.GamePreparationScreen.Caption;
            _versus.text = AppConfig.Texts.GamePreparationScreen.Versus;
            _priceCaption.text = AppConfig.Texts.GamePreparationScreen.PriceCaption;
            _fitnessBonusCaption.text = AppConfig.Texts.GamePreparationScreen.FitnessBonusCaption;
            _beginButtonText.text = AppConfig.Texts.GamePreparationScreen.Button;

            _boostButton.PointerClick.AddListener(OnBoostButtonClicked);
            _beginButton.PointerClick.AddListener(OnBeginButtonClicked);
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();
            _boostButton.PointerClick.RemoveListener(OnBoostButtonClicked);
            _beginButton.PointerClick.RemoveListener(OnBeginButtonClicked);
        }

        protected override void OnPopUpStart(params object[] args)
        {
            base.OnPopUpStart(args);
            _mainSingletonController = (MainSingletonController) args[0];
            MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.GamePreparation);
        }

        /// <summary>
        /// Setup runs once per applied model rather than on every change, so a later change can't
        /// reset the boost choice. A null model leaves the window as it was.
        /// </summary>
        protected override void OnPopUpWindowModelApplied(GamePreparationWindowModel model)
        {
            base.OnPopUpWindowModelApplied(model);

            if (model == null)
            {
                return;
            }

            _isBoostSelected = false;
            _homeTeam.Model = model.Match.HomeTeam;
            _awayTeam.Model = model.Match.AwayTeam;
            _boost.SetActive(model.HasBoost);
            _boostSelected.SetActive(false);

            if (model.HasBoost)
            {
                _boostName.text = model.Boost.GetBoostName();
                _price.text = string.Format(AppConfig.Texts.FundsFormat,
                    UIService.FormatNumberWithThousandSeparator(model.BoostPrice));
                _fitnessBonus.text = string.Format(AppConfig.Texts.PercentageFormat,
                    Mathf.RoundToInt(model.BoostBonus * 100));
            }
        }

        protected override void OnPopUpWindowModelChanged(GamePreparationWindowModel model)
        {
        }

        /// <summary>
        /// Left empty, so back can't leave the window without playing the match.
        /// </summary>
        protected override void OnAndroidBackButtonDown()
        {
        }

        private void OnBoostButtonClicked()
        {
            MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.ButtonClick);
            _isBoostSelected = !_isBoostSelected;
            _boostSelected.SetActive(_isBoostSelected);
        }

        private void OnBeginButtonClicked()
        {
            // The listener is removed first, so a second tap can't play the match or charge for
            // the boost again.
            _beginButton.PointerClick.RemoveListener(OnBeginButtonClicked);
            MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.GameStart);

            var model = PopUpWindowModel;
            var pregameBonus = 0f;

            // A boost that is chosen but can't be afforded is dropped without notice, and the
            // match is played with a bonus of 0.
            if (_isBoostSelected && UserService.IsEnoughMoneyForPurchase(model.BoostPrice))
            {
                UserService.ConsumeMoney(model.BoostPrice);
                pregameBonus = model.BoostBonus;
            }

            // The match is played before the result model is built, so the result window reads the
            // finished match and the money after the purchase.
            _mainSingletonController.PlayNextMatch(model.Match, pregameBonus);

            Close();
            // The result window is created as a new pop-up after this one closes, passing the
            // current championship round from the app model.
            MonoSingleton<PopUpController>.Instance.CreatePopUpWithModel<GameResultWindowController>(
                GameResultWindowModel.CreateGameResultWindowModel(model.Match, model.User, model.Team, model.Settings,
                    UpdatedAppModel.Instance.Championships.Championship.CurrentRound));
        }
    }
}
