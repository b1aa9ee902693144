/*
 * Looks up an investment company's display name in AppConfig.Texts.
 */
namespace FootbalTycoon.Enums
{
    public static class InvestmentCompanyExtension
    {
        public static string GetCompanyName(this InvestmentCompany company)
        {
            return AppConfig.Texts.InvestmentCompanyNames[company];
        }
    }
}
