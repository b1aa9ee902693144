/*
 * Runs a pop-up that lists a team's substitute and reserve players. Tapping one either adds that
 * player at an empty team position or swaps them with the player the window was opened for. The
 * table's rows are rebuilt whenever the window model changes, and click handlers are attached to
 * cells as they become visible. On close and on release the table is emptied so no stale rows
 * remain.
 */
using System.Collections.Generic;
using FootbalTycoon.Components.Flurry;
using FootbalTycoon.Domain;
using FootbalTycoon.UI.Components;
using FootbalTycoon.UI.Components.Table;
using FootbalTycoon.UI.CustomScroll;
using FootbalTycoon.UI.Game.Components.PopUps.GKSellPopUp;
using FootbalTycoon.UI.Game.Components.Windows.TeamWindow.TeamPlayersListTab.PlayersTable;
using LinqTools;
using SyroLio.Core;
using UnityEngine;

namespace FootbalTycoon.UI.Game.Components.Windows.ReplaceWindow
{
    public sealed class ReplaceWindowController : PopUpWindowControllerWithModel<ReplaceWindowModel>
    {
        #region Fields

        [SerializeField] private Table _table;
        [SerializeField] private ExtendedButton _closeButton;

        /// <summary>
        /// Set to the chosen player just before the window closes; it keeps its previous value if
        /// the window is closed without a choice.
        /// </summary>
        public Player NewPlayer;
        public static Player oldPlayer;
        #endregion


        protected override void OnStart()
        {
            base.OnStart();

            _closeButton.PointerClick.AddListener(OnCloseButtonClicked);
            _table.CellsBecameVisible += OnTableCellsBecameVisible;
            _table.ReloadTable();
        }

        protected override void OnPopUpStart(object[] args)
        {
            base.OnPopUpStart(args);
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();

            _closeButton.PointerClick.RemoveListener(OnCloseButtonClicked);

            // Only the cells visible now are unhooked, matching OnTableCellsBecameVisible, which
            // hooks cells as they appear.
            foreach (var cell in _table.GetVisibleViewsList())
            {
                cell.Clicked -= OnReplaceSelected;
            }

            _table.CellsBecameVisible -= OnTableCellsBecameVisible;
            _table.Model = null;
            _table.ReloadTable();
        }

        private void OnTableCellsBecameVisible(IEnumerable<TableCell> cells)
        {
            foreach (var cell in cells.Cast<PlayerCellController>())
            {
                // Removing before adding keeps a single handler when a cell becomes visible again,
                // so one tap never runs OnReplaceSelected twice.
                cell.Clicked -= OnReplaceSelected;
                cell.Clicked += OnReplaceSelected;
            }
        }

        private void OnReplaceSelected(TableCell tableCell)
        {
            MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.ButtonClick);
            
            var cell = tableCell as PlayerCellController;

            // The pick is blocked when Team.GoalkeeperCheck() is false, the team already has 10 or
            // more players and the chosen player is not a goalkeeper. For example, with 10
            // players, a failing check and a defender chosen, the goalkeeper pop-up opens and
            // nothing changes.
            if (!PopUpWindowModel.Team.GoalkeeperCheck() && PopUpWindowModel.Team.TeamPlayers.Count >= 10 &&
                cell.CellModel.Player.Role != Enums.PlayerRole.GoalKeeper)
            {
                MonoSingleton<PopUpController>.Instance.CreatePopUp<GKSellPopUpWindow>();
                return;
            }

            // A null Player means the window was opened for an empty slot, so the choice is added
            // at TeamPosition; otherwise the swap is logged and then performed.
            if (PopUpWindowModel.Player == null)
            {
                MonoSingleton<MainSingletonController>.Instance.AddToTeam(cell.CellModel.Player,
                    PopUpWindowModel.TeamPosition);
            }
            else
            {
                MonoSingleton<FlurryController>.Instance.LogPlayerReplace(PopUpWindowModel.Player, cell.CellModel.Player);
                MonoSingleton<MainSingletonController>.Instance.ReplacePlayer(PopUpWindowModel.Player, cell.CellModel.Player);
            }
            NewPlayer = cell.CellModel.Player;
            PopUpWindowModel.Team.SetChanged();
            Close();
        }

        protected override void OnClosed()
        {
            base.OnClosed();

            // Clearing the model means a reopened window shows no rows until a new model arrives.
            _table.Model = null;
            _table.ReloadTable();
        }

        protected override void OnPopUpWindowModelApplied(ReplaceWindowModel model)
        {
            base.OnPopUpWindowModelApplied(model);

            if (model == null)
            {
                return;
            }
        }

        protected override void OnPopUpWindowModelChanged(ReplaceWindowModel model)
        {
            // A fresh table model is built on every change, so the rows follow the latest
            // ReplaceDataProvider.
            _table.Model = new TableModel(model.ReplaceDataProvider, 1, typeof(PlayerCompositeCell));
        }

        /// <summary>
        /// The base handler is not called, so whatever the base does on the Android back button is
        /// skipped for this window.
        /// </summary>
        protected override void OnAndroidBackButtonDown()
        {
        }

        private void OnCloseButtonClicked()
        {
            MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.OkButtonClick);
            Close();
        }
    }
}
