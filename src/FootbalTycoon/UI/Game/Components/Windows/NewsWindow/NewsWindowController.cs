/*
 * Shows a user's news events in a scrolling table inside a pop-up window. Applying a model sorts
 * the events newest first, wraps each in a cell model and hands the list to a data provider that
 * backs the table. Each provider data update scrolls the table back to the top. Cells that become
 * visible get a click handler. Closing logs an ad-served event when the flags call for it, then
 * unhooks handlers, stops coroutines and clears the provider and table model, so the next opening
 * starts fresh.
 */
using System;
using System.Collections.Generic;
using LinqTools;
using FootbalTycoon.Components.Flurry;
using FootbalTycoon.Domain;
using FootbalTycoon.UI.Components;
using FootbalTycoon.UI.Components.Table;
using FootbalTycoon.UI.Game.Components.Windows.NewsWindow.NewsTable;
using SyroLio.Core;
using TMPro;
using UnityEngine;

namespace FootbalTycoon.UI.Game.Components.Windows.NewsWindow {
    public sealed class NewsWindowController : PopUpWindowControllerWithModel<UserNews> {
        [SerializeField] private FootbalTycoon.UI.Components.Table.Table _table;
        [SerializeField] private TextMeshProUGUI _caption;

        private NewsTableDataProvider _newsTableDataProvider;


        private bool _adWasClicked;

        private bool _adLoaded;

        protected override void OnStart() {
            base.OnStart();
            _caption.text = AppConfig.Texts.NewsScreen.Caption;
            SoundManager.Instance.PlayEffect(SoundEffect.NewsPaperOpen, false);
        }
        
        protected override void OnPopUpStart(object[] args) {
            base.OnPopUpStart(args);
            _table.CellsBecameVisible += OnTableCellsBecameVisible;
        }

        /// <summary>
        /// Both ad flags are reset after the check, so the next opening starts with neither set.
        /// </summary>
        protected override void OnClosed() {
            base.OnClosed();
            if(!_adWasClicked && _adLoaded) {
                FlurryController.Instance.LogAdServed(AdProviderType.AppMeisters, AdScreenType.News, false);
            }
            _adWasClicked = false;
            _adLoaded = false;
            // Unsubscribes the currently visible cells before the reload, because the reload
            // discards them along with the model.
            foreach(var cell in _table.GetVisibleViewsList().Cast<NewsEventCellController>()) {
                cell.Clicked -= OnNewsEventClicked;
            }
            _table.CellsBecameVisible -= OnTableCellsBecameVisible;
            StopAllCoroutines();
            if(_newsTableDataProvider != null) {
                _newsTableDataProvider.DataUpdated -= OnNewsTableDataProviderDataUpdated;
            }
            _newsTableDataProvider = null;
            _table.Model = null;
            _table.ReloadTable();
        }

        protected override void OnPopUpWindowModelApplied(UserNews model) {
            base.OnPopUpWindowModelApplied(model);
            // With a null model no provider is built and the table keeps its current model.
            if(model == null) {
                return;
            }
            // Events are ordered by Date descending, so the newest comes first; the full event
            // count is passed alongside the list.
            _newsTableDataProvider =
                new NewsTableDataProvider(model.NewsEvents.Count,
                                          10, 20, 1, typeof(NewsEventCellModel),
                                          model.NewsEvents.OrderByDescending(n => n.Date)
                                              .Select(n => new NewsEventCellModel(n))
                                              .Cast<TableCellModel>().ToList());
            _newsTableDataProvider.DataUpdated += OnNewsTableDataProviderDataUpdated;
            _table.Model = new TableModel(_newsTableDataProvider, 1, typeof(NewsEventCompositeCell));
        }

        private void OnNewsTableDataProviderDataUpdated() {
            // Vector2.one is the top-right corner of a ScrollRect, which puts a vertical list at
            // its top.
            ExecuteAfterDelay(0.01f, () => { _table.View.ScrollRect.normalizedPosition = Vector2.one; });
        }

        protected override void OnPopUpWindowModelChanged(UserNews model) { }

        private void OnTableCellsBecameVisible(IEnumerable<TableCell> cells) {
            foreach(var cell in cells.Cast<NewsEventCellController>()) {
                // Removing the handler before adding it keeps a cell that is reported visible
                // again from firing the handler twice.
                cell.Clicked -= OnNewsEventClicked;
                cell.Clicked += OnNewsEventClicked;
            }
        }

        private void OnNewsEventClicked(TableCell cell) {
            
        }
    }
}
