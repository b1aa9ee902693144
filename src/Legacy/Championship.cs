using System;
using System.Collections.Generic;
using SyroLio.Core;

namespace Legacy
{
	/// <summary>
	/// Base for League and Cup; CurrentRound is an int that sits beside the Rounds list.
	/// </summary>
	public abstract class Championship : Observable
	{
		public List<Round> Rounds;
		public int CurrentRound;
		public DateTime NextRoundTime;
		public DateTime LeagueStartDate;
		public bool IsFinished;
	}
}
