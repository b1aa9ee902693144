/*
 * A news item's type, its sub index and its date.
 */
using System;
using FootbalTycoon.Enums;
using SyroLio.Core;

namespace FootbalTycoon.Domain
{
	public sealed class NewsEvent : Observable
	{
		public NewsEventType Type;
		public int SubIndex;
		public DateTime Date;
	}
}
