/*
 * Looks up an ability's display name in AppConfig.Texts.
 */
namespace FootbalTycoon.Enums
{
    public static class PlayerAbilityExtension
    {
        public static string GetAbilityName(this PlayerAbility ability)
        {
            return AppConfig.Texts.PlayerAbilityNames[ability];
        }
    }
}
