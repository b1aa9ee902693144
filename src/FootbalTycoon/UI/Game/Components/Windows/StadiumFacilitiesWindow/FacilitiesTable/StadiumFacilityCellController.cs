/*
 * Shows one stadium facility in a table cell. A purchased facility shows its income, satisfaction
 * caption and satisfaction percentage coloured by fan happiness. A facility not yet purchased
 * blanks those texts and shows only the purchase caption.
 */
using FootbalTycoon.Components.Flurry;
using FootbalTycoon.Domain;
using FootbalTycoon.Other;
using FootbalTycoon.Services;
using FootbalTycoon.UI.Components;
using FootbalTycoon.UI.Components.Table;
using FootbalTycoon.UI.Game.Components.Windows.ServicesWindow.ServicesTable;
using SyroLio.Core;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace FootbalTycoon.UI.Game.Components.Windows.StadiumFacilitiesWindow.FacilitiesTable
{
	public sealed class StadiumFacilityCellController : TableCellController<StadiumFacilityCellModel>
	{
    	[SerializeField] private FacilityView _facilityView;
    	[SerializeField] private Text _income;
    	[SerializeField] private Text _satisfactionCaption;
    	[SerializeField] private Text _satisfactionPercentage;
    	[SerializeField] private Text _purchaseText;

		protected override void OnStart()
		{
			base.OnStart();
			ReassignButtonClickHandler();
		}

		protected override void OnCellModelChanged(StadiumFacilityCellModel cellModel)
		{
			_facilityView.Model = cellModel.Facility;
			// The colour is set in both branches, but for a facility not yet purchased the
			// percentage text it colours is empty.
			_satisfactionPercentage.color = cellModel.Facility.FanReaction.GetColorsByHappiness();
			// The two branches write all four texts, so a recycled cell keeps nothing from the
			// facility it showed before.
			if (cellModel.Facility.IsPurchased)
			{
				_income.text = string.Format(AppConfig.Texts.StadiumFacilitiesScreen.IncomeFormat,
					cellModel.Facility.GetUserFriendlyTicketPrice());
				_satisfactionPercentage.text =
					string.Format(AppConfig.Texts.PercentageFormat, cellModel.Facility.GetUserFriendlyFanReaction());
				_satisfactionCaption.text = AppConfig.Texts.StadiumFacilitiesScreen.SatisfactionCaption;
				_purchaseText.text = string.Empty;
			}
			else
			{
				_income.text = string.Empty;
				_satisfactionPercentage.text = string.Empty;
				_satisfactionCaption.text = string.Empty;
				_purchaseText.text = AppConfig.Texts.StadiumFacilitiesScreen.PurchaseFacilityCaption;
			}
		}

		/// <summary>
		/// An empty cell model clears only the income and percentage texts; the caption and
		/// purchase texts are left as they were.
		/// </summary>
		protected override void OnApplyEmptyCellModel()
		{
			_income.text = string.Empty;
			_satisfactionPercentage.text = string.Empty;
		}
	}

	public sealed class StadiumFacilityCompositeCell : CompositeCell
	{
	}
}
