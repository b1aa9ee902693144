/*
 * Looks up the display text configured for a news event type.
 */
namespace FootbalTycoon.Enums
{
    public static class NewsEventTypeExtension
    {
        public static string GetNewsText(this NewsEventType type)
        {
            return AppConfig.Texts.NewsScreen.NewsTexts[type];
        }
    }
}
