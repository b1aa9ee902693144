using FootbalTycoon.Domain;
using SyroLio.Core;

namespace FootbalTycoon.UI.Game.Components.Windows.CupWindow
{
	/// <summary>
	/// A cup seen by the user's team.
	/// </summary>
	public class CupWindowModel : Observable
	{
		public Cup Cup { get; private set; }

		public Team Team { get; private set; }

		public static CupWindowModel CreateCupWindowModel(Cup cup, Team team)
		{
			return new CupWindowModel
			{
				Cup = cup,
				Team = team
			};
		}
	}
}
