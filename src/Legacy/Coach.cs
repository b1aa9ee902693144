/*
 * A coach with a display name, a games-played count and an avatar face index, plus a factory for
 * random coaches.
 */
using FootbalTycoon.Services;
using SyroLio.Core;

namespace FootbalTycoon.Domain
{
	public sealed class Coach : Observable
	{
		public string Name;
		public int GamesPlayed;
		public int AvatarIndex;

		public static Coach CreateCoach()
		{
			// The name is the first two entries joined by a space; the face index is drawn between
			// 0 and PlayerAvatar.kFacesCount - 1.
			var name = PlayerService.GetRandomName();
			return new Coach
			{
				Name = string.Format("{0} {1}", name[0], name[1]),
				AvatarIndex = MathUtil.random(0, PlayerAvatar.kFacesCount - 1)
			};
		}
	}
}
