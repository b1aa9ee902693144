/*
 * Player statuses: None is 0 and the default, then Red, Yellow, Injury and Ready take 1 to 4.
 */
namespace FootbalTycoon.Enums
{
    public enum PlayerStatusType
    {
        None,
        Red,
        Yellow,
        Injury,
        Ready
    }
}
