using System;
using System.Collections.Generic;
using System.Linq;
using SyroLio.Data;
using SyroLio.Data.Serialization;

namespace FootbalTycoon.Domain
{
   
    public sealed class UserNews : UnityConfig <UserNews, JSonSerializationPolicy>
    {
        public Stack <NewsEvent> NewsEvents = new Stack<NewsEvent>();
        public Stack<NewsEvent> UnreadNews= new Stack<NewsEvent>();
        internal List<NewsEvent> CacheNews = new List<NewsEvent>();


		/// <summary>
		/// Pushes onto both stacks so the event shows in the full history and counts as unread,
		/// then persists at once.
		/// </summary>
		public void AddEvent(NewsEvent newsEvent)
		{
			NewsEvents.Push(newsEvent);
			UnreadNews.Push(newsEvent);
			Save(StorageType.Documents);
			SetChanged();
		}

        public void CacheEvent(NewsEvent newsEvent)
        {
            CacheNews.Add(newsEvent);
        }

        /// <summary>
        /// Removes, for each cached event, the newest event of the same Type from both stacks, then
        /// clears the cache, saves and notifies.
        /// </summary>
        public void RemoveCacheEvent()
        {
            List<NewsEvent> cachedNewsEvents = NewsEvents.ToList();
            List<NewsEvent> cachedUnreadNews = UnreadNews.ToList();
            
            for (int i = 0; i < CacheNews.Count; i++)
            {
                // Matches by Type only, so one entry per cached event goes, even if it is a
                // different event of that type; no match removes nothing.
                cachedNewsEvents.Remove(
                    cachedNewsEvents.FirstOrDefault(first => first.Type == CacheNews[i].Type));
                
                cachedUnreadNews.Remove(
                    cachedUnreadNews.FirstOrDefault(first => first.Type == CacheNews[i].Type));
            }
            
            // Stack.ToList yields top first, so the list is reversed before rebuilding to keep the
            // newest item on top.
            NewsEvents = new Stack<NewsEvent>(Enumerable.Reverse(cachedNewsEvents));
			UnreadNews = new Stack<NewsEvent>(Enumerable.Reverse(cachedUnreadNews));
            CacheNews = new List<NewsEvent>();
            
            Save(StorageType.Documents);
            SetChanged();
        }
    }
}
