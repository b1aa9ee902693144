/*
 * Drives the sponsors popup, which lists sponsors grouped by type in a table and attaches a click
 * handler to each cell as it becomes visible. A click either hires the sponsor at once or, if a
 * sponsor of that type already exists, opens a replace popup. The replace popup's Closed handler
 * hires the sponsor only when its Result is true. Every hire ends with a sponsor-changed popup
 * showing the time left until the new sponsor's next payment, measured against the profile's
 * current game time. Opening and closing are logged with the elapsed time, and closing detaches
 * the cell handlers and empties the table.
 */
using System;
using System.Collections.Generic;
using Facebook.Unity;
using FootbalTycoon.Components;
using FootbalTycoon.Components.Flurry;
using FootbalTycoon.Components.Purchasing;
using FootbalTycoon.Components.Video;
using FootbalTycoon.Domain;
using FootbalTycoon.Enums;
using FootbalTycoon.Other;
using FootbalTycoon.Services;
using FootbalTycoon.UI.Components;
using FootbalTycoon.UI.Components.Purchasing.Tabs;
using FootbalTycoon.UI.Components.Table;
using FootbalTycoon.UI.Components.Videos;
using FootbalTycoon.UI.Game.Components.PopUps.SponsorChangedPopUp;
using FootbalTycoon.UI.Game.Components.PopUps.SponsorReplacePopUp;
using FootbalTycoon.UI.Game.Components.PopUps.SponsorVideoPopUp;
using FootbalTycoon.UI.Game.Components.Windows.FansWindow;
using FootbalTycoon.UI.Game.Components.Windows.SponsorsWindow.SponsorsTable;
using FootbalTycoon.UI.Game.Components.Windows.UserPommesWindow;
using LinqTools;
using SyroLio.Core;
using UnityEngine;

namespace FootbalTycoon.UI.Game.Components.Windows.SponsorsWindow
{
	public class SponsorsWindowController : PopUpWindowControllerWithModel<SponsorsWindowModel>
	{
		/// <summary>
		/// The table's cells are GroupedSponsorsCellController instances, and OnClosed and
		/// OnTableCellsBecameVisible cast every visible cell to that type.
		/// </summary>
		[SerializeField] private FootbalTycoon.UI.Components.Table.Table _table;

		private PopUpWindowContainer _sponsorChangeRequestWindow;
		private PopUpWindowContainer _sponsorVideoPopUpWindow;
		/// <summary>
		/// Set on each click, together with _selectedGroupSponsor, and read later by the video
		/// popup close handler.
		/// </summary>
		private SponsorController _selectedSponsor;

		public FootbalTycoon.UI.Components.Table.Table Table
		{
			get { return _table; }
		}

		private GroupedSponsorsCellController _selectedGroupSponsor;
		private DateTime _timeOpened;

		/// <summary>
		/// Stamps the open time that OnClosed uses for the logged duration.
		/// </summary>
		protected override void OnStart()
		{
			base.OnStart();
			_timeOpened = DateTime.Now;
			MonoSingleton<FlurryController>.Instance.LogSponsorsOpen();
		}

		/// <summary>
		/// Detaches from popups still referenced, so a popup that closes after this window is
		/// released does not call back into it.
		/// </summary>
		protected override void OnReleaseResources()
		{
			base.OnReleaseResources();
			if (_sponsorChangeRequestWindow != null)
			{
				_sponsorChangeRequestWindow.Closed -= OnSponsorChangeRequestWindowClosed;
			}

			if (_sponsorVideoPopUpWindow != null)
			{
				_sponsorVideoPopUpWindow.Closed -= OnSponsorVideoPopUpWindowClosed;
			}
		}


		/// <summary>
		/// Cells are wired as they appear rather than all at once, and OnClosed removes this
		/// subscription.
		/// </summary>
		protected override void OnPopUpStart(object[] args)
		{
			base.OnPopUpStart(args);
			_table.CellsBecameVisible += OnTableCellsBecameVisible;
		}

		protected override void OnClosed()
		{
			base.OnClosed();
			MonoSingleton<FlurryController>.Instance.LogSponsorsClose(DateTime.Now.Subtract(_timeOpened));

			// Only visible cells have handlers attached, so only they are detached here; clearing
			// the model and reloading then empties the table.
			foreach (var cell in _table.GetVisibleViewsList().Cast<GroupedSponsorsCellController>())
			{
				cell.SponsorClicked -= OnSponsorClicked;
			}

			_table.CellsBecameVisible -= OnTableCellsBecameVisible;
			_table.Model = null;
			_table.ReloadTable();
		}

		protected override void OnPopUpWindowModelApplied(SponsorsWindowModel model)
		{
			base.OnPopUpWindowModelApplied(model);
			if (model == null)
			{
				return;
			}

			// Opening the window counts as seeing the sponsors, and SetChanged notifies observers
			// of the flag.
			model.Sponsors.IsSponsorsSeen = true;
			model.Sponsors.SetChanged();
		}


		protected override void OnPopUpWindowModelChanged(SponsorsWindowModel model)
		{
			// Whenever the window model reports a change, a fresh TableModel is built over its
			// data provider, with GroupedSponsorsCompositeCell as the cell type.
			_table.Model = new TableModel(model.SponsorsDataProvider, 1, typeof(GroupedSponsorsCompositeCell));
		}

