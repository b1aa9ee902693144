using System;
using System.Linq;
using FootbalTycoon.Domain;
using FootbalTycoon.Enums;
using FootbalTycoon.Services;

namespace FootbalTycoon.UI.Game.Components
{
    /// <summary>
    /// Applies time, match results and squad changes to the user's team and marks it changed.
    /// </summary>
    public sealed class TeamController
    {
        private readonly Team _model;

        public TeamController(Team model) => _model = model;

        /// <summary>
        /// Ages the players and moves the ones who retire to RetiredPlayers, where the main screen
        /// picks them up one by one. Only a retirement marks the team changed; the periodic model
        /// save keeps the players' fitness.
        /// </summary>
        public void UpdateTime(DateTime currentDate)
        {
            foreach (var player in _model.Players)
            {
                player.UpdateTime(currentDate);
            }

            var retiredPlayers = _model.Players.Where(p => p.IsRetired).ToList();
            if (retiredPlayers.Count == 0)
            {
                return;
            }

            foreach (var player in retiredPlayers)
            {
                _model.Players.Remove(player);
                _model.RetiredPlayers.Add(player);
            }

            _model.SetChanged();
        }

        public void ApplyMatchResult(MatchResult matchResult)
        {
            _model.ApplyMatchResult(matchResult);
            _model.SetChanged();
        }

        /// <summary>
        /// Redo path of ApplyMatchResult for a re-resolved result.
        /// </summary>
        public void UpdateMatchResult(MatchResult matchResult)
        {
            _model.UpdateMatchResult(matchResult);
            _model.SetChanged();
        }

        /// <summary>
        /// A new player joins the line-up while it has room, else the reserve. The news tells whether
        /// he is fitter than the line-up's average.
        /// </summary>
        public void AddNewPlayer(Player player)
        {
            var teamPlayers = _model.TeamPlayers;
            var isBetter = teamPlayers.Count == 0 ||
                           player.CurrentFitness >= teamPlayers.Average(p => p.CurrentFitness);

            player.Team = _model;
            player.TeamPosition = _model.IsTeamFull ? TeamPosition.Reserve : TeamPosition.Main;
            _model.Players.Add(player);
            NewsService.LogNews(isBetter ? NewsEventType.BetterPlayerRecruited : NewsEventType.WorsePlayerRecruited,
                false);
            _model.SetChanged();
        }

        public void AddToTeam(Player player, TeamPosition position)
        {
            player.TeamPosition = position;
            _model.SetChanged();
        }

        public void MoveToReserve(Player player)
        {
            player.TeamPosition = TeamPosition.Reserve;
            _model.SetChanged();
        }

        /// <summary>
        /// The two players swap their positions.
        /// </summary>
        public void ReplacePlayer(Player player, Player newPlayer)
        {
            var position = newPlayer.TeamPosition;
            newPlayer.TeamPosition = player.TeamPosition;
            player.TeamPosition = position;
            _model.SetChanged();
        }

        /// <summary>
        /// Removes the player; the caller credits the price.
        /// </summary>
        public void SellPlayer(Player player)
        {
            _model.Players.Remove(player);
            _model.SetChanged();
        }

        /// <summary>
        /// The players' coach bonus starts again from the hiring date.
        /// </summary>
        public void PurchaseCoach(Coach coach, DateTime currentDate)
        {
            _model.Coach = coach;
            foreach (var player in _model.Players)
            {
                player.NewCoachHired(currentDate);
            }

            _model.SetChanged();
        }

        /// <summary>
        /// The jersey shows the sponsor's company; Jersey.kEmptySponsorIndex (-1) shows none.
        /// </summary>
        public void NewJerseySponsorHired(int sponsorIndex)
        {
            _model.Jersey.SponsorIndex = sponsorIndex;
            _model.SetChanged();
        }
    }
}
