using FootbalTycoon.Domain;
using FootbalTycoon.Enums;

namespace FootbalTycoon.Services
{
    /// <summary>
    /// Writes news of the current game time into the current model's UserNews. Cached news, a
    /// match result's own, is what a re-resolved match result takes back with RemoveCacheNews.
    /// </summary>
    public static class NewsService
    {
        public static void LogNews(NewsEventType type, bool cache = false)
        {
            var model = UpdatedAppModel.Instance;
            var newsEvent = new NewsEvent();
            newsEvent.Type = type;
            newsEvent.Date = model.User.CurrentGameTime;
            model.UserNews.AddEvent(newsEvent);
            if (cache)
            {
                model.UserNews.CacheEvent(newsEvent);
            }
        }

        public static void RemoveCacheNews()
        {
            UpdatedAppModel.Instance.UserNews.RemoveCacheEvent();
        }
    }
}
