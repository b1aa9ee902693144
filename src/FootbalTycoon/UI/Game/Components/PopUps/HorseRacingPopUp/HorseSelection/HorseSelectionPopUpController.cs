/*
 * A horse betting selection with a fixed set of serialized cells, filled in order from the model's
 * horses. Clicking a cell forwards it through OnSelectHorse and clears the model. The resolve
 * button only raises OnResolveButtonClick, leaving the model as it is.
 */
using System;
using System.Collections.Generic;
using FootbalTycoon.UI.Components;
using FootbalTycoon.UI.Game.Components.PopUps.HorseRacingPopUp.Selection;
using SyroLio.Core;
using SyroLio.UI;
using UnityEngine;

namespace FootbalTycoon.UI.Game.Components.PopUps.HorseRacingPopUp.HorseSelection
{
    /// <summary>
    /// Lists the horses to bet on, one cell per horse; picking a horse hands its cell out and hides
    /// the selection, and the resolve button declines the race.
    /// </summary>
    [ActivationWithModel]
    public class HorseSelectionPopUpController : MGComponentWithModel<HorseSelectionPopUpModel>
    {
        public event Action<HorseSelectionCellController> OnSelectHorse;
        public event Action OnResolveButtonClick;

        [SerializeField]
        private List<HorseSelectionCellController> _horsesItems = new List<HorseSelectionCellController>();
        [SerializeField]
        private ExtendedButton _resolveButton = default;

        protected override void OnStart()
        {
            base.OnStart();
            _resolveButton.PointerClick.AddListener(OnResolveButtonClicked);
            foreach (var item in _horsesItems)
            {
                item.OnSelectHorseButtonClick += OnSelectHorseButtonClicked;
            }
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();
            _resolveButton.PointerClick.RemoveListener(OnResolveButtonClicked);
            foreach (var item in _horsesItems)
            {
                item.OnSelectHorseButtonClick -= OnSelectHorseButtonClicked;
            }
        }

        protected override void OnModelChanged(HorseSelectionPopUpModel model)
        {
            // Cells without a horse get no model and stay hidden.
            for (int i = 0; i < _horsesItems.Count; i++)
            {
                // If there are more horses than cells, the extra horses are not shown.
                _horsesItems[i].Model = i < model.horses.Count ? model.horses[i] : null;
            }
        }

        /// <summary>
        /// The cell is handed out before the model is cleared, so subscribers still see the chosen
        /// cell's state.
        /// </summary>
        private void OnSelectHorseButtonClicked(HorseSelectionCellController cell)
        {
            ActionUtils.SafeInvoke(OnSelectHorse, cell);
            // Clearing the model hides this component, as its activation follows the model.
            Model = null;
        }

        private void OnResolveButtonClicked()
        {
            SoundManager.Instance.PlayEffect(SoundEffect.ButtonClick);
            // The model is kept, so the handlers decide whether the selection goes away.
            ActionUtils.SafeInvoke(OnResolveButtonClick);
        }
    }
}
