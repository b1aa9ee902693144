/*
 * None is 0, the default; the five abilities take 1 to 5.
 */
namespace FootbalTycoon.Enums
{
    public enum PlayerAbility
    {
        None,
        PenaltyTaker,
        FreeKickTaker,
        CornerKickTaker,
        ThrowInTaker,
        Captain
    }
}
