/*
 * Shows one horse offered for a bet with its name, payout description, bet cost, win chance and
 * sprite, and raises OnSelectHorseButtonClick with the cell itself when its button is clicked, so
 * the listener reads the horse and its bet from cell.Model.
 */
using System;
using FootbalTycoon.UI.Components;
using SyroLio.Core;
using SyroLio.UI;
using UnityEngine;
using TMPro;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using FootbalTycoon.Domain;

namespace FootbalTycoon.UI.Game.Components.PopUps.HorseRacingPopUp.Selection
{
    [ActivationWithModel] 
	public class HorseSelectionCellController : MGComponentWithModel<Horse> {
        public event Action<HorseSelectionCellController> OnSelectHorseButtonClick;

        [SerializeField]
        private Image _horseImage = default;
        [SerializeField]
        private TextMeshProUGUI _horseDescriptionText = default;
        [SerializeField]
        private TextMeshProUGUI _horseNameText = default;
        [SerializeField]
        private TextMeshProUGUI _betCostText= default;
        [SerializeField]
        private TextMeshProUGUI _chanceWinText = default;    
        [SerializeField]
        private ExtendedButton _selectButton = default;

        private void Start() {
            _selectButton.PointerClick.AddListener(OnSelectHorseButtonClicked);
        }

        private void OnSelectHorseButtonClicked(PointerEventData eventData) {

            SoundManager.Instance.PlayEffect(SoundEffect.ButtonClick);

            ActionUtils.SafeInvoke(OnSelectHorseButtonClick, this);
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();
            _selectButton.PointerClick.RemoveListener(OnSelectHorseButtonClicked);
        }

        protected override void OnModelChanged(Horse model) {

            _horseNameText.text = model.name;
            // The figure, money / 100 times winPercent, mirrors the bet times winPercent paid on a
            // win; with 8000 money and winPercent 15, it shows 1200.
            _horseDescriptionText.text = string.Format(AppConfig.HorseRacing.HorseSelectionDescriptionTxt, (UpdatedAppModel.Instance.User.Money / 100 * model.winPercent).ToString());
            _betCostText.text = string.Format(AppConfig.HorseRacing.HorseSelectionBetCostTxt, model.betCost.ToString());
            // Shown as a percent because the race compares chanceWin against a roll from 0 to 99.
            _chanceWinText.text = model.chanceWin.ToString() + "%";
            // Uses the same name-based sprite path as the result rows.
            _horseImage.sprite = Resources.Load<Sprite>("Game/Components/PopUps/HorseRacingPopUp/Sprites/" + model.name);
        }
    }
}
