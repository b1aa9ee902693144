/*
 * Shows the user's name, popularity stats and a table of luxury item cells, and plays the
 * popularity bar animation after purchases. Clicking a cell opens a purchase overlay. When that
 * overlay closes, the table is rebuilt and UpdatePopularity moves the model's PopularityLevel and
 * PopularityPoints, a displayed copy, one step toward the UserProfile's values. A level step fills
 * the slider, then opens a level-up pop-up whose closing calls UpdatePopularity again. This
 * repeats until level and points match the user. While a slider tween runs, item clicks are
 * ignored, and OnClosed removes every subscription and stops the tween.
 */
using System.Collections.Generic;
using LinqTools;
using UnityEngine;

using DG.Tweening;
using UnityEngine.UI;

using FootbalTycoon.Components;
using FootbalTycoon.Configs;
using FootbalTycoon.Domain;
using FootbalTycoon.UI.Components;
using FootbalTycoon.UI.Components.Table;
using FootbalTycoon.UI.Game.Components.PopUps.PopularityLevelUpPopUp;
using FootbalTycoon.UI.Game.Components.Windows.LuxuryWindow.LuxuryTable;
using SyroLio.Core;

namespace FootbalTycoon.UI.Game.Components.Windows.LuxuryWindow
{
	public class LuxuryWindowController : PopUpWindowControllerWithModel<LuxuryWindowModel>
	{
		/// <summary>
		/// Length in seconds of every popularity slider tween, for both level-up fills and plain
		/// point gains.
		/// </summary>
		private const float kSliderValueChangeDuration = 2.5f;

		[SerializeField] private FootbalTycoon.UI.Components.Table.Table _table;
		[SerializeField] private Text               _name;
		[SerializeField] private Text               _level;
		[SerializeField] private Text               _rareChance;
		[SerializeField] private Text               _moneyPerTap;
		[SerializeField] private Text               _sliderText;
		[SerializeField] private CustomSliderController _slider;

		private PopUpWindowContainer _luxuryItemWindow;
		private PopUpWindowContainer _levelUpWindow;
		private SFXToken            _levelUpSoundToken;
		/// <summary>
		/// Set when a slider tween starts and cleared in its OnComplete or in OnClosed;
		/// OnLuxuryItemSelected returns early while it is true.
		/// </summary>
		private bool                _sliderAnimationInProgress;

		public FootbalTycoon.UI.Components.Table.Table Table { get { return _table; } }

		protected override void OnStart()
		{
			base.OnStart();

			_sliderText.text = AppConfig.Texts.LuxuryWindow.SliderText;
		}

		protected override void OnPopUpStart(object[] args)
		{
			base.OnPopUpStart(args);

			// Paired with the removal in OnClosed so reopening the window does not stack handlers.
			_table.CellsBecameVisible += OnTableCellsBecameVisible;
		}

		protected override void OnClosed()
		{
			base.OnClosed();

			// Only cells still visible are detached here, just before the table model is cleared
			// and reloaded empty.
			foreach (TableCell cell in _table.GetVisibleViewsList())
			{
				cell.Clicked -= OnLuxuryItemSelected;
			}

			_table.CellsBecameVisible -= OnTableCellsBecameVisible;
			_table.Model = null;
			_table.ReloadTable();

			if (_luxuryItemWindow != null)
			{
				_luxuryItemWindow.Closed -= OnLuxuryItemWindowClosed;
			}

			if (_levelUpWindow != null)
			{
				_levelUpWindow.Closed -= OnLevelUpWindowClosed;
			}

			// Killing without completing skips the tween's OnComplete, so no level-up pop-up or
			// SetChanged fires after the window has closed.
			_slider.DOKill();
			_sliderAnimationInProgress = false;
		}

		protected override void OnPopUpWindowModelApplied(LuxuryWindowModel model)
		{
			base.OnPopUpWindowModelApplied(model);

			if (model == null)
			{
				return;
			}

			_name.text = model.User.Name;
			_table.Model = new TableModel(model.LuxuryItemTableDataProvider, 3, typeof(LuxuryItemCompositeCell));
		}

