/*
 * Stores a personality group number in PersonalitySubTypeAttribute, reads it back through
 * EnumUtils.GetAttribute and looks up display names in AppConfig.Texts.
 */
using System;

namespace FootbalTycoon.Enums
{
    public class PersonalitySubTypeAttribute : Attribute
    {
        public int SubType;

        public PersonalitySubTypeAttribute(int subType)
        {
            SubType = subType;
        }
    }

    public static class PersonalityTypeExtensions
    {
        public static int GetSubType(this PersonalityType type)
        {
            return EnumUtils.GetAttribute<PersonalitySubTypeAttribute>(type).SubType;
        }
        
        public static string GetPersonalityName(this PersonalityType type)
        {
            return AppConfig.Texts.PersonalityNames[type];
        }

    }
}
