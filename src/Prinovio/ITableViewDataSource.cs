using UnityEngine;

namespace Prinovio
{
    /// <summary>
    /// Gives a table view its rows.
    /// </summary>
    public interface ITableViewDataSource
    {
        int GetNumberOfCellsForTableView(TableViewBase tableView);

        Vector2 GetSizeForCellInTableView(TableViewBase tableView, int index);

        /// <summary>
        /// The row to show at index; TableViewBase.GetReusableCell gives one that scrolled out of
        /// view.
        /// </summary>
        TableViewCell GetCellForIndexInTableView(TableViewBase tableView, int index);
    }
}
