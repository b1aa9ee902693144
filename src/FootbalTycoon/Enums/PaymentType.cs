/*
 * Two payment schedules: Seasonal is 0, the default, and Monthly 1.
 */
namespace FootbalTycoon.Enums
{
    public enum PaymentType
    {
        Seasonal,
        Monthly
    }
}