		protected override void OnPopUpWindowModelChanged(LuxuryWindowModel model)
		{
			// Settings are looked up for the displayed level, not the user's. For example, a
			// requirement of 100 with 40 points shows the slider at 40 of 100.
			ConfigPopularityInfo popularityLevelSettings = AppConfig.Luxury.PopularityInfoByLevel[model.PopularityLevel];
			_slider.MinValue = 0;
			_slider.MaxValue = popularityLevelSettings.PopularityRequirement;
			_slider.Value = model.PopularityPoints;

			_level.text = string.Format(AppConfig.Texts.LuxuryWindow.PopularityLevelFormat, model.PopularityLevel);
			_rareChance.text = string.Format(AppConfig.Texts.LuxuryWindow.RareChanceFormat, string.Format(AppConfig.Texts.PercentageFormat, popularityLevelSettings.CumulativeChance));
			// Money per tap is the base click value plus this level's cumulative bonus, e.g. 10 +
			// 5 shows 15.
			float funds = AppConfig.FundRaiser.BaseFundsPerClick + popularityLevelSettings.CumulativeMoneyTapBonus;
			_moneyPerTap.text = string.Format(AppConfig.Texts.LuxuryWindow.MoneyPerTapFormat, string.Format(AppConfig.Texts.FundsFormat, funds));
		}

		private void OnTableCellsBecameVisible(IEnumerable<TableCell> cells)
		{
			foreach (LuxuryItemCellController cell in cells.Cast<LuxuryItemCellController>())
			{
				// Removing before adding keeps a cell that becomes visible again from getting its
				// click handler twice.
				cell.Clicked -= OnLuxuryItemSelected;
				cell.Clicked += OnLuxuryItemSelected;
			}
		}

		private void OnLuxuryItemSelected(TableCell tableCell)
		{
			if (_sliderAnimationInProgress)
			{
				// player is not able to make any interactions during popularity animation 
				return;
			}

			SoundManager.Instance.PlayEffect(SoundEffect.ButtonClick);
			
			LuxuryItemCellController cell = tableCell as LuxuryItemCellController;
			// Kept in a field so OnClosed can detach the Closed handler if this window closes
			// first.
			_luxuryItemWindow = PopUpController.Instance.CreateOverlayWindowWithModel<LuxuryItemPurchaseWindowController>(cell.CellModel.LuxuryItem);
			_luxuryItemWindow.Closed += OnLuxuryItemWindowClosed;
		}

		private void OnLuxuryItemWindowClosed(PopUpWindowController window)
		{
			window.Closed -= OnLuxuryItemWindowClosed;
			// The cache is cleared before reloading so the rebuilt rows come from the provider's
			// data rather than the cached rows.
			PopUpWindowModel.LuxuryItemTableDataProvider.ClearCache();
			_table.ReloadTable();

			UpdatePopularity();
		}

		private void UpdatePopularity()
		{
			// Levels are handled before points, one level per call. For example, displayed level 2
			// and user level 4: the model goes to 3 with 0 points. The slider still has level 2's
			// MaxValue and fills to it. The pop-up's closing then runs this again for level 4, and
			// a later call animates the remaining points.
			if (PopUpWindowModel.PopularityLevel != PopUpWindowModel.User.PopularityLevel)
			{
				PopUpWindowModel.PopularityLevel++;
				PopUpWindowModel.PopularityPoints = 0;
				SoundManager.Instance.PlayEffect(SoundEffect.LevelUpBar);
				_sliderAnimationInProgress = true;
				_slider.DOValue(_slider.MaxValue, kSliderValueChangeDuration).SetEase(Ease.Linear).Play().OnComplete(LevelUpPopularitySliderAnimationFinished);
			}
			else if (PopUpWindowModel.PopularityPoints != PopUpWindowModel.User.PopularityPoints)
			{
				PopUpWindowModel.PopularityPoints = PopUpWindowModel.User.PopularityPoints;
				SoundManager.Instance.PlayEffect(SoundEffect.LevelUpBar);
				_sliderAnimationInProgress = true;
				_slider.DOValue(PopUpWindowModel.PopularityPoints, kSliderValueChangeDuration).SetEase(Ease.Linear).Play().OnComplete(NormalPopularitySliderAnimationFinished);
			}
		}

		private void NormalPopularitySliderAnimationFinished()
		{
			PopUpWindowModel.SetChanged();
			_sliderAnimationInProgress = false;
		}

		private void LevelUpPopularitySliderAnimationFinished()
		{
			PopUpWindowModel.SetChanged();
			_sliderAnimationInProgress = false;

			if (_levelUpSoundToken != null)
			{
				_levelUpSoundToken.Release();
			}
			
			// The pop-up gets the newly displayed level, which was already incremented in
			// UpdatePopularity.
			_levelUpWindow = PopUpController.Instance.CreatePopUp<PopularityLevelUpPopUpWindow>(PopUpWindowModel.PopularityLevel);
			_levelUpWindow.Closed += OnLevelUpWindowClosed;
		}

		private void OnLevelUpWindowClosed(PopUpWindowController window)
		{
			window.Closed -= OnLevelUpWindowClosed;
			// Runs the next step: another level, the remaining points, or nothing once the model
			// matches the user.
			UpdatePopularity();
		}
	}
}
