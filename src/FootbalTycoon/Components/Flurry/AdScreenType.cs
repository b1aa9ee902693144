/*
 * Five ad screens, Practice at 0 through Offers at 4.
 */
namespace FootbalTycoon.Components.Flurry
{
    public enum AdScreenType
    {
        Practice,
        Sponsors,
        Match,
        News,
        Offers
    }
}
