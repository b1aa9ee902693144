/*
 * Squad placement: Main 0, the default, then Sub 1 and Reserve 2.
 */
namespace FootbalTycoon.Enums
{
    public enum TeamPosition
    {
        Main,
        Sub,
        Reserve
    }
}
