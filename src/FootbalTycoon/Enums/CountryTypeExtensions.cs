/*
 * Reads a country's group number from its CountrySubType attribute and its display name from
 * AppConfig.Texts.CountryNames. Both return values as stored, so a value missing there fails
 * there.
 */
using System;


namespace FootbalTycoon.Enums
{
    public class CountrySubTypeAttribute : Attribute
    {
        public int SubType;

        public CountrySubTypeAttribute(int subType)
        {
            SubType = subType;
        }
    }

    public static class CountryTypeExtensions
    {
        public static int GetSubType(this CountryType type)
        {
            return EnumUtils.GetAttribute<CountrySubTypeAttribute>(type).SubType;
        }

        public static string GetCountryName(this CountryType type)
        {
            return AppConfig.Texts.CountryNames[type];
        }
    }
}
