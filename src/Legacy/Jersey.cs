/*
 * A jersey's two colors, its pattern and its sponsor index.
 */
using FootbalTycoon.Enums;
using SyroLio.Core;

namespace FootbalTycoon.Domain
{
	public sealed class Jersey : Observable
	{
		/// <summary>
		/// SponsorIndex uses this value when the jersey has no sponsor; random jerseys start with
		/// it.
		/// </summary>
		public const int kEmptySponsorIndex = -1;

		public JerseyColor PatternColor;
		public JerseyColor BackColor;
		public JerseyPattern Pattern;
		public int SponsorIndex;
	}
}
