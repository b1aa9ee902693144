/*
 * Looks up a sponsor type's display name in AppConfig.Texts.
 */
namespace FootbalTycoon.Enums
{
    public static class SponsorTypeExtension
    {
        public static string GetSponsorTypeName(this SponsorType sponsorType)
        {
            return AppConfig.Texts.SponsorTypeNames[sponsorType];
        }
    }
}
