/*
 * Draws one luxury-table cell from its item: the icon loaded from Resources by image name, the
 * name, and an owned or buy label. The click handler is reassigned on start, and an empty model
 * blanks both texts.
 */
using FootbalTycoon.UI.Components.Table;
using UnityEngine;
using UnityEngine.UI;

namespace FootbalTycoon.UI.Game.Components.Windows.LuxuryWindow.LuxuryTable
{
	/// <summary>
	/// Table cell for one luxury item: its picture, name and whether it is owned or can be bought.
	/// </summary>
	public sealed class LuxuryItemCellController : TableCellController<LuxuryItemCellModel>
	{
		[SerializeField] private Image _icon;
		[SerializeField] private Text _name;
		[SerializeField] private Text _state;

		protected override void OnStart()
		{
			base.OnStart();
			ReassignButtonClickHandler();
		}

		protected override void OnCellModelChanged(LuxuryItemCellModel cellModel)
		{
			_icon.sprite = Resources.Load<Sprite>(cellModel.LuxuryItem.GetLuxuryItemImageName());
			_name.text = cellModel.LuxuryItem.GetLuxuryItemName();
			_state.text = cellModel.LuxuryItem.IsPurchased
				? AppConfig.Texts.LuxuryWindow.LuxuryItemOwnedText
				: AppConfig.Texts.LuxuryWindow.LuxuryItemBuyText;
		}

		protected override void OnApplyEmptyCellModel()
		{
			_name.text = string.Empty;
			_state.text = string.Empty;
		}
	}

	/// <summary>
	/// Composite cell type for the luxury table; it adds nothing to CompositeCell.
	/// </summary>
	public sealed class LuxuryItemCompositeCell : CompositeCell
	{
	}
}
