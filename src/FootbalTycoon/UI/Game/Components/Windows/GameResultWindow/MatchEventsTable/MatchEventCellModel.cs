using FootbalTycoon.Domain;
using FootbalTycoon.UI.Components.Table;

namespace FootbalTycoon.UI.Game.Components.Windows.GameResultWindow.MatchEventsTable
{
	/// <summary>
	/// Cell data for one event of the match; IsUserTeamEvent tells on which side it is shown.
	/// </summary>
	public sealed class MatchEventCellModel : TableCellModel
	{
		public MatchEvent MatchEvent;
		public bool IsUserTeamEvent;

		public MatchEventCellModel()
		{
		}

		public MatchEventCellModel(MatchEvent matchEvent, bool isUserTeamEvent)
		{
			MatchEvent = matchEvent;
			IsUserTeamEvent = isUserTeamEvent;
		}

		protected override void OnModelDataWasLoaded(params object[] data)
		{
			// The loaded data holds the model itself at index zero, as MatchEventsDataProvider
			// supplies it.
			var model = (MatchEventCellModel) data[0];
			MatchEvent = model.MatchEvent;
			IsUserTeamEvent = model.IsUserTeamEvent;
		}
	}
}
