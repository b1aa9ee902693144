/*
 * Drives the league popup: a model change shows the tab the model names, and each tab button plays
 * a click and switches tabs. ShowTab activates the table for that tab, sets the caption from the
 * division name and builds a new table model. The ladder model comes from LadderTabModel, results
 * and fixtures from the league rounds split at CurrentRound, and trophies from the trophy list.
 * Results and fixtures share one table, filled by SetMatches with the user's matches only. Tab
 * listeners are added in OnStart and removed in OnReleaseResources.
 */
using System.Collections.Generic;
using System.Linq;
using FootbalTycoon.Enums;
using FootbalTycoon.UI.Components;
using FootbalTycoon.UI.Components.Table;
using FootbalTycoon.UI.Game.Components.Windows.LeagueWindow.LadderTab;
using FootbalTycoon.UI.Game.Components.Windows.LeagueWindow.MatchesTab;
using FootbalTycoon.UI.Game.Components.Windows.LeagueWindow.TrophiesTab;
using SyroLio.Core;
using TMPro;
using UnityEngine;

namespace FootbalTycoon.UI.Game.Components.Windows.LeagueWindow
{
	/// <summary>
	/// League window with four tabs: the standings, the user's results, the user's fixtures and the
	/// trophies won. It opens on the model's tab.
	/// </summary>
	public sealed class LeagueWindowController : PopUpWindowControllerWithModel<LeagueWindowModel>
	{
		[SerializeField] private TextMeshProUGUI _caption;

		[SerializeField] private ExtendedButton _ladderTabButton;
		[SerializeField] private ExtendedButton _resultsTabButton;
		[SerializeField] private ExtendedButton _fixturesTabButton;
		[SerializeField] private ExtendedButton _trophiesTabButton;

		[SerializeField] private TextMeshProUGUI _positionHeader;
		[SerializeField] private TextMeshProUGUI _clubNameHeader;
		[SerializeField] private TextMeshProUGUI _gamesPlayedHeader;
		[SerializeField] private TextMeshProUGUI _goalsHeader;
		[SerializeField] private TextMeshProUGUI _pointsHeader;
		[SerializeField] private TextMeshProUGUI _formHeader;
		[SerializeField] private FootbalTycoon.UI.Components.Table.Table _ladderTable;
		[SerializeField] private FootbalTycoon.UI.Components.Table.Table _matchesTable;
		[SerializeField] private FootbalTycoon.UI.Components.Table.Table _trophiesTable;

		protected override void OnStart()
		{
			base.OnStart();
			_positionHeader.text = AppConfig.Texts.LeagueScreen.Position;
			_clubNameHeader.text = AppConfig.Texts.LeagueScreen.ClubName;
			_gamesPlayedHeader.text = AppConfig.Texts.LeagueScreen.GamesPlayed;
			_goalsHeader.text = AppConfig.Texts.LeagueScreen.Goals;
			_pointsHeader.text = AppConfig.Texts.LeagueScreen.Points;
			_formHeader.text = AppConfig.Texts.LeagueScreen.RecentMatchesCaption;
			_ladderTabButton.PointerClick.AddListener(OnLadderTabButtonClicked);
			_resultsTabButton.PointerClick.AddListener(OnResultsTabButtonClicked);
			_fixturesTabButton.PointerClick.AddListener(OnFixturesTabButtonClicked);
			_trophiesTabButton.PointerClick.AddListener(OnTrophiesTabButtonClicked);
		}

		protected override void OnReleaseResources()
		{
			base.OnReleaseResources();
			_ladderTabButton.PointerClick.RemoveListener(OnLadderTabButtonClicked);
			_resultsTabButton.PointerClick.RemoveListener(OnResultsTabButtonClicked);
			_fixturesTabButton.PointerClick.RemoveListener(OnFixturesTabButtonClicked);
			_trophiesTabButton.PointerClick.RemoveListener(OnTrophiesTabButtonClicked);
		}

		protected override void OnClosed()
		{
			base.OnClosed();
			// All three table models are cleared on close, so no table keeps rows from this
			// opening into the next.
			_ladderTable.Model = null;
			_matchesTable.Model = null;
			_trophiesTable.Model = null;
		}

