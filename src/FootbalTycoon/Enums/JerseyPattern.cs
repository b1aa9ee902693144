/*
 * Each jersey pattern declares how many colors it uses, from 1 to 3.
 */
namespace FootbalTycoon.Enums
{
    public enum JerseyPattern
    {
        [PatternColorsCount(1)] Solid,
        [PatternColorsCount(2)] Stripes,
        [PatternColorsCount(2)] Half,
        [PatternColorsCount(3)] Sleeves
    }
}
