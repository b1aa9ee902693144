/*
 * Five unexpected expenses, StadiumRoof 0 through NightOut 4.
 */
namespace FootbalTycoon.Enums
{
    public enum UnexpectedExpense
    {
        StadiumRoof,
        Taxes,
        StadiumFacilities,
        TrainingFacilities,
        NightOut
    }
}