		protected override void OnPopUpWindowModelChanged(LeagueWindowModel model)
		{
			ShowTab(model.TabIndex);
		}

		private void ShowTab(int tabIndex)
		{
			// ShowTab reads the stored PopUpWindowModel rather than taking it as a parameter, so a
			// model change and a button click reach the same result.
			var model = PopUpWindowModel;
			var division = model.League.Division.GetLeagueName();

			// Results and fixtures both activate _matchesTable and differ only in the rounds given
			// to it.
			_ladderTable.gameObject.SetActive(tabIndex == LeagueWindowModel.kLadderTabIndex);
			_matchesTable.gameObject.SetActive(tabIndex == LeagueWindowModel.kResultsTabIndex ||
			                                   tabIndex == LeagueWindowModel.kFixturesTabIndex);
			_trophiesTable.gameObject.SetActive(tabIndex == LeagueWindowModel.kTrophiesTabIndex);

			switch (tabIndex)
			{
				// Rounds are split at CurrentRound. With CurrentRound 4, results take rounds 0 to
				// 3 and list them from round 3 back to round 0, while fixtures skip those four and
				// start at round 4.
				case LeagueWindowModel.kResultsTabIndex:
					_caption.text = string.Format(AppConfig.Texts.LeagueScreen.LeagueResultCaptionFormat, division);
					// The latest result comes first.
					SetMatches(model.League.Rounds.Take(model.League.CurrentRound).Reverse());
					break;
				case LeagueWindowModel.kFixturesTabIndex:
					_caption.text = string.Format(AppConfig.Texts.LeagueScreen.FixturesCaptionFormat, division);
					SetMatches(model.League.Rounds.Skip(model.League.CurrentRound));
					break;
				case LeagueWindowModel.kTrophiesTabIndex:
					_caption.text = AppConfig.Texts.TrophyScreen.Caption;
					// Each trophy is wrapped in a TrophyCellModel and cast to the base cell type
					// that the data provider takes.
					var trophies = model.Trophies.Trophies.Select(trophy => new TrophyCellModel(trophy))
						.Cast<TableCellModel>().ToList();
					_trophiesTable.Model = new TableModel(
						new VirtualLocalDataProvider(trophies.Count, trophies.Count, trophies.Count, 1,
							typeof(TrophyCellModel), trophies), 1, typeof(TrophyCompositeCell));
					break;
				// The ladder has no case of its own; its index reaches this default branch.
				default:
					_caption.text = string.Format(AppConfig.Texts.LeagueScreen.LadderCaptionFormat, division);
					_ladderTable.Model = model.LadderTabModel.CreateLadderTableModel();
					break;
			}
		}

		/// <summary>
		/// Shows the user's match of each of the given rounds.
		/// </summary>
		private void SetMatches(IEnumerable<Domain.Round> rounds)
		{
			// Rounds in which the user's team has no match give null and are dropped, so they
			// leave no row. The matches table is rebuilt from scratch on every call.
			var team = PopUpWindowModel.Team;
			var matches = rounds.Select(round => round.GetMatchByTeam(team))
				.Where(match => match != null)
				.Select(match => new MatchCellModel(match, team))
				.Cast<TableCellModel>().ToList();
			_matchesTable.Model = new TableModel(
				new VirtualLocalDataProvider(matches.Count, matches.Count, matches.Count, 1, typeof(MatchCellModel),
					matches), 1, typeof(MatchCompositeCell));
		}

		private void OnLadderTabButtonClicked()
		{
			OnTabButtonClicked(LeagueWindowModel.kLadderTabIndex);
		}

		private void OnResultsTabButtonClicked()
		{
			OnTabButtonClicked(LeagueWindowModel.kResultsTabIndex);
		}

		private void OnFixturesTabButtonClicked()
		{
			OnTabButtonClicked(LeagueWindowModel.kFixturesTabIndex);
		}

		private void OnTrophiesTabButtonClicked()
		{
			OnTabButtonClicked(LeagueWindowModel.kTrophiesTabIndex);
		}

		/// <summary>
		/// All four tab buttons lead here, and pressing the tab already shown rebuilds its table
		/// again.
		/// </summary>
		private void OnTabButtonClicked(int tabIndex)
		{
			MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.ButtonClick);
			ShowTab(tabIndex);
		}
	}
}
