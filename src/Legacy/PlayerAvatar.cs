using SyroLio.Core;

namespace Legacy
{
	/// <summary>
	/// Indexes that pick the player's face, facial hair and hair.
	/// </summary>
	public sealed class PlayerAvatar : Observable
	{
		public int FaceIndex;
		public int FacialHairIndex;
		public int HairIndex;
	}
}
