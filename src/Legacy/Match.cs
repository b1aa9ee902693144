/*
 * A fixture between two teams, which Play fills with a simulated MatchResult. Play builds goal and
 * substitution events from the teams' fitness and sorts them by minute. It then frames them with
 * start, half-time and finish markers. A level score gets a deciding goal when draws are not
 * allowed. InsertNewEvent rebuilds the event array, so the score, counted from goal events,
 * changes with it.
 */
using System.Collections.Generic;
using System.Linq;
using FootbalTycoon.Enums;
using SyroLio.Core;

namespace FootbalTycoon.Domain
{
	public sealed class Match : Observable
	{
		public Team HomeTeam;
		public Team AwayTeam;
		public MatchResult MatchResult;
		public float HomeTeamPregameBonus;
		public float AwayTeamPregameBonus;
		public bool DrawIsPossible;
		
		/// <summary>
		/// A new list on every read, home team first.
		/// </summary>
		public List<Team> Participants 
		{
			get
			{
				List<Team> teams = new List<Team>();
				teams.Add(HomeTeam);
				teams.Add(AwayTeam);
				return teams;
			}
		}

		/// <summary>
		/// Sides are compared by Id; a team that plays neither side gets HomeTeam.
		/// </summary>
		public Team GetOpponent(Team team)
		{
			return HomeTeam.Id == team.Id ? AwayTeam : HomeTeam;
		}

		/// <summary>
		/// Puts the given instance in place of its loaded copy, in the sides and in the result.
		/// </summary>
		public void UpdateTeam(Team team)
		{
			// Both sides are checked, so a match of the team against itself would replace both.
			if (HomeTeam.Id == team.Id)
			{
				HomeTeam = team;
			}
			if (AwayTeam.Id == team.Id)
			{
				AwayTeam = team;
			}
			// An unplayed match has no result, so only the sides are swapped.
			if (MatchResult == null)
			{
				return;
			}
			for (var i = 0; i < MatchResult.Teams.Length; i++)
			{
				if (MatchResult.Teams[i].Id == team.Id)
				{
					MatchResult.Teams[i] = team;
				}
			}
			foreach (var matchEvent in MatchResult.Events.Where(e => e.IsTeamEvent(team)))
			{
				matchEvent.Team = team;
			}
		}

		/// <summary>
		/// The new event takes the minute of the event before it; with no name given, a random
		/// scorer of the side is named.
		/// </summary>
		public MatchEvent InsertNewEvent(int index, MatchEventType type, bool isForHomeTeam, bool usePlayerName,
			string playerName = null)
		{
			// If a name is wanted and none is given, a random scorable player of the side is used;
			// this may still be null when the side has none.
			var team = isForHomeTeam ? HomeTeam : AwayTeam;
			if (usePlayerName && playerName == null)
			{
				playerName = GetRandomScorer(team);
			}

			var newEvent = new MatchEvent
			{
				Type = type,
				Team = team,
				PlayerName = usePlayerName ? playerName : null,
				Minutes = index > 0 ? MatchResult.Events[index - 1].Minutes : 0
			};
			// Events is an array, so insertion goes through a list and the array is replaced.
			var events = MatchResult.Events.ToList();
			events.Insert(index, newEvent);
			MatchResult.Events = events.ToArray();
			return newEvent;
		}

		/// <summary>
		/// Each side gets MaxRounds chances to score; a chance scores with its share of the two
		/// teams' fitness times GoalChanceModifier, kept within the configured bounds. A match that
		/// may not end level gets one more goal, more likely for the stronger side.
		/// </summary>
		internal void Play()
		{
			var config = AppConfig.Match;
			var homeFitness = HomeTeam.GetTotalTeamFitness(HomeTeamPregameBonus,
				MathUtil.random(config.GameRandomModifierMin, config.GameRandomModifierMax), AwayTeam.Formation);
			var awayFitness = AwayTeam.GetTotalTeamFitness(AwayTeamPregameBonus,
				MathUtil.random(config.GameRandomModifierMin, config.GameRandomModifierMax), HomeTeam.Formation);
			// With home fitness 60 and away fitness 40, homeShare is 0.6; if both are 0, the share
			// is an even 0.5.
			var homeShare = homeFitness + awayFitness > 0 ? homeFitness / (float) (homeFitness + awayFitness) : 0.5f;

			var events = new List<MatchEvent>();
			// In every round, the home side tries first, then the away side, each with its own
			// share.
			for (var i = 0; i < config.MaxRounds; i++)
			{
				AddChance(events, HomeTeam, homeShare);
				AddChance(events, AwayTeam, 1f - homeShare);
			}
			// Each team gets up to MaxSubstitute substitutions, each one timed between half time
			// and MinFullTimeMinues.
			foreach (var team in Participants)
			{
				for (var i = 0; i < config.MaxSubstitute; i++)
				{
					if (MathUtil.random(0f, 1f) < config.SubstitutionChance)
					{
						events.Add(new MatchEvent
						{
							Type = MatchEventType.Substitute, Team = team, PlayerName = GetRandomScorer(team),
							Minutes = MathUtil.random(config.GameHalfTimeMinutes, config.MinFullTimeMinues)
						});
					}
				}
			}

			// The finish is at least MinFullTimeMinues, or later if some event falls past it.
			var finish = events.Count == 0 ? config.MinFullTimeMinues : System.Math.Max(config.MinFullTimeMinues, events.Max(e => e.Minutes));
			events = events.OrderBy(e => e.Minutes).ToList();
			events.Insert(0, new MatchEvent { Type = MatchEventType.GameStart });
			// GameStart at minute 0 counts too, so half time lands after it and after every
			// earlier event. With half time at 45 and goals at 12, 30 and 50, the index is 3.
			events.Insert(events.Count(e => e.Minutes < config.GameHalfTimeMinutes),
				new MatchEvent { Type = MatchEventType.HalfTime, Minutes = config.GameHalfTimeMinutes });
			events.Add(new MatchEvent { Type = MatchEventType.GameFinish, Minutes = finish });
			MatchResult = new MatchResult { Events = events.ToArray(), Teams = new[] { HomeTeam, AwayTeam } };

			// The deciding goal goes in just before GameFinish, at the minute of the event before
			// it. It goes to the home side with probability homeShare.
			if (!DrawIsPossible && MatchResult.GetMatchResultType(HomeTeam) == MatchResultType.Draw)
			{
				InsertNewEvent(MatchResult.Events.Length - 1, MatchEventType.Goal, MathUtil.random(0f, 1f) < homeShare, true);
			}
		}

		private static void AddChance(List<MatchEvent> events, Team team, float fitnessShare)
		{
			var config = AppConfig.Match;
			// A share of 0.6 with a modifier of 0.5 gives 0.3, which is then held between
			// MinGoalChance and MaxGoalChance.
			var chance = UnityEngine.Mathf.Clamp(fitnessShare * config.GoalChanceModifier, config.MinGoalChance, config.MaxGoalChance);
			if (MathUtil.random(0f, 1f) < chance)
			{
				events.Add(new MatchEvent
				{
					Type = MatchEventType.Goal, Team = team, PlayerName = GetRandomScorer(team),
					Minutes = MathUtil.random(1, config.MaxGoalMinutes)
				});
			}
		}

		/// <summary>
		/// Null for a team with no scorable players.
		/// </summary>
		private static string GetRandomScorer(Team team)
		{
			var players = team.GetScorablePlayers();
			return players.Count == 0 ? null : players[MathUtil.random(0, players.Count - 1)];
		}
	}
}
