using System;
using System.Collections.Generic;
using System.Linq;
using FootbalTycoon.Enums;
using SyroLio.Data;
using SyroLio.Data.Serialization;

namespace FootbalTycoon.Domain
{
    /// <summary>
    /// A club: the user's own, saved as its own file, and every other team of a championship. The
    /// line-up is the players at TeamPosition.Main.
    /// </summary>
    [Serializable]
    public sealed class Team : UnityConfig<Team, JSonSerializationPolicy>, IChampionshipTeam
    {
        public const int kTeamSize = 11;

        public string Id = Guid.NewGuid().ToString();
        public string Name;
        public Jersey Jersey;
        public FormationType Formation;
        public Coach Coach;
        public List<Player> Players = new List<Player>();
        public List<Player> RetiredPlayers = new List<Player>();
        public float FitnessCoef = 1f;
        /// <summary>
        /// One value per practice bar.
        /// </summary>
        public List<float> FitnessResult = new List<float> { 0f, 0f, 0f };
        public bool IsFitnessDone;

        string IChampionshipTeam.Id => Id;
        string IChampionshipTeam.Name => Name;
        FormationType IChampionshipTeam.Formation => Formation;
        Jersey IChampionshipTeam.Jersey => Jersey;

        public IList<Player> TeamPlayers => Players.Where(p => p.TeamPosition == TeamPosition.Main).ToList();

        public IEnumerable<Player> SubPlayers => Players.Where(p => p.TeamPosition == TeamPosition.Sub);

        public IEnumerable<Player> ReservePlayers => Players.Where(p => p.TeamPosition == TeamPosition.Reserve);

        public bool IsTeamFull => TeamPlayers.Count >= kTeamSize;

        public bool InsufficientPlayers => TeamPlayers.Count < kTeamSize;

        public bool IsEmpty => Players.Count == 0;

        public long SeasonWages => Players.Sum(p => p.GetSeasonWage());

        public void Save()
        {
            Save(StorageType.Documents);
        }

        public bool GoalkeeperCheck()
        {
            return TeamPlayers.Any(p => p.Role == PlayerRole.GoalKeeper);
        }

        /// <summary>
        /// Null when the line-up is empty.
        /// </summary>
        public Player GetRandomPlayer()
        {
            var players = TeamPlayers;
            return players.Count == 0 ? null : players[MathUtil.random(0, players.Count - 1)];
        }

        /// <summary>
        /// Short names of the line-up players whose role can score.
        /// </summary>
        public List<string> GetScorablePlayers()
        {
            return TeamPlayers.Where(p => p.Role.CanScore()).Select(p => p.ShortenedFullName).ToList();
        }

        public long GetCoachReplacePrice()
        {
            return AppConfig.Team.CoachReplacePrice;
        }

        /// <summary>
        /// The line-up's fitness scaled by the practice coefficient and the match modifiers; a
        /// defence formation gains against an offence one, an offence one against free play. A
        /// bonus of -1 (a disqualified team) leaves about nothing.
        /// </summary>
        public int GetTotalTeamFitness(float pregameBonus, float gameRandomModifier, FormationType opponentFormation)
        {
            var formationModifier = Formation.IsDefence() && opponentFormation.IsOffence() ||
                                    Formation.IsOffence() && opponentFormation == FormationType.FreePlay
                ? AppConfig.Match.FormationCounterModifier
                : 0f;
            var fitness = TeamPlayers.Sum(p => p.CurrentTotalFitness) * FitnessCoef *
                          (1f + pregameBonus + gameRandomModifier + formationModifier);
            return Math.Max(0, (int) fitness);
        }

        public void PromoteDivision(DivisionType newDivision)
        {
            ContinueDivision(newDivision);
        }

        public void DemoteDivision(DivisionType newDivision)
        {
            ContinueDivision(newDivision);
        }

        /// <summary>
        /// Gives every player a fitness drawn from the division's range for the new season.
        /// </summary>
        public void ContinueDivision(DivisionType newDivision)
        {
            var fitnessRange = AppConfig.Leagues.FitnessByDivision[newDivision];
            foreach (var player in Players)
            {
                player.CurrentFitness = MathUtil.random(fitnessRange[0], fitnessRange[1]);
            }
        }

        public void ApplyMatchResult(MatchResult matchResult)
        {
            foreach (var player in Players)
            {
                player.ApplyMatchResult(matchResult);
                player.UpdateStatusAfterMatch();
            }
        }

        public void UpdateMatchResult(MatchResult matchResult)
        {
            foreach (var player in Players)
            {
                player.UpdateMatchResult(matchResult);
            }
        }
    }
}
