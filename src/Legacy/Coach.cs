using SyroLio.Core;

namespace Legacy
{
	/// <summary>
	/// Coach record with a name, a games count and an avatar index.
	/// </summary>
	public sealed class Coach : Observable
	{
		public string Name;
		public int GamesPlayed;
		public int AvatarIndex;
	}
}
