/*
 * Looks up a sponsor company's display name in AppConfig.Texts.
 */
namespace FootbalTycoon.Enums
{
    public static class SponsorCompanyExtension
    {
        public static string GetCompanyName(this SponsorCompany company)
        {
            return AppConfig.Texts.SponsorCompanyNames[company];
        }
    }
}
