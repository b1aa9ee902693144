/*
 * Shows the race result and pays winnings. Setting the model picks the winner or loser board,
 * sound and button text, shows the check with the amount on a win, and fills the rows in finishing
 * order. Accepting adds any winnings, saves the user, and raises OnAcceptButtonClick, which the
 * outer popup answers by closing.
 */
using FootbalTycoon.Domain;
using FootbalTycoon.Services;
using FootbalTycoon.UI.Components;
using FootbalTycoon.UI.Game.Components.PopUps.HorseRacingPopUp.Game;
using SyroLio.Core;
using SyroLio.Data;
using SyroLio.UI;
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace FootbalTycoon.UI.Game.Components.PopUps.HorseRacingPopUp.Result
{
    [ActivationWithModel]
	public class HorseRacingResultPopUpController : MGComponentWithModel<HorseRacingResultModel> {
        public event Action OnAcceptButtonClick;

        /// <summary>
        /// Rows are filled by index from horsesModels, so there can be no more rows than horses.
        /// </summary>
        public List<HorseRacingResultCellController> horsesItems;
        [SerializeField]
        private ExtendedButton _acceptButton;
	    [SerializeField]
        private TextMeshProUGUI _acceptButtonText;
        [SerializeField]
        private RectTransform _bankCheck;
        [SerializeField] 
        private TextMeshProUGUI _ownerNameText = default;
        [SerializeField]
        private TextMeshProUGUI _winningsText = default;
        [SerializeField]
        private Image _winnerBoard = default;
        [SerializeField]
        private Image _looserBoard = default;

        private void Start() {
            _acceptButton.PointerClick.AddListener(OnAcceptButtonClicked);
        }

        private void OnAcceptButtonClicked(PointerEventData eventData) {

            SoundManager.Instance.PlayEffect(SoundEffect.OkButtonClick);

            // horsesModels[0] is the winner, so on a win it is the player's horse. The payout is
            // the bet, money / 100 before it, times winPercent, as the selection showed it; with
            // 5000 money and 20% that gives 1000.
            var winAmount = Model.win == true ? (long) Model.horsesModels[0].betCost * Model.horsesModels[0].winPercent : 0;

            // A loss gives 0, so nothing is added or saved.
            if(winAmount > 0)
            {
                UserService.AddMoney(winAmount, true);
                // Saves the user to Documents storage as soon as the winnings are added.
                UpdatedAppModel.Instance.User.Save(StorageType.Documents);
            }
            

            ActionUtils.SafeInvoke(OnAcceptButtonClick);
        }

        protected override void OnReleaseResources() {
            base.OnReleaseResources();
            _acceptButton.PointerClick.RemoveListener(OnAcceptButtonClicked);
        }

		protected override void OnModelChanged(HorseRacingResultModel model) {

            if (model.win == true)
            {
                SoundManager.Instance.PlayEffect(SoundEffect.TransferMarketWinning);
                _winnerBoard.gameObject.SetActive(true);
                _acceptButtonText.text = AppConfig.HorseRacing.HorseRidingResultWinnerAcceptBtnTxt;
                _bankCheck.gameObject.SetActive(true);
                _ownerNameText.text = model.user.Name;
                // Uses the same formula as the payout on accept.
                _winningsText.text = ((long) model.horsesModels[0].betCost * model.horsesModels[0].winPercent).ToString() + "$";
            }
            else
            {
                SoundManager.Instance.PlayEffect(SoundEffect.MissGoal);
                _looserBoard.gameObject.SetActive(true);
                _acceptButtonText.text = AppConfig.HorseRacing.HorseRidingResultLooserAcceptBtnTxt;
            }

            // Rows follow finishing order, so the first row shows the winner.
            for (int i = 0; i < horsesItems.Count; i++)
            {
                horsesItems[i].Model = model.horsesModels[i];
            }
        }
    }
}
