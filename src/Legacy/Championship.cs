using System;
using System.Collections.Generic;
using FootbalTycoon.Enums;
using SyroLio.Core;

namespace FootbalTycoon.Domain
{
	/// <summary>
	/// Base for League and Cup; CurrentRound is an int that sits beside the Rounds list.
	/// CurrentRound counts the rounds played, so Rounds[CurrentRound] is the next one.
	/// </summary>
	public abstract class Championship : Observable
	{
		public List<Round> Rounds;
		public int CurrentRound;
		public DateTime NextRoundTime;
		public DateTime LeagueStartDate;
		public bool IsFinished;
		/// <summary>
		/// Id of the user's team, set when a round is played.
		/// </summary>
		public string UserTeamId;

		public void ConsumeCurrentRound(Team team)
		{
			PlayCurrentRound(team, false);
		}

		/// <summary>
		/// A sold match is played like the others, then goals are given to the opponent until the
		/// user's team has lost it.
		/// </summary>
		public void ConsumeCurrentRoundSell(Team team)
		{
			PlayCurrentRound(team, true);
		}

		public Match GetNextMatch(Team team)
		{
			return Rounds[CurrentRound].GetMatchByTeam(team);
		}

		/// <summary>
		/// Index of the round played last.
		/// </summary>
		public int GetLastCupCurrentRound()
		{
			return CurrentRound - 1;
		}

		/// <summary>
		/// Rebuilds from the played results what depends on them, after the user's match result
		/// changed.
		/// </summary>
		public void UpdateCurrentMatchResult()
		{
			UpdateStandings();
		}

		/// <summary>
		/// Brings standings and IsFinished in line with the rounds played.
		/// </summary>
		protected abstract void UpdateStandings();

		private void PlayCurrentRound(Team team, bool isSold)
		{
			UserTeamId = team.Id;
			var userMatch = GetNextMatch(team);
			userMatch.UpdateTeam(team);
			foreach (var match in Rounds[CurrentRound].Matches)
			{
				match.Play();
			}
			while (isSold && userMatch.MatchResult.GetMatchResultType(team) != MatchResultType.Loss)
			{
				userMatch.InsertNewEvent(userMatch.MatchResult.Events.Length - 1, MatchEventType.Goal,
					userMatch.HomeTeam.Id != team.Id, true);
			}

			CurrentRound++;
			NextRoundTime = NextRoundTime.Add(AppConfig.Leagues.TimeBetweenRounds);
			UpdateStandings();
		}
	}
}
