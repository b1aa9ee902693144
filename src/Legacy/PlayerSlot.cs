/*
 * A role position in a team's line-up, with the player who fills it; it is empty when Player is
 * null.
 */
using FootbalTycoon.Enums;
using SyroLio.Core;

namespace FootbalTycoon.Domain
{
	public sealed class PlayerSlot : Observable
	{
		public PlayerRole Role;
		public Player Player;
		public float PreviousPlayerFitness;

		public bool IsEmpty()
		{
			return Player == null;
		}
	}
}
