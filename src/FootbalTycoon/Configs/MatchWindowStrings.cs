/*
 * Holds the default English feedback texts saying that an action was too fast or too slow.
 */
namespace FootbalTycoon.Configs
{
	public sealed class MatchWindowStrings
	{
		public string DynamicGoalFast = "Too Fast!";
		public string DynamicGoalSlow = "Too Slow!";
	}
}
