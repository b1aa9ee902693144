/*
 * Carries the NewsEvent that one news row shows. Loaded data is expected to be another
 * NewsEventCellModel whose event is copied over.
 */
using FootbalTycoon.Domain;
using FootbalTycoon.UI.Components.Table;

namespace FootbalTycoon.UI.Game.Components.Windows.NewsWindow.NewsTable {
    /// <summary>
    /// Cell data for one news item.
    /// </summary>
    public sealed class NewsEventCellModel : TableCellModel {
        public NewsEvent NewsEvent;

        /// <summary>
        /// Leaves NewsEvent null until it is set or data is loaded.
        /// </summary>
        public NewsEventCellModel() { }

        public NewsEventCellModel(NewsEvent newsEvent) {
            NewsEvent = newsEvent;
        }

        protected override void OnModelDataWasLoaded(params object[] data) {
            // data[0] must be a NewsEventCellModel; only its event reference is taken over, not
            // the model object.
            NewsEvent = ((NewsEventCellModel) data[0]).NewsEvent;
        }
    }
}
