/*
 * ColorIndex indexes the configured jersey colors and is drawn between 0 and their count minus
 * one.
 */
using SyroLio.Core;

namespace FootbalTycoon.Domain
{
	public sealed class JerseyColor : Observable
	{
		public int ColorIndex;
	}
}
