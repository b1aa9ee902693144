/*
 * Fills a news row from its cell model: the event's date and the text for the event's type. When
 * the table hands the cell an empty model, both labels are blanked.
 */
using FootbalTycoon.Enums;
using FootbalTycoon.UI.Components.Table;
using TMPro;
using UnityEngine;

namespace FootbalTycoon.UI.Game.Components.Windows.NewsWindow.NewsTable {
    /// <summary>
    /// One news item: its date and its text.
    /// </summary>
    public sealed class NewsEventCellController : TableCellController<NewsEventCellModel> {
        [SerializeField] private TextMeshProUGUI _date;
        [SerializeField] private TextMeshProUGUI _text;

        protected override void OnStart() {
            base.OnStart();
            ReassignButtonClickHandler();
        }

        protected override void OnCellModelChanged(NewsEventCellModel cellModel) {
            // The date is always written as two-digit day, two-digit month and four-digit year.
            // The text comes only from the event's Type, so two events of the same type read the
            // same.
            _date.text = cellModel.NewsEvent.Date.ToString("dd/MM/yyyy");
            _text.text = cellModel.NewsEvent.Type.GetNewsText();
        }

        protected override void OnApplyEmptyCellModel() {
            _date.text = string.Empty;
            _text.text = string.Empty;
        }
    }
}
