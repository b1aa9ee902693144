/*
 * Defines two marker attributes and reads them: IsStadiumFacility is true when the marker is
 * present, and HasImageCounter is true unless NoImageCounter is present. GetFacilityName looks the
 * name up in AppConfig.Texts.
 */
using System;

namespace FootbalTycoon.Enums
{
    public sealed class NoImageCounterAttribute : Attribute
    {
    }

    public sealed class IsStadiumFacilityAttribute : Attribute
    {
    }

    public static class FacilityTypeExtensions
    {
        public static string GetFacilityName(this FacilityType type)
        {
            return AppConfig.Texts.FacilityNames[type];
        }

        public static bool IsStadiumFacility(this FacilityType type)
        {
            return EnumUtils.HasAttribute<IsStadiumFacilityAttribute>(type);
        }

        public static bool HasImageCounter(this FacilityType type)
        {
            return !EnumUtils.HasAttribute<NoImageCounterAttribute>(type);
        }
    }
}
