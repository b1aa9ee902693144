using FootbalTycoon.Domain;
using SyroLio.Core;

namespace FootbalTycoon.UI.Game.Components.PopUps.UnreadNewsPopUp
{
    /// <summary>
    /// One news item to show, with the news it belongs to; CanOpenNews offers the way to the
    /// news window.
    /// </summary>
    public sealed class UnreadNewsPopUpWindowModel : Observable
    {
        public NewsEvent NewsEvent;
        public UserNews UserNews;
        public Team Team;
        public bool CanOpenNews;

        public static UnreadNewsPopUpWindowModel CreateUnreadNewsPopUpWindowModel(NewsEvent newsEvent, UserNews userNews,
            Team team, bool canOpenNews)
        {
            return new UnreadNewsPopUpWindowModel
            {
                NewsEvent = newsEvent,
                UserNews = userNews,
                Team = team,
                CanOpenNews = canOpenNews
            };
        }
    }
}
