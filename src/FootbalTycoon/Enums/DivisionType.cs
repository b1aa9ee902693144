/*
 * Ten divisions with explicit values, D2 at 0 rising to Premier at 9.
 */
namespace FootbalTycoon.Enums
{
    public enum DivisionType
    {
        D2 = 0,
        D = 1,
        C2 = 2,
        C = 3,
        B2 = 4,
        B = 5,
        A2 = 6,
        A = 7,
        National = 8,
        Premier = 9
    }
}
