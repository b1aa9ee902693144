/*
 * Keeps the news feed as two stacks, all events and unread events, plus a list of events queued
 * for removal. AddEvent pushes the same instance onto both stacks, so the newest is on top, then
 * saves and calls SetChanged. CacheEvent only queues an event; RemoveCacheEvent later applies the
 * queue, saves and calls SetChanged.
 */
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


		public void AddEvent(NewsEvent newsEvent)
		{
			NewsEvents.Push(newsEvent);
			UnreadNews.Push(newsEvent);
			Save(StorageType.Documents);
			SetChanged();
		}

        public void CacheEvent(NewsEvent newsEvent)
        {
            // Only queues the event: nothing is removed or saved until RemoveCacheEvent runs.
            CacheNews.Add(newsEvent);
        }

        /// <summary>
        /// Removes, for each cached event, the newest event of the same Type from both stacks, then
        /// clears the cache, saves and notifies.
        /// </summary>
        public void RemoveCacheEvent()
        {
            List<NewsEvent> newsEvents = NewsEvents.ToList();
            List<NewsEvent> unreadNews = UnreadNews.ToList();
            
            // Each cache entry removes one event, so two cached events of one Type remove the two
            // newest of that Type from each list.
            for (int i = 0; i < CacheNews.Count; i++)
            {
                newsEvents.Remove(
                    newsEvents.FirstOrDefault(newsEvent => newsEvent.Type == CacheNews[i].Type));
                
                unreadNews.Remove(
                    unreadNews.FirstOrDefault(newsEvent => newsEvent.Type == CacheNews[i].Type));
            }
            
            // Stack enumeration runs newest first, so the list is reversed before the constructor
            // pushes it: pushes A, B, C give [C, B, A], reversed [A, B, C], rebuilt with C on top
            // again.
            NewsEvents = new Stack<NewsEvent>(Enumerable.Reverse(newsEvents));
			UnreadNews = new Stack<NewsEvent>(Enumerable.Reverse(unreadNews));
            CacheNews = new List<NewsEvent>();
            
            Save(StorageType.Documents);
            SetChanged();
        }
    }
}
