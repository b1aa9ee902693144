/*
 * Carries the race outcome to the result popup: horses from first to last place, whether the
 * player won, and the user whose name goes on the winnings check.
 */
using FootbalTycoon.Domain;
using SyroLio.Core;
using System.Collections.Generic;

namespace FootbalTycoon.UI.Game.Components.PopUps.HorseRacingPopUp.Result
{
	public class HorseRacingResultModel : Observable {
		public bool win;
		public UserProfile user;
		public int winSum;
		public List<Horse> horsesModels;

        public HorseRacingResultModel(List<Horse> horses, bool win, UserProfile user) {
			horsesModels = horses;
			this.win = win;
			this.user = user;
		}
	}
}
