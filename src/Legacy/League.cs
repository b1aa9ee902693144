using System;
using System.Collections.Generic;
using System.Linq;
using FootbalTycoon.Enums;
using FootbalTycoon.Services;
using SyroLio.Core;

namespace FootbalTycoon.Domain
{
	/// <summary>
	/// League championship, with a division and a standings ladder.
	/// </summary>
	public sealed class League : Championship
	{
		/// <summary>
		/// Line-up of a team made for the league: a 4-4-2.
		/// </summary>
		internal static readonly PlayerRole[] kRivalRoles =
		{
			PlayerRole.GoalKeeper, PlayerRole.DefenderRight, PlayerRole.DefenderLeft, PlayerRole.DefenderCenter,
			PlayerRole.DefenderCenter, PlayerRole.MiddlefieldRight, PlayerRole.MiddlefieldLeft,
			PlayerRole.MiddlefieldCenter, PlayerRole.MiddlefieldCenter, PlayerRole.Striker, PlayerRole.Striker
		};

		public DivisionType Division;

		public List<LeagueTeam> Ladder;

		/// <summary>
		/// The next season of the given league, or the first season in the lowest division when
		/// there is none. The user's final place moves the division; the other teams that finished
		/// outside the promotion and demotion places stay when the division is the same, and new
		/// teams fill the league up to TeamsCount. Every team meets every other at home and away.
		/// </summary>
		public static League CreateLeague(DateTime currentDate, League previousLeague, Team team)
		{
			var league = new League
			{
				Division = previousLeague == null ? DivisionType.D2 : previousLeague.GetNextDivision(team),
				LeagueStartDate = currentDate,
				NextRoundTime = currentDate.Add(AppConfig.Leagues.TimeBetweenRounds)
			};

			var teams = new List<Team> { team };
			if (previousLeague != null && previousLeague.Division == league.Division)
			{
				var stayingTeams = previousLeague.Ladder
					.Where((leagueTeam, spot) => leagueTeam.Team.Id != team.Id && previousLeague.GetPlaceChange(spot) == 0)
					.Select(leagueTeam => leagueTeam.Team).ToList();
				foreach (var stayingTeam in stayingTeams)
				{
					stayingTeam.ContinueDivision(league.Division);
				}
				teams.AddRange(stayingTeams);
			}
			while (teams.Count < AppConfig.Leagues.TeamsCount)
			{
				var rival = CreateRivalTeam(league.Division, currentDate);
				if (teams.All(t => t.Name != rival.Name))
				{
					teams.Add(rival);
				}
			}

			league.Ladder = teams.Select(t => new LeagueTeam { Team = t }).ToList();
			league.Rounds = CreateRounds(teams.OrderBy(t => MathUtil.random(0f, 1f)).ToList());
			league.UpdateStandings();
			return league;
		}

		/// <summary>
		/// Zero-based place in the ladder; -1 for a team not in the league.
		/// </summary>
		public int GetTeamLadderSpot(Team team)
		{
			return Ladder.FindIndex(leagueTeam => leagueTeam.Team.Id == team.Id);
		}

		public LeagueTeam GetLeagueTeam(Team team)
		{
			return Ladder.FirstOrDefault(leagueTeam => leagueTeam.Team.Id == team.Id);
		}

		/// <summary>
		/// Recounts the ladder from the rounds played: points, then goal difference, then goals
		/// scored.
		/// </summary>
		protected override void UpdateStandings()
		{
			var rows = Ladder.Select(leagueTeam => new LeagueTeam { Team = leagueTeam.Team }).ToList();
			foreach (var match in Rounds.Take(CurrentRound).SelectMany(round => round.Matches))
			{
				rows.First(row => row.Team.Id == match.HomeTeam.Id).AddMatchResult(match.MatchResult);
				rows.First(row => row.Team.Id == match.AwayTeam.Id).AddMatchResult(match.MatchResult);
			}

			Ladder = rows.OrderByDescending(row => row.Points)
				.ThenByDescending(row => row.GoalsScored - row.GoalsReceived)
				.ThenByDescending(row => row.GoalsScored).ToList();
			for (var i = 0; i < Ladder.Count; i++)
			{
				Ladder[i].Rank = i + 1;
			}
			IsFinished = CurrentRound >= Rounds.Count;
		}

		private DivisionType GetNextDivision(Team team)
		{
			var change = GetPlaceChange(GetTeamLadderSpot(team));
			return change > 0 ? Division.GetPromotedDivisionType()
				: change < 0 ? Division.GetDemotedDivisionType()
				: Division;
		}

		/// <summary>
		/// 1 for a promotion place, -1 for a demotion place, else 0.
		/// </summary>
		private int GetPlaceChange(int spot)
		{
			return spot < AppConfig.Leagues.PromotionPlaces ? 1
				: spot >= Ladder.Count - AppConfig.Leagues.DemotionPlaces ? -1
				: 0;
		}

		private static Team CreateRivalTeam(DivisionType division, DateTime currentDate)
		{
			var formations = EnumUtils.GetValues<FormationType>();
			var team = new Team
			{
				Name = PlayerService.GetRandomName()[1],
				Coach = Coach.CreateCoach(),
				Formation = formations[MathUtil.random(0, formations.Count - 1)],
				Jersey = CreateRandomJersey()
			};
			foreach (var role in kRivalRoles)
			{
				team.Players.Add(Player.CreatePlayer(role, PlayerRole.None, 0, team, currentDate));
			}
			team.ContinueDivision(division);
			return team;
		}

		internal static Jersey CreateRandomJersey()
		{
			var colorsCount = AppConfig.Colors.JerseyColors.Count();
			var patterns = EnumUtils.GetValues<JerseyPattern>();
			return new Jersey
			{
				BackColor = new JerseyColor { ColorIndex = MathUtil.random(0, colorsCount - 1) },
				PatternColor = new JerseyColor { ColorIndex = MathUtil.random(0, colorsCount - 1) },
				Pattern = patterns[MathUtil.random(0, patterns.Count - 1)],
				SponsorIndex = Jersey.kEmptySponsorIndex
			};
		}

		/// <summary>
		/// Round robin by the circle method: the first team stays, the others turn one place each
		/// round. The second half repeats the first with home and away swapped.
		/// </summary>
		private static List<Round> CreateRounds(List<Team> teams)
		{
			var rounds = new List<Round>();
			var count = teams.Count;
			for (var r = 0; r < count - 1; r++)
			{
				var matches = new List<Match>();
				for (var i = 0; i < count / 2; i++)
				{
					var first = teams[i];
					var second = teams[count - 1 - i];
					matches.Add(r % 2 == 0
						? new Match { HomeTeam = first, AwayTeam = second, DrawIsPossible = true }
						: new Match { HomeTeam = second, AwayTeam = first, DrawIsPossible = true });
				}
				rounds.Add(new Round { Matches = matches });
				teams.Insert(1, teams[count - 1]);
				teams.RemoveAt(count);
			}

			rounds.AddRange(rounds.Select(round => new Round
			{
				Matches = round.Matches.Select(m => new Match { HomeTeam = m.AwayTeam, AwayTeam = m.HomeTeam, DrawIsPossible = true }).ToList()
			}).ToList());
			return rounds;
		}
	}
}
