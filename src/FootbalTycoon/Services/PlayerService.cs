/*
 * Builds random player names by drawing a first and a last name on their own from two fixed lists.
 */
using SyroLio.Core;

namespace FootbalTycoon.Services
{
    /// <summary>
    /// Names for generated players.
    /// </summary>
    public static class PlayerService
    {
        private static readonly string[] FirstNames =
        {
            "Adam", "Alex", "Bruno", "Carlos", "Daniel", "David", "Diego", "Erik", "Felix", "Frank",
            "Hugo", "Ivan", "Jack", "James", "Jan", "Leon", "Luca", "Marco", "Mario", "Nico",
            "Oscar", "Paul", "Pedro", "Sam", "Thomas", "Victor"
        };

        private static readonly string[] LastNames =
        {
            "Anderson", "Bauer", "Costa", "Dubois", "Evans", "Fischer", "Garcia", "Hansen", "Jensen",
            "Kowalski", "Lopez", "Martin", "Moreau", "Novak", "Olsen", "Petrov", "Rossi", "Santos",
            "Schmidt", "Silva", "Smith", "Taylor", "Varga", "Weber", "Young"
        };

        /// <summary>
        /// [0] is the first name, [1] the last name.
        /// </summary>
        public static string[] GetRandomName()
        {
            // Each upper bound passed is Length - 1, the last valid index. With 26 first and 25
            // last names there are at most 650 pairs, and nothing stops two players from sharing
            // one.
            return new[]
            {
                FirstNames[MathUtil.random(0, FirstNames.Length - 1)],
                LastNames[MathUtil.random(0, LastNames.Length - 1)]
            };
        }
    }
}
