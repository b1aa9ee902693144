/*
 * Renders one row of the match-events table from a MatchEventCellModel. The event text goes into
 * exactly one of three columns, chosen by the side the event belongs to, and the player name
 * appears beside it on either team side. When the table supplies an empty model, every label is
 * blanked.
 */
using FootbalTycoon.Enums;
using FootbalTycoon.UI.Components.Table;
using TMPro;
using UnityEngine;

namespace FootbalTycoon.UI.Game.Components.Windows.GameResultWindow.MatchEventsTable
{
	/// <summary>
	/// One event row: the minute, and the event with its player on the user's side or on the
	/// opponent's side; an event of neither side (kick-off, half time, final whistle) in the middle.
	/// </summary>
	public sealed class MatchEventCellController : TableCellController<MatchEventCellModel>
	{
		[SerializeField] private TextMeshProUGUI _time;
		[SerializeField] private TextMeshProUGUI _matchEvent;
		[SerializeField] private TextMeshProUGUI _userTeamEvent;
		[SerializeField] private TextMeshProUGUI _userTeamPlayerName;
		[SerializeField] private TextMeshProUGUI _opponentTeamEvent;
		[SerializeField] private TextMeshProUGUI _opponentTeamPlayerName;

		protected override void OnCellModelChanged(MatchEventCellModel cellModel)
		{
			var matchEvent = cellModel.MatchEvent;
			var eventText = matchEvent.Type.GetEventText();
			// A missing player name becomes an empty string, so the player labels are cleared
			// rather than set to null.
			var playerName = matchEvent.PlayerName ?? string.Empty;
			var isUserTeamEvent = cellModel.IsUserTeamEvent;
			// An event counts as the opponent's only when it is not the user's and carries a team.
			// An event with a null Team goes to the middle column instead.
			var isOpponentTeamEvent = !isUserTeamEvent && matchEvent.Team != null;

			_time.text = string.Format(AppConfig.Texts.GameResultScreen.TimeFormat, matchEvent.Minutes);
			_matchEvent.text = matchEvent.Team == null ? eventText : string.Empty;
			_userTeamEvent.text = isUserTeamEvent ? eventText : string.Empty;
			_userTeamPlayerName.text = isUserTeamEvent ? playerName : string.Empty;
			_opponentTeamEvent.text = isOpponentTeamEvent ? eventText : string.Empty;
			_opponentTeamPlayerName.text = isOpponentTeamEvent ? playerName : string.Empty;
		}

		/// <summary>
		/// Every label is cleared, so a cell given no data shows nothing from the event it showed
		/// before.
		/// </summary>
		protected override void OnApplyEmptyCellModel()
		{
			_time.text = string.Empty;
			_matchEvent.text = string.Empty;
			_userTeamEvent.text = string.Empty;
			_userTeamPlayerName.text = string.Empty;
			_opponentTeamEvent.text = string.Empty;
			_opponentTeamPlayerName.text = string.Empty;
		}
	}
}
