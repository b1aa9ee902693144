/*
 * Stores a color count in PatternColorsCountAttribute and reads it back for a pattern through
 * EnumUtils.GetAttribute.
 */
using System;

namespace FootbalTycoon.Enums
{
    public sealed class PatternColorsCountAttribute : Attribute
    {
        public int ColorsCount;

        public PatternColorsCountAttribute(int colorsCount)
        {
            ColorsCount = colorsCount;
        }
    }

    public static class JerseyPatternExtensions
    {
        public static int GetColorsCount(this JerseyPattern pattern)
        {
            return EnumUtils.GetAttribute<PatternColorsCountAttribute>(pattern).ColorsCount;
        }
    }
}
