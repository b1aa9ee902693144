/*
 * Fills a table with every match of a cup, taking the rounds in the cup's order and each round's
 * matches in order, so the bracket reads from the first round down to the final. Each match cell
 * also gets the user's team from the model. The caption changes once the cup is finished. The
 * table's model is cleared when the window closes, and the back button plays a sound and closes.
 */
using System.Linq;
using FootbalTycoon.UI.Components;
using FootbalTycoon.UI.Components.Table;
using FootbalTycoon.UI.Game.Components.Windows.LeagueWindow.MatchesTab;
using SyroLio.Core;
using TMPro;
using UnityEngine;

namespace FootbalTycoon.UI.Game.Components.Windows.CupWindow
{
	/// <summary>
	/// The cup bracket: every match of every round, from the first round to the final. A side not
	/// yet known shows as "TBD".
	/// </summary>
	public sealed class CupWindowController : PopUpWindowControllerWithModel<CupWindowModel>
	{
		[SerializeField] private TextMeshProUGUI _caption;
		[SerializeField] private TextMeshProUGUI _backButtonText;
		[SerializeField] private ExtendedButton _backButton;
		[SerializeField] private FootbalTycoon.UI.Components.Table.Table _bracketTable;

		protected override void OnStart()
		{
			base.OnStart();
			_backButtonText.text = AppConfig.Texts.CupScreen.BackButton;
			_backButton.PointerClick.AddListener(OnBackButtonClicked);
		}

		protected override void OnReleaseResources()
		{
			base.OnReleaseResources();
			_backButton.PointerClick.RemoveListener(OnBackButtonClicked);
		}

		protected override void OnClosed()
		{
			base.OnClosed();
			// Dropping the table model on close releases the cells built for this cup, so a later
			// opening starts from an empty table.
			_bracketTable.Model = null;
		}

		protected override void OnPopUpWindowModelChanged(CupWindowModel model)
		{
			_caption.text = model.Cup.IsFinished
				? AppConfig.Texts.CupScreen.ResultsCaption
				: AppConfig.Texts.CupScreen.DefaultCaption;

			// SelectMany flattens the rounds into one list, so for rounds of 4, 2 and 1 matches
			// the table gets 7 cells in bracket order.
			var matches = model.Cup.Rounds.SelectMany(round => round.Matches)
				.Select(match => new MatchCellModel(match, model.Team))
				.Cast<TableCellModel>().ToList();
			// Every cell is built up front and handed to a local data provider, along with the
			// list's count.
			_bracketTable.Model = new TableModel(
				new VirtualLocalDataProvider(matches.Count, matches.Count, matches.Count, 1, typeof(MatchCellModel),
					matches), 1, typeof(MatchCompositeCell));
		}

		private void OnBackButtonClicked()
		{
			MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.ButtonClick);
			Close();
		}
	}
}
