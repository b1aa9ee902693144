namespace Legacy
{
	/// <summary>
	/// Cup championship that keeps a reference to the league it came from.
	/// </summary>
	public sealed class Cup : Championship
	{
		public League OriginLeague;
	}
}
