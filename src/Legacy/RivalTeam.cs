/*
 * A Team that also carries a single fitness value.
 */
namespace Legacy
{
	public sealed class RivalTeam : Team
	{
		public int RivalTeamFitness;
	}
}
