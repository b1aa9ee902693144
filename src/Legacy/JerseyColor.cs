using SyroLio.Core;

namespace Legacy
{
	/// <summary>
	/// Wraps a colour index so it can be observed.
	/// </summary>
	public sealed class JerseyColor : Observable
	{
		public int ColorIndex;
	}
}
