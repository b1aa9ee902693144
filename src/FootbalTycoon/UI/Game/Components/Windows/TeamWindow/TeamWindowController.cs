/*
 * Runs the squad window's two tabs over one TeamWindowModel. OnPopUpWindowModelChanged redraws the
 * caption, the player table, the coach, the selected player's card and the chemistry panel
 * whenever the model is flagged changed, and every action ends by flagging it again. Actions that
 * change the squad (replace, reserve, sell, coach swap, training, formation) go through
 * OnTeamChanged, which saves the team and user, rebuilds the player rows and triggers that redraw.
 * Sub-windows are kept in fields, and their handlers are detached when they fire and again in
 * OnReleaseResources. Cell clicks are wired as table cells become visible and unwired when the
 * window closes.
 */
using System;
using System.Collections.Generic;
using FootbalTycoon.Domain;
using FootbalTycoon.Enums;
using FootbalTycoon.Services;
using FootbalTycoon.UI.Components;
using FootbalTycoon.UI.Components.Table;
using FootbalTycoon.UI.Game.Components.PopUps.ConfirmationPopUp;
using FootbalTycoon.UI.Game.Components.Windows.IndividualTrainingMiniGameWindow;
using FootbalTycoon.UI.Game.Components.Windows.ReplaceWindow;
using FootbalTycoon.UI.Game.Components.Windows.TeamWindow.TeamPlayersListTab.PlayersTable;
using FootbalTycoon.UI.Game.Components.Windows.TransferMarketWindow;
using LinqTools;
using SyroLio.Core;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace FootbalTycoon.UI.Game.Components.Windows.TeamWindow
{
    /// <summary>
    /// Squad management in two tabs: the players list with the selected player's card (sell,
    /// replace, move to reserve, individual training) and the coach, and the line-up's formation
    /// and chemistry.
    /// </summary>
    public sealed class TeamWindowController : PopUpWindowControllerWithModel<TeamWindowModel>
    {
        /// <summary>
        /// These are the only values _tabIndex takes. ShowTab activates the tab object whose
        /// constant matches, and TabIndexChanged reports the same value.
        /// </summary>
        public const int kPlayersTabIndex = 0;
        public const int kChemistryTabIndex = 1;

        #region Fields

        [SerializeField] private TextMeshProUGUI _caption;
        [SerializeField] private ExtendedButton _backButton;
        [SerializeField] private TextMeshProUGUI _backButtonText;
        [SerializeField] private ExtendedButton _playersTabButton;
        [SerializeField] private ExtendedButton _chemistryTabButton;
        [SerializeField] private GameObject _playersTab;
        [SerializeField] private GameObject _chemistryTab;

        [SerializeField] private TextMeshProUGUI _tableCaption;
        [SerializeField] private TextMeshProUGUI _positionCaption;
        [SerializeField] private TextMeshProUGUI _nameCaption;
        [SerializeField] private TextMeshProUGUI _ageCaption;
        [SerializeField] private TextMeshProUGUI _ratingCaption;
        [SerializeField] private TextMeshProUGUI _fitnessCaption;
        [SerializeField] private Table _table;
        [SerializeField] private ExtendedButton _addPlayerButton;
        [SerializeField] private TextMeshProUGUI _addPlayerButtonText;

        [SerializeField] private TextMeshProUGUI _coachCaption;
        [SerializeField] private TextMeshProUGUI _coachName;
        [SerializeField] private ExtendedButton _replaceCoachButton;

        [SerializeField] private GameObject _playerCard;
        [SerializeField] private TextMeshProUGUI _playerName;
        [SerializeField] private TextMeshProUGUI _playerRole;
        [SerializeField] private TextMeshProUGUI _playerAge;
        [SerializeField] private TextMeshProUGUI _playerFitness;
        [SerializeField] private TextMeshProUGUI _playerNationality;
        [SerializeField] private TextMeshProUGUI _playerPersonality;
        [SerializeField] private TextMeshProUGUI _playerSeasonWage;
        [SerializeField] private TextMeshProUGUI _playerSellPrice;
        [SerializeField] private ExtendedButton _sellButton;
        [SerializeField] private TextMeshProUGUI _sellButtonText;
        [SerializeField] private ExtendedButton _replaceButton;
        [SerializeField] private TextMeshProUGUI _replaceButtonText;
        [SerializeField] private ExtendedButton _reserveButton;
        [SerializeField] private ExtendedButton _trainingButton;

        [SerializeField] private TextMeshProUGUI _formation;
        [SerializeField] private ExtendedButton _previousFormationButton;
        [SerializeField] private ExtendedButton _nextFormationButton;
        [SerializeField] private TextMeshProUGUI _chemistrySliderCaption;
        [SerializeField] private TextMeshProUGUI _chemistrySliderHint;
        [SerializeField] private Slider _chemistrySlider;
        [SerializeField] private TextMeshProUGUI _chemistryBonus;
        [SerializeField] private TextMeshProUGUI _personalityHelpCaption;
        [SerializeField] private TextMeshProUGUI _countryHelpCaption;
        [SerializeField] private Image[] _chemistryLines;

        /// <summary>
        /// Holds whichever confirmation is open and is set back to null by each confirmation
        /// handler. The field doesn't record which of the three handlers is attached, so
        /// OnReleaseResources removes all three.
        /// </summary>
        private PopUpWindowContainer _confirmationWindow;
        /// <summary>
        /// Kept so OnReleaseResources can detach OnReplaceWindowClosed if this window is released
        /// while a replace window is still open.
        /// </summary>
        private PopUpWindowContainer _replaceWindow;
        /// <summary>
        /// Set only while the training mini-game runs, so its finished handler can be detached on
        /// release.
        /// </summary>
        private IndividualTrainingMiniGameWindowController _trainingWindow;
        /// <summary>
        /// Written only by ShowTab; read by OnPopUpWindowModelChanged to pick the players or
        /// chemistry caption.
        /// </summary>
        private int _tabIndex;

        #endregion

        /// <summary>
        /// Raised with the new tab index whenever a tab is shown.
        /// </summary>
        public event Action<int> TabIndexChanged;

        public int TabIndex => _tabIndex;

        public Table Table => _table;

        /// <summary>
        /// The as-cast yields null if the tab object's transform is not a RectTransform.
        /// </summary>
        public RectTransform Chemistry => _chemistryTab.transform as RectTransform;

        protected override void OnStart()
        {
            base.OnStart();

            // Captions are static texts set once at start; values that depend on the model are
            // written in OnPopUpWindowModelChanged.
            _backButtonText.text = AppConfig.Texts.TeamScreen.BackButton;
            _tableCaption.text = AppConfig.Texts.TeamScreen.TableCaption;
            _positionCaption.text = AppConfig.Texts.TeamScreen.PositionCaption;
            _nameCaption.text = AppConfig.Texts.TeamScreen.NameCaption;
            _ageCaption.text = AppConfig.Texts.TeamScreen.AgeCaption;
            _ratingCaption.text = AppConfig.Texts.TeamScreen.RatingCaption;
            _fitnessCaption.text = AppConfig.Texts.TeamScreen.FitnessCaption;
            _addPlayerButtonText.text = AppConfig.Texts.TeamScreen.PurchaseCaption;
            _coachCaption.text = AppConfig.Texts.TeamScreen.CoachName;
            _sellButtonText.text = AppConfig.Texts.PlayerInfoWindow.SellButton;
            _replaceButtonText.text = AppConfig.Texts.PlayerInfoWindow.ScoutNewButton;
            _chemistrySliderCaption.text = AppConfig.Texts.TeamScreen.ChemistrySliderCaption;
            _chemistrySliderHint.text = AppConfig.Texts.TeamScreen.ChemistrySliderHint;
            _personalityHelpCaption.text = AppConfig.Texts.TeamScreen.PersonalityHelpCaption;
            _countryHelpCaption.text = AppConfig.Texts.TeamScreen.CountryHelpCaption;

            // Every listener added here has a matching RemoveListener in OnReleaseResources; a new
            // button needs both.
            _backButton.PointerClick.AddListener(OnBackButtonClicked);
            _playersTabButton.PointerClick.AddListener(OnPlayersTabButtonClicked);
            _chemistryTabButton.PointerClick.AddListener(OnChemistryTabButtonClicked);
            _addPlayerButton.PointerClick.AddListener(OnAddPlayerButtonClicked);
            _replaceCoachButton.PointerClick.AddListener(OnReplaceCoachButtonClicked);
            _sellButton.PointerClick.AddListener(OnSellButtonClicked);
            _replaceButton.PointerClick.AddListener(OnReplaceButtonClicked);
            _reserveButton.PointerClick.AddListener(OnReserveButtonClicked);
            _trainingButton.PointerClick.AddListener(OnTrainingButtonClicked);
            _previousFormationButton.PointerClick.AddListener(OnPreviousFormationButtonClicked);
            _nextFormationButton.PointerClick.AddListener(OnNextFormationButtonClicked);

            // Slide 7 opens the window on its player's training offer.
            if (PopUpWindowModel != null && PopUpWindowModel.IsIndividualTraining && PopUpWindowModel.Player != null &&
                !PopUpWindowModel.Player.IsTrainingDone)
            {
                // The offer opens only when the model asks for training, a player is set and that
                // player hasn't trained yet. The first two checks keep a missing model or player
                // from being dereferenced.
                ShowIndividualTrainingOffer();
            }
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();

            _backButton.PointerClick.RemoveListener(OnBackButtonClicked);
            _playersTabButton.PointerClick.RemoveListener(OnPlayersTabButtonClicked);
            _chemistryTabButton.PointerClick.RemoveListener(OnChemistryTabButtonClicked);
            _addPlayerButton.PointerClick.RemoveListener(OnAddPlayerButtonClicked);
            _replaceCoachButton.PointerClick.RemoveListener(OnReplaceCoachButtonClicked);
            _sellButton.PointerClick.RemoveListener(OnSellButtonClicked);
            _replaceButton.PointerClick.RemoveListener(OnReplaceButtonClicked);
            _reserveButton.PointerClick.RemoveListener(OnReserveButtonClicked);
            _trainingButton.PointerClick.RemoveListener(OnTrainingButtonClicked);
            _previousFormationButton.PointerClick.RemoveListener(OnPreviousFormationButtonClicked);
            _nextFormationButton.PointerClick.RemoveListener(OnNextFormationButtonClicked);

            // A confirmation may still be open when the window is released, so its handler is
            // detached here instead of waiting for it to close.
            if (_confirmationWindow != null)
            {
                _confirmationWindow.Closed -= OnSellConfirmationClosed;
                _confirmationWindow.Closed -= OnCoachConfirmationClosed;
                _confirmationWindow.Closed -= OnTrainingConfirmationClosed;
            }

            if (_replaceWindow != null)
            {
                _replaceWindow.Closed -= OnReplaceWindowClosed;
            }

            if (_trainingWindow != null)
            {
                _trainingWindow.OnFinished_Event -= OnIndividualTrainingFinished;
            }
        }

        protected override void OnPopUpStart(object[] args)
        {
            base.OnPopUpStart(args);

            // Each opening starts on the players tab. The cell-visibility handler added here is
            // removed in OnClosed, so the two must stay paired or handlers pile up across
            // openings.
            _table.CellsBecameVisible += OnTableCellsBecameVisible;
            ShowTab(kPlayersTabIndex);
        }

        protected override void OnClosed()
        {
            base.OnClosed();

            // Visible cells still carry OnPlayerSelected from OnTableCellsBecameVisible; it is
            // removed before the model is dropped so old cells cannot select into this window.
            foreach (var cell in _table.GetVisibleViewsList())
            {
                cell.Clicked -= OnPlayerSelected;
            }

            _table.CellsBecameVisible -= OnTableCellsBecameVisible;
            // Clearing the model and reloading empties the table after close; the next redraw
            // builds a new TableModel.
            _table.Model = null;
            _table.ReloadTable();
        }

        protected override void OnPopUpWindowModelChanged(TeamWindowModel model)
        {
            // The caption depends on _tabIndex, which is why ShowTab flags the model after
            // switching.
            _caption.text = _tabIndex == kPlayersTabIndex
                ? string.Format(AppConfig.Texts.TeamScreen.TeamPlayerListCaptionFormat, model.Team.Name)
                : string.Format(AppConfig.Texts.TeamScreen.TeamChemistryCaptionFormat, model.Team.Name);
            // A new TableModel over PlayersDataProvider is built on every redraw. Any change
            // flagged on the model, even a tab switch, rebuilds the rows.
            _table.Model = new TableModel(model.PlayersDataProvider, 1, typeof(PlayerCompositeCell));
            // A team without a coach shows an empty name.
            _coachName.text = model.Team.Coach != null ? model.Team.Coach.Name : string.Empty;

            UpdatePlayerCard(model.Player);
            UpdateChemistry(model);
        }

        private void UpdatePlayerCard(Player player)
        {
            // With no player selected the card and all four action buttons are hidden. With a
            // player, Reserve is hidden for players already in reserve and Training is hidden once
            // IsTrainingDone is set.
            _playerCard.SetActive(player != null);
            _sellButton.gameObject.SetActive(player != null);
            _replaceButton.gameObject.SetActive(player != null);
            _reserveButton.gameObject.SetActive(player != null && player.TeamPosition != TeamPosition.Reserve);
            _trainingButton.gameObject.SetActive(player != null && !player.IsTrainingDone);
            if (player == null)
            {
                return;
            }

            _playerName.text = player.FullName;
            // Each card line joins its caption and value with a space. Nationality and personality
            // also show their chemistry group through the ChemistryGroup format with the type's
            // sub-type.
            _playerRole.text = string.Format("{0} {1}", AppConfig.Texts.PlayerInfoWindow.RoleCaption, player.Role.GetRoleName());
            _playerAge.text = string.Format("{0} {1}", AppConfig.Texts.PlayerInfoWindow.AgeCaption, player.CurrentAge);
            // Fitness is truncated to a whole number, as in the table rows.
            _playerFitness.text = string.Format("{0} {1}", AppConfig.Texts.PlayerInfoWindow.FitnessCaption, (int)player.CurrentFitness);
            _playerNationality.text = string.Format("{0} {1} ({2})", AppConfig.Texts.PlayerInfoWindow.NationalityCaption,
                player.CountryType.GetCountryName(), string.Format(AppConfig.Texts.TeamScreen.ChemistryGroup, player.CountryType.GetSubType()));
            _playerPersonality.text = string.Format("{0} ({1})", player.PersonalityType.GetPersonalityName(),
                string.Format(AppConfig.Texts.TeamScreen.ChemistryGroup, player.PersonalityType.GetSubType()));
            _playerSeasonWage.text = string.Format("{0} {1}", AppConfig.Texts.PlayerInfoWindow.SeasonWageCaption,
                FormatFunds(player.GetSeasonWage()));
            // The sell price shown here is the same figure the sell confirmation quotes.
            _playerSellPrice.text = string.Format("{0} {1}", AppConfig.Texts.PlayerInfoWindow.SellPriceCaption,
                FormatFunds(GetSellPrice(player)));
        }

        private void UpdateChemistry(TeamWindowModel model)
        {
            _formation.text = model.Team.Formation.ToString();
            // The 0 to 1 range matches ChemistryBonus as a fraction, so the bonus is set directly
            // as the slider value.
            _chemistrySlider.minValue = 0;
            _chemistrySlider.maxValue = 1;
            _chemistrySlider.value = model.ChemistryBonus;
            // The percentage is truncated, not rounded: a bonus of 0.734 gives 73.
            _chemistryBonus.text = string.Format(AppConfig.Texts.PercentageFormat, (int)(model.ChemistryBonus * 100));

            // Red is no match, yellow one shared group, green both.
            for (int i = 0; i < _chemistryLines.Length; i++)
            {
                // Only as many line images as there are connections are shown. With 10 images and
                // 7 connections, images 0 to 6 are coloured and 7 to 9 hidden; connections beyond
                // the image count get no line.
                _chemistryLines[i].gameObject.SetActive(i < model.ChemistryConnections.Count);
                if (i < model.ChemistryConnections.Count)
                {
                    var type = model.ChemistryConnections[i].GetConnectionType();
                    _chemistryLines[i].color = type == ChemistryConnectionStrengthType.FullMatch
                        ? AppConfig.Colors.PositiveSatisfactionColor
                        : type == ChemistryConnectionStrengthType.SemiMatch
                            ? AppConfig.Colors.NeutralFundsColor
                            : AppConfig.Colors.NegativeSatisfactionColor;
                }
            }
        }

        private void ShowTab(int index)
        {
            // _tabIndex is set before the model is flagged so the redraw picks the matching
            // caption. The null check covers tab switches before a model is assigned.
            _tabIndex = index;
            _playersTab.SetActive(index == kPlayersTabIndex);
            _chemistryTab.SetActive(index == kChemistryTabIndex);
            if (PopUpWindowModel != null)
            {
                PopUpWindowModel.SetChanged();
            }

            // Raised last, after both tab objects are switched and the redraw is requested.
            ActionUtils.SafeInvoke(TabIndexChanged, index);
        }

        /// <summary>
        /// Rebuilds the rows after the squad changed and saves the team and the money.
        /// </summary>
        private void OnTeamChanged()
        {
            // Team and user are saved first. UpdatePlayers then refreshes the rows the new
            // TableModel reads, and SetChanged triggers the redraw that shows them.
            PopUpWindowModel.Team.Save();
            PopUpWindowModel.User.Save();
            PopUpWindowModel.UpdatePlayers();
            PopUpWindowModel.SetChanged();
        }

        private static long GetSellPrice(Player player)
        {
            // Price minus one season's wage: a price of 1,500,000 with a wage of 300,000 gives
            // 1,200,000.
            return player.GetPrice() - player.GetSeasonWage();
        }

        private static string FormatFunds(long amount)
        {
            // Adds thousand separators before applying FundsFormat; used for wage, sell price and
            // training cost.
            return string.Format(AppConfig.Texts.FundsFormat, UIService.FormatNumberWithThousandSeparator(amount));
        }

        private void ShowConfirmation(string caption, string text, string yesText, string noText,
            Action<PopUpWindowController> closed)
        {
            // The popup is kept in _confirmationWindow and closed is attached. Each handler passed
            // here must detach itself and clear the field when it runs.
            _confirmationWindow = MonoSingleton<PopUpController>.Instance.CreatePopUp<CustomConfirmationPopUpWindowController>(
                caption, text, yesText, noText);
            _confirmationWindow.Closed += closed;
        }

        private void ShowIndividualTrainingOffer()
        {
            var player = PopUpWindowModel.Player;
            // The text gets the user's name, the player's name, the current and reachable fitness
            // (both truncated) and the training cost. The accept and cancel captions are the ones
            // used by the sell popup.
            ShowConfirmation(player.FullName,
                string.Format(AppConfig.Texts.PlayerInfoWindow.IndividualTrainingText, PopUpWindowModel.User.Name,
                    player.FullName, (int)player.CurrentFitness,
                    (int)IndividualTrainingMiniGameWindowController.GetPossibleFitness(player),
                    FormatFunds(IndividualTrainingMiniGameWindowController.GetTrainingCost(player))),
                AppConfig.Texts.PlayerSellPopUp.AcceptButton, AppConfig.Texts.PlayerSellPopUp.CancelButton,
                OnTrainingConfirmationClosed);
        }

        #region Handlers

        private void OnTableCellsBecameVisible(IEnumerable<TableCell> cells)
        {
            foreach (var cell in cells.Cast<PlayerCellController>())
            {
                // Removing before adding keeps exactly one subscription per cell when a recycled
                // cell becomes visible again.
                cell.Clicked -= OnPlayerSelected;
                cell.Clicked += OnPlayerSelected;
            }
        }

        private void OnPlayerSelected(TableCell cell)
        {
            MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.ButtonClick);

            // The selected player comes from the clicked cell's model. UpdatePlayers runs before
            // SetChanged, as in OnTeamChanged, but nothing is saved because the squad itself
            // hasn't changed.
            PopUpWindowModel.Player = (cell as PlayerCellController).CellModel.Player;
            PopUpWindowModel.UpdatePlayers();
            PopUpWindowModel.SetChanged();
        }

        private void OnBackButtonClicked()
        {
            MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.OkButtonClick);
            Close();
        }

        private void OnPlayersTabButtonClicked()
        {
            MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.ButtonClick);
            ShowTab(kPlayersTabIndex);
        }

        private void OnChemistryTabButtonClicked()
        {
            MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.ButtonClick);
            ShowTab(kChemistryTabIndex);
        }

        /// <summary>
        /// An open line-up place is filled from the substitutes and reserves; with a full line-up
        /// or nobody to move up, new players come from the transfer market.
        /// </summary>
        private void OnAddPlayerButtonClicked()
        {
            MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.ButtonClick);

            var team = PopUpWindowModel.Team;
            // Example: 10 players in TeamPlayers, 14 in Players and the team not full opens the
            // replace window for a Main place with no player passed. If every player were already
            // in TeamPlayers, the counts would match and the market would open instead.
            if (!team.IsTeamFull && team.Players.Count > team.TeamPlayers.Count)
            {
                _replaceWindow = MonoSingleton<PopUpController>.Instance.CreatePopUpWithModel<ReplaceWindowController>(
                    ReplaceWindowModel.CreateReplaceWindowModel(null, team, TeamPosition.Main));
                _replaceWindow.Closed += OnReplaceWindowClosed;
            }
            else
            {
                MonoSingleton<PopUpController>.Instance.CreateOverlayWindowWithModel<TransferMarketWindowController>(
                    TransferMarketWindowModel.CreateTransferMarketWindowModel(
                        MonoSingleton<AppController>.Instance.Model.TransferMarket, PlayerRole.None, PlayerRole.None));
            }
        }

        private void OnReplaceButtonClicked()
        {
            MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.ButtonClick);

            var player = PopUpWindowModel.Player;
            // The selected player's own TeamPosition is the place to fill. The button is hidden
            // when no player is selected, so Player is set here.
            _replaceWindow = MonoSingleton<PopUpController>.Instance.CreatePopUpWithModel<ReplaceWindowController>(
                ReplaceWindowModel.CreateReplaceWindowModel(player, PopUpWindowModel.Team, player.TeamPosition));
            _replaceWindow.Closed += OnReplaceWindowClosed;
        }

        private void OnReplaceWindowClosed(PopUpWindowController window)
        {
            // OnTeamChanged runs however the replace window was closed, so the team is saved and
            // the rows rebuilt even if nothing was swapped.
            window.Closed -= OnReplaceWindowClosed;
            _replaceWindow = null;
            OnTeamChanged();
        }

        private void OnReserveButtonClicked()
        {
            MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.ButtonClick);
            // The move is done by MainSingletonController, then saved and redrawn; the button is
            // hidden for players already in reserve.
            MonoSingleton<MainSingletonController>.Instance.MoveToReserve(PopUpWindowModel.Player);
            OnTeamChanged();
        }

        private void OnSellButtonClicked()
        {
            MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.ButtonClick);

            var player = PopUpWindowModel.Player;
            ShowConfirmation(string.Format(AppConfig.Texts.PlayerSellPopUp.Caption, player.ShortenedFullName),
                string.Format(AppConfig.Texts.PlayerSellPopUp.Description, player.FullName, FormatFunds(GetSellPrice(player))),
                AppConfig.Texts.PlayerSellPopUp.AcceptButton, AppConfig.Texts.PlayerSellPopUp.CancelButton,
                OnSellConfirmationClosed);
        }

        private void OnSellConfirmationClosed(PopUpWindowController window)
        {
            // Detaching and clearing the field come first, so both answers end the confirmation.
            window.Closed -= OnSellConfirmationClosed;
            _confirmationWindow = null;
            // Declining leaves the squad and money untouched.
            if (!(window as ConfirmationPopUpWindowController).Result)
            {
                return;
            }

            MonoSingleton<MainSingletonController>.Instance.SellPlayer(PopUpWindowModel.Player);
            // Clearing the selection after the sale hides the card and its buttons on the redraw.
            PopUpWindowModel.Player = null;
            OnTeamChanged();
        }

        private void OnReplaceCoachButtonClicked()
        {
            MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.ButtonClick);

            // The replacement price is shown with thousand separators only, without FundsFormat.
            ShowConfirmation(AppConfig.Texts.CoachReplacePopUp.Caption,
                string.Format(AppConfig.Texts.CoachReplacePopUp.OfferText,
                    UIService.FormatNumberWithThousandSeparator(PopUpWindowModel.Team.GetCoachReplacePrice())),
                AppConfig.Texts.CoachReplacePopUp.AcceptButton, AppConfig.Texts.CoachReplacePopUp.CancelButton,
                OnCoachConfirmationClosed);
        }

        private void OnCoachConfirmationClosed(PopUpWindowController window)
        {
            window.Closed -= OnCoachConfirmationClosed;
            _confirmationWindow = null;
            if (!(window as ConfirmationPopUpWindowController).Result)
            {
                return;
            }

            // On accept the coach change is done by MainSingletonController, then saved and
            // redrawn through OnTeamChanged.
            MonoSingleton<MainSingletonController>.Instance.ReplaceCoach();
            OnTeamChanged();
        }

        private void OnTrainingButtonClicked()
        {
            MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.ButtonClick);
            ShowIndividualTrainingOffer();
        }

        /// <summary>
        /// The training is paid when it starts and can be taken once per match.
        /// </summary>
        private void OnTrainingConfirmationClosed(PopUpWindowController window)
        {
            window.Closed -= OnTrainingConfirmationClosed;
            _confirmationWindow = null;
            if (!(window as ConfirmationPopUpWindowController).Result)
            {
                return;
            }

            var player = PopUpWindowModel.Player;
            // The cost is charged and IsTrainingDone is set and saved before the mini-game opens.
            // Nothing here refunds the cost or resets the flag if the game is left, so the offer
            // can't be taken twice.
            UserService.ConsumeMoney(IndividualTrainingMiniGameWindowController.GetTrainingCost(player));
            player.IsTrainingDone = true;
            OnTeamChanged();

            // The run variant of the mini-game is created, and its PopUp is viewed as
            // IndividualTrainingMiniGameWindowController to hook the finished event.
            _trainingWindow = MonoSingleton<PopUpController>.Instance
                .CreatePopUp<IndividualTrainingRunMiniGameWindowController>(player).PopUp as IndividualTrainingMiniGameWindowController;
            _trainingWindow.OnFinished_Event += OnIndividualTrainingFinished;
        }

        private void OnIndividualTrainingFinished(IndividualTrainingMiniGameWindowController window)
        {
            window.OnFinished_Event -= OnIndividualTrainingFinished;
            _trainingWindow = null;
            // The new fitness is applied to the player, and this handler closes the mini-game
            // itself. The team is then flagged changed and saved so the rows show the new value.
            window.Player.CurrentFitness = window.NewFitness;
            window.Close();
            PopUpWindowModel.Team.SetChanged();
            OnTeamChanged();
        }

        private void OnPreviousFormationButtonClicked()
        {
            ChangeFormation(-1);
        }

        private void OnNextFormationButtonClicked()
        {
            ChangeFormation(1);
        }

        /// <summary>
        /// Steps through the formations in enum order, wrapping at both ends.
        /// </summary>
        private void ChangeFormation(int step)
        {
            MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.ButtonClick);

            var formations = EnumUtils.GetValues<FormationType>();
            // Adding Count keeps the dividend non-negative so the index wraps. With four
            // formations, stepping -1 from index 0 gives (0 - 1 + 4) % 4 = 3, the last one;
            // stepping +1 from 3 gives 0.
            var index = (formations.IndexOf(PopUpWindowModel.Team.Formation) + step + formations.Count) % formations.Count;
            PopUpWindowModel.Team.Formation = formations[index];
            // The formation change is saved at once through OnTeamChanged; no confirmation is
            // asked.
            PopUpWindowModel.Team.SetChanged();
            OnTeamChanged();
        }

        #endregion
    }
}
