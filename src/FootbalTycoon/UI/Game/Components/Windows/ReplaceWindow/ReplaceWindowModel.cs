/*
 * Builds the data behind the replace window: the player to replace (null when an empty slot is
 * being filled), the team, the target position, and a data provider listing the team's substitutes
 * followed by its reserves.
 */
using System;
using System.Collections.Generic;
using FootbalTycoon.Domain;
using FootbalTycoon.UI.Components.Table;
using FootbalTycoon.UI.Game.Components.Windows.TeamWindow.TeamPlayersListTab.PlayersTable;
using LinqTools;
using SyroLio.Core;

namespace FootbalTycoon.UI.Game.Components.Windows.ReplaceWindow
{
    public sealed class ReplaceWindowModel : Observable
    {
        public Team Team;
        public Player Player;
        public Enums.TeamPosition TeamPosition;
        public VirtualLocalDataProvider ReplaceDataProvider;

        public static ReplaceWindowModel CreateReplaceWindowModel(Player player, Team team,
            Enums.TeamPosition teamPosition)
        {
            var model = new ReplaceWindowModel();
            model.Player = player;
            model.Team = team;
            model.TeamPosition = teamPosition;

            // Substitutes come first, then reserves, each tagged with its own position. With 5
            // subs and 3 reserves the list holds 8 rows, with the reserves at indices 5 to 7.
            var list = model.Team.SubPlayers.Select(p => new PlayerCellModel(p, false, false, Enums.TeamPosition.Sub))
                .Cast<TableCellModel>().ToList();
            
            list.AddRange(model.Team.ReservePlayers
                .Select(p => new PlayerCellModel(p, false, false, Enums.TeamPosition.Reserve)).Cast<TableCellModel>().ToList());

            
            model.ReplaceDataProvider =
                new VirtualLocalDataProvider(list.Count, list.Count, list.Count, 1, typeof(PlayerCellModel),
                    list);

            return model;
        }
    }
}
