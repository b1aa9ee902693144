/*
 * Gives the news table its own composite cell type; it adds no members.
 */
using FootbalTycoon.UI.Components.Table;

namespace FootbalTycoon.UI.Game.Components.Windows.NewsWindow.NewsTable {
    public sealed class NewsEventCompositeCell : CompositeCell { }
}
