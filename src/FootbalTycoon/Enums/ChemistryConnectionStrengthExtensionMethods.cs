/*
 * Attaches a float to each chemistry strength value through ChemistryConnectionValueAttribute, and
 * GetValue reads that float back through EnumUtils.GetAttribute.
 */
using System;

namespace FootbalTycoon.Enums
{
    public class ChemistryConnectionValueAttribute : Attribute
    {
        public float Value;

        public ChemistryConnectionValueAttribute(float value)
        {
            Value = value;
        }
    }

    public static class ChemistryConnectionStrengthExtensionMethods
	{
        public static float GetValue(this ChemistryConnectionStrengthType type)
        {
            return EnumUtils.GetAttribute<ChemistryConnectionValueAttribute>(type).Value;
        }
	}
}
