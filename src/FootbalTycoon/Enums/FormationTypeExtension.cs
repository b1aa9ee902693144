/*
 * Classifies formations by marker attribute: IsDefence and IsOffence each check for their own
 * attribute.
 */
using System;

namespace FootbalTycoon.Enums
{
    public sealed class DefenceAttribute : Attribute
    {
    }

    public sealed class OffenceAttribute : Attribute
    {
    }

    public static class FormationTypeExtension
    {
        public static bool IsDefence(this FormationType formation)
        {
            return EnumUtils.HasAttribute<DefenceAttribute>(formation);
        }
        public static bool IsOffence(this FormationType formation)
        {
            return EnumUtils.HasAttribute<OffenceAttribute>(formation);
        }
    }
}
