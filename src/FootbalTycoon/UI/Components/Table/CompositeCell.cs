/*
 * Declares an abstract table cell that holds an array of TableCell children.
 */
using Prinovio;

namespace FootbalTycoon.UI.Components.Table
{
    public abstract class CompositeCell : TableViewCell
    {
        public TableCell[] CellArr;
    }
}
