/*
 * Two stacks of news events, so the one pushed last is read first.
 */
using FootbalTycoon.Domain;
using System.Collections.Generic;
using SyroLio.Core;

namespace Legacy
{
	public sealed class UserNews : Observable
	{
		public Stack<NewsEvent> NewsEvents = new Stack<NewsEvent>();
		public Stack<NewsEvent> UnreadNews = new Stack<NewsEvent>();
	}
}
