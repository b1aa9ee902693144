/*
 * Shows one stadium building and reports taps on it. The facility is handed to the FacilityView
 * when a model is applied, and a button click raises Clicked with the current model, so the map
 * can open the right window for that facility.
 */
using System;
using FootbalTycoon.Domain;
using FootbalTycoon.UI.Components;
using SyroLio.Core;
using SyroLio.UI;
using UnityEngine;

namespace FootbalTycoon.UI.Game.Components.Windows.StadiumFacilitiesWindow
{
	/// <summary>
	/// A building on the stadium map; a tap reports its facility.
	/// </summary>
	public sealed class StadiumBuildings : MGComponentWithModel<StadiumFacility>
	{
		public event Action<StadiumFacility> Clicked;

		[SerializeField] private FacilityView _facilityView;
		[SerializeField] private ExtendedButton _button;

		protected override void OnStart()
		{
			base.OnStart();
			_button.PointerClick.AddListener(OnButtonClicked);
		}

		protected override void OnReleaseResources()
		{
			base.OnReleaseResources();
			_button.PointerClick.RemoveListener(OnButtonClicked);
		}

		protected override void OnApplyModel(StadiumFacility model)
		{
			base.OnApplyModel(model);
			// This is the only place the view gets its model; OnModelChanged below does nothing.
			_facilityView.Model = model;
		}

		protected override void OnModelChanged(StadiumFacility model)
		{
		}

		private void OnButtonClicked()
		{
			// Passes Model as it stands when tapped, so listeners receive the facility object
			// itself and not a copy.
			ActionUtils.SafeInvoke(Clicked, Model);
		}
	}
}
