using FootbalTycoon.Enums;
using FootbalTycoon.UI.Components.Table;
using TMPro;
using UnityEngine;

namespace FootbalTycoon.UI.Game.Components.Windows.LeagueWindow.TrophiesTab
{
	/// <summary>
	/// One trophy: the league division or the cup, the place reached and the year.
	/// </summary>
	public sealed class TrophyCellController : TableCellController<TrophyCellModel>
	{
		[SerializeField] private TextMeshProUGUI _caption;
		[SerializeField] private TextMeshProUGUI _year;

		protected override void OnCellModelChanged(TrophyCellModel cellModel)
		{
			var trophy = cellModel.Trophy;
			var strings = AppConfig.Texts.TrophyScreen;
			// Places 1 to 3 have their own suffix; every other place takes the "th" form of key 0.
			var placeFormat = strings.WinnerTextByPlace.ContainsKey(trophy.Place)
				? strings.WinnerTextByPlace[trophy.Place]
				: strings.WinnerTextByPlace[0];
			var place = string.Format(placeFormat, trophy.Place);
			_caption.text = trophy.IsLeague
				? string.Format(strings.LeagueFormat, trophy.Division.GetLeagueName(), place)
				: string.Format(strings.CupFormat, place);
			_year.text = trophy.Year.ToString();
		}

		protected override void OnApplyEmptyCellModel()
		{
			_caption.text = string.Empty;
			_year.text = string.Empty;
		}
	}
}
