/*
 * Gives a player's looks as three indices, each with its own count of choices.
 */
using SyroLio.Core;

namespace FootbalTycoon.Domain
{
	public sealed class PlayerAvatar : Observable
	{
		public const int kFacesCount = 4;
		public const int kFacialHairsCount = 4;
		public const int kHairsCount = 4;

		public int FaceIndex;
		public int FacialHairIndex;
		public int HairIndex;

		/// <summary>
		/// Each index is drawn on its own, between 0 and its count minus one.
		/// </summary>
		public static PlayerAvatar CreatePlayerAvatar()
		{
			return new PlayerAvatar
			{
				FaceIndex = MathUtil.random(0, kFacesCount - 1),
				FacialHairIndex = MathUtil.random(0, kFacialHairsCount - 1),
				HairIndex = MathUtil.random(0, kHairsCount - 1)
			};
		}
	}
}