		private void OnTableCellsBecameVisible(IEnumerable<TableCell> cells)
		{
			foreach (var cell in cells.Cast<GroupedSponsorsCellController>())
			{
				// Removing before adding keeps exactly one handler per cell when a recycled cell
				// becomes visible again.
				cell.SponsorClicked -= OnSponsorClicked;
				cell.SponsorClicked += OnSponsorClicked;
			}
		}

		private void OnSponsorClicked(GroupedSponsorsCellController groupedCellController,
			SponsorController sponsorController)
		{
			_selectedSponsor = sponsorController;
			_selectedGroupSponsor = groupedCellController;
			SponsorType type = sponsorController.Model.Sponsor.Type;
			// A sponsor of this type already exists, so the replace popup asks first. It is given
			// the current sponsor's next payment time minus game time: a payment at 18:00 with
			// game time 15:00 gives 3 hours.
			if (PopUpWindowModel.Sponsors.ContainsSponsorOfType(type))
			{
				TimeSpan currentSponsorTimeToPayment =
					PopUpWindowModel.Sponsors.GetSponsorOfType(type).NextPaymentTime
						.Subtract(PopUpWindowModel.UserProfile.CurrentGameTime);
				_sponsorChangeRequestWindow =
					MonoSingleton<FootbalTycoon.UI.Components.PopUpController>.Instance
						.CreatePopUpWithModel<SponsorReplacePopUpWindow>(sponsorController.Model.Sponsor,
							currentSponsorTimeToPayment);
				_sponsorChangeRequestWindow.Closed += OnSponsorChangeRequestWindowClosed;
			}
			else
			{
				// No sponsor of this type exists yet, so the sponsor is hired at once and only the
				// clicked group cell is refreshed.
				MonoSingleton<MainSingletonController>.Instance.HireSponsor(sponsorController.Model.Sponsor);
				groupedCellController.Model.SetChanged();

				TimeSpan newTimeToPayment = sponsorController
					.Model
					.Sponsor.NextPaymentTime
					.Subtract(PopUpWindowModel.UserProfile.CurrentGameTime);
				MonoSingleton<UI.Components.PopUpController>.Instance
					.CreatePopUpWithModel<SponsorChangedPopUpWindow>(
						SponsorChangedPopUpWindowModel
							.CreateSponsorChangedPopUpWindowModel(
								sponsorController.Model.Sponsor,
								PopUpWindowModel.Team.Jersey, 
								newTimeToPayment));
			}
		}

		private void OnSponsorVideoPopUpWindowClosed(PopUpWindowController window)
		{
			window.Closed -= OnSponsorVideoPopUpWindowClosed;
			// Only a true Result hires the sponsor stored by OnSponsorClicked and refreshes its
			// group cell.
			if ((window as SponsorVideoPopUpWindow).Result)
			{
				MonoSingleton<MainSingletonController>.Instance.HireSponsor(_selectedSponsor.Model.Sponsor);
				_selectedGroupSponsor.Model.SetChanged();

				TimeSpan newTimeToPayment = _selectedSponsor
					.Model
					.Sponsor.NextPaymentTime
					.Subtract(PopUpWindowModel.UserProfile.CurrentGameTime);
				MonoSingleton<UI.Components.PopUpController>.Instance
					.CreatePopUpWithModel<SponsorChangedPopUpWindow>(
						SponsorChangedPopUpWindowModel
							.CreateSponsorChangedPopUpWindowModel(
								_selectedSponsor.Model.Sponsor, 
								PopUpWindowModel.Team.Jersey, 
								newTimeToPayment));
			}
		}

		private void OnSponsorChangeRequestWindowClosed(PopUpWindowController window)
		{
			var popupWindow = window as SponsorReplacePopUpWindow;
			window.Closed -= OnSponsorChangeRequestWindowClosed;
			// On a true Result the popup's own model, the sponsor it was opened with, is hired,
			// and the whole window model is marked changed rather than a single cell.
			if (popupWindow.Result)
			{
				MonoSingleton<MainSingletonController>.Instance.HireSponsor(popupWindow.PopUpWindowModel);
				PopUpWindowModel.SetChanged();

				TimeSpan newTimeToPayment = popupWindow
					.PopUpWindowModel
					.NextPaymentTime
					.Subtract(PopUpWindowModel.UserProfile.CurrentGameTime);
				MonoSingleton<UI.Components.PopUpController>.Instance
					.CreatePopUpWithModel<SponsorChangedPopUpWindow>(
						SponsorChangedPopUpWindowModel
							.CreateSponsorChangedPopUpWindowModel(
								popupWindow.PopUpWindowModel, 
								PopUpWindowModel.Team.Jersey,
								newTimeToPayment));
			}
		}

		private void OnFansButtonClicked()
		{
			MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.ButtonClick);
			// Opens the fans overlay with the fans and profile taken from this window's model.
			MonoSingleton<UI.Components.PopUpController>.Instance
				.CreateOverlayWindowWithModel<FansWindowController>(PopUpWindowModel.Fans,
					PopUpWindowModel.UserProfile);
		}
	}
}
