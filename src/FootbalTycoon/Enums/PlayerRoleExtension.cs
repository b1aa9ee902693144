/*
 * CanScore is true for every role except those marked CannotScore. The two name methods read full
 * and short role names from AppConfig.Texts.
 */
using System;

namespace FootbalTycoon.Enums
{
    public sealed class CannotScoreAttribute : Attribute
    {
    }

    public static class PlayerRoleExtension
    {
        public static bool CanScore(this PlayerRole playerRole)
        {
            return !EnumUtils.HasAttribute<CannotScoreAttribute>(playerRole);
        }

        public static string GetRoleName(this PlayerRole role)
        {
            return AppConfig.Texts.PlayerRolesNames[role];
        }

        public static string GetShortenedRoleName(this PlayerRole role)
        {
            return AppConfig.Texts.PlayerShortenedRoles[role];
        }
    }
}
