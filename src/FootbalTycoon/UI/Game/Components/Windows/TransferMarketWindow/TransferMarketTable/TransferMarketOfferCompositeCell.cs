/*
 * An empty CompositeCell subtype, passed to TableModel as the market table's cell type.
 */
using FootbalTycoon.UI.Components.Table;

namespace FootbalTycoon.UI.Game.Components.Windows.TransferMarketWindow.TransferMarketTable
{
	public sealed class TransferMarketOfferCompositeCell : CompositeCell
	{
	}
}
