/*
 * Drives the horse-racing popup through selection, race and result. On start it sets every horse's
 * bet to a hundredth of the user's money and gives the horses to the selection view. Picking a
 * horse charges the bet and gives the race its model, and the race's finish gives the result view
 * its model. Declining at selection or accepting the result clears the user's horse-racing offer
 * flag and closes the popup; release unsubscribes all four handlers.
 */
using System.Collections.Generic;
using FootbalTycoon.Domain;
using FootbalTycoon.Services;
using FootbalTycoon.UI.Components;
using FootbalTycoon.UI.Game.Components.PopUps.HorseRacingPopUp.Game;
using FootbalTycoon.UI.Game.Components.PopUps.HorseRacingPopUp.HorseSelection;
using FootbalTycoon.UI.Game.Components.PopUps.HorseRacingPopUp.Result;
using FootbalTycoon.UI.Game.Components.PopUps.HorseRacingPopUp.Selection;
using SyroLio.Core;
using UnityEngine;

namespace FootbalTycoon.UI.Game.Components.PopUps.HorseRacingPopUp {
    /// <summary>
    /// Carries only the user whose money sets the bets and whose offer flag is cleared on either
    /// exit.
    /// </summary>
    public class HorseRacingPopUpModel : Observable {
        public UserProfile User;

        public HorseRacingPopUpModel() {

        }

        public static HorseRacingPopUpModel CreateHorseRacingPopUpModel(UserProfile user) {
            return new HorseRacingPopUpModel() { User = user };
        }
    }
    
    public class HorseRacingPopUpWindow : PopUpWindowControllerWithModel<HorseRacingPopUpModel> {
        [SerializeField]
        private HorseSelectionPopUpController _horseSelectionWindow = null;
        [SerializeField]
        private HorseRacingGamePopUpController _horseRacingGame = null;
        [SerializeField]
        private HorseRacingResultPopUpController _horseResultWindow = null;
        private List<Horse> _horses;
        protected override void OnPopUpStart(object[] args) {
            base.OnPopUpStart(args);

            _horses = AppConfig.HorseRacing.horses;

            foreach (var horse in _horses)
            {
                // Every horse gets the same bet; with 5000 money, each bet is 50.
                horse.betCost = Mathf.RoundToInt(PopUpWindowModel.User.Money / 100);
            }
            
            _horseSelectionWindow.Model = new HorseSelectionPopUpModel(_horses);
            _horseSelectionWindow.OnSelectHorse += OnSelectedHorse;
            _horseSelectionWindow.OnResolveButtonClick += OnSelectWindowResolveButtonClicked;

            _horseRacingGame.OnHorseRaceFinish += OnHorseRaceFinish;

            _horseResultWindow.OnAcceptButtonClick += OnAcceptResultButtonClick;
        }

        protected override void OnPopUpWindowModelChanged(HorseRacingPopUpModel model) {
        }

        private void OnSelectWindowResolveButtonClicked()
        {
            // Declining and accepting the result both clear the same flag before closing.
            PopUpWindowModel.User.isHorseRacingOffer = false;
            Close();
        }

        private void OnSelectedHorse(HorseSelectionCellController cell)
        {
            // The bet is taken as soon as a horse is picked, before the race; the result popup
            // only ever adds winnings.
            UserService.ConsumeMoney(cell.Model.betCost);
            // The chosen cell's Horse becomes the player horse, which the race finds among _horses
            // by name.
            _horseRacingGame.Model = new HorseRacingGamePopUpModel(_horses, cell.Model);
        }

        private void OnHorseRaceFinish(List<Horse> horses, bool win)
        {
            _horseResultWindow.Model = new HorseRacingResultModel(horses, win, PopUpWindowModel.User);
        }
        private void OnAcceptResultButtonClick()
        {
            PopUpWindowModel.User.isHorseRacingOffer = false;
            Close();
        }
        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();
            // Removes exactly the four handlers added in OnPopUpStart.
            _horseSelectionWindow.OnSelectHorse -= OnSelectedHorse;
            _horseSelectionWindow.OnResolveButtonClick -= OnSelectWindowResolveButtonClicked;

            _horseRacingGame.OnHorseRaceFinish -= OnHorseRaceFinish;

            _horseResultWindow.OnAcceptButtonClick -= OnAcceptResultButtonClick;
        }
    }
}
