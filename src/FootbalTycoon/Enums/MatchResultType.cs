/*
 * The underlying values follow the result's sign: Win 1, Draw 0, Loss -1.
 */
namespace FootbalTycoon.Enums
{
    public enum MatchResultType
    {
        [LeaguePointsAmount(3)]
        Win = 1,
        [LeaguePointsAmount(0)]
        Loss = -1,
        [LeaguePointsAmount(1)]
        Draw = 0
    }
}
