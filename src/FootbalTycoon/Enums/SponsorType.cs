/*
 * Three sponsor kinds: Stadium 0, Bus 1, Jersey 2.
 */
namespace FootbalTycoon.Enums
{
    public enum SponsorType
    {
        Stadium,
        Bus,
        Jersey
    }
}
