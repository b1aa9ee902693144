/*
 * Six investment options, TBills at 0 through PennyStocks at 5.
 */
namespace FootbalTycoon.Enums
{
    public enum InvestmentCompany
    {
        TBills,
        Gold,
        Silver,
        Bitcoin,
        BlueChipStocks,
        PennyStocks
    }
}
