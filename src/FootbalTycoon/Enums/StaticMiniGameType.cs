/*
 * Four static mini-games: CornerKick 0, FreeKick 1, Penalty 2, ShootToScore 3.
 */
namespace FootbalTycoon.Enums
{
    public enum StaticMiniGameType
    {
        CornerKick,
        FreeKick,
        Penalty,
        ShootToScore
    }
}
