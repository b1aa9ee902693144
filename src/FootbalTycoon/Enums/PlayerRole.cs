using System;

namespace FootbalTycoon.Enums
{
    /// <summary>
    /// GoalKeeper is the only role marked CannotScore, and using Substitute raises the compiler's
    /// Obsolete warning.
    /// </summary>
    public enum PlayerRole
    {
        None = 0,
        [CannotScore] GoalKeeper,
        DefenderRight,
        DefenderLeft,
        DefenderCenter,
        MiddlefieldRight,
        MiddlefieldLeft,
        MiddlefieldCenter,
        Striker,
        [Obsolete] Substitute,
        Bench
    }
}
