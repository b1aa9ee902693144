/*
 * Four reacting actors: Fans 0, Coach 1, Players 2, Accountant 3.
 */
namespace FootbalTycoon.Enums
{
    public enum NewsReactionActor
    {
        Fans,
        Coach,
        Players,
        Accountant
    }
}
