using System.Collections.Generic;
using System.Linq;
using FootbalTycoon.Domain;
using FootbalTycoon.Enums;
using FootbalTycoon.UI.Components.Table;
using FootbalTycoon.UI.Game.Components.Windows.TeamWindow.TeamPlayersListTab.PlayersTable;
using SyroLio.Core;

namespace FootbalTycoon.UI.Game.Components.Windows.TeamWindow
{
    /// <summary>
    /// The squad as the team window shows it: line-up, substitutes and reserves in that order, the
    /// selected player and the chemistry links of the line-up.
    /// </summary>
    public sealed class TeamWindowModel : Observable
    {
        public UserProfile User;
        public Team Team;
        /// <summary>
        /// Opens the window with the individual training offer for Player.
        /// </summary>
        public bool IsIndividualTraining;
        /// <summary>
        /// The player whose card is shown, null when none is.
        /// </summary>
        public Player Player;
        public VirtualLocalDataProvider PlayersDataProvider;
        public List<ChemistryConnection> ChemistryConnections;

        /// <summary>
        /// Mean strength of the line-up's links, from 0 (no match) to 1 (all full matches).
        /// </summary>
        public float ChemistryBonus
        {
            get
            {
                return ChemistryConnections.Count == 0
                    ? 0f
                    : ChemistryConnections.Average(c => c.GetConnectionType().GetValue());
            }
        }

        public static TeamWindowModel CreateTeamWindowModel(UserProfile user, Team team, bool isIndividualTraining,
            Player player = null)
        {
            var model = new TeamWindowModel();
            model.User = user;
            model.Team = team;
            model.IsIndividualTraining = isIndividualTraining;
            model.Player = player;
            model.UpdatePlayers();

            return model;
        }

        /// <summary>
        /// Rebuilds the rows and links from the team as it is now; a selected player who left the
        /// club is dropped.
        /// </summary>
        public void UpdatePlayers()
        {
            if (Player != null && !Team.Players.Contains(Player))
            {
                Player = null;
            }

            var list = Team.TeamPlayers.Concat(Team.SubPlayers).Concat(Team.ReservePlayers)
                .Select(p => new PlayerCellModel(p, p == Player, !p.IsTrainingDone, p.TeamPosition))
                .Cast<TableCellModel>().ToList();

            PlayersDataProvider = new VirtualLocalDataProvider(list.Count, list.Count, list.Count, 1,
                typeof(PlayerCellModel), list);

            // Each line-up player is linked to the next one in role order, goalkeeper first.
            var lineUp = Team.TeamPlayers.OrderBy(p => p.Role).ToList();
            ChemistryConnections = new List<ChemistryConnection>();
            for (int i = 0; i < lineUp.Count - 1; i++)
            {
                ChemistryConnections.Add(new ChemistryConnection(
                    new PlayerSlot {Role = lineUp[i].Role, Player = lineUp[i]},
                    new PlayerSlot {Role = lineUp[i + 1].Role, Player = lineUp[i + 1]}));
            }
        }
    }
}
