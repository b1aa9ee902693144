/*
 * Runs the stadium facilities popup, pairing each building view with the facility at the same
 * index. A click opens the detail window for a purchased facility and the purchase window
 * otherwise. Building clicks stay detached until that popup closes. At close, the window logs its
 * open duration and may log news when fan reaction has moved far enough since opening. On release
 * it uploads progress if the user's money changed while it was open.
 */
using System;
using FootbalTycoon.Components;
using FootbalTycoon.Components.Flurry;
using FootbalTycoon.Components.Purchasing;
using FootbalTycoon.Components.Video;
using FootbalTycoon.Domain;
using FootbalTycoon.Enums;
using FootbalTycoon.Network;
using FootbalTycoon.Other;
using FootbalTycoon.Services;
using FootbalTycoon.UI.Components;
using FootbalTycoon.UI.Components.Purchasing.Tabs;
using FootbalTycoon.UI.Components.Videos;
using FootbalTycoon.UI.Game.Components.PopUps.UpgradeStadiumFacilityPopUp;
using FootbalTycoon.UI.Game.Components.Windows.CoffeeShopWindow;
using FootbalTycoon.UI.Game.Components.Windows.UserPommesWindow;
using SyroLio.Core;
using UnityEngine;

namespace FootbalTycoon.UI.Game.Components.Windows.StadiumFacilitiesWindow
{
	public sealed class StadiumFacilitiesWindowController : PopUpWindowControllerWithModel<StadiumFacilitiesWindowModel>
	{
		[SerializeField] private StadiumBuildings[] _buildings;

		private string _facility;
		
		private PopUpWindowContainer _facilityWindow;
		private float _initialFanReaction;
		private DateTime _timeOpened;
		private long _moneyOnStart;

		public StadiumBuildings[] Buildings
		{
			get { return _buildings; }
		}

		/// <summary>
		/// Every building is unsubscribed first, so no second popup can open while one is showing;
		/// OnFacilityWindowClosed subscribes them again.
		/// </summary>
		private void OnStadiumFacilityClicked(StadiumFacility facility)
		{
			foreach (var building in _buildings)
			{
				building.Clicked -= OnStadiumFacilityClicked;
			}
			MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.ButtonClick);
			
			if (facility.IsPurchased)
			{
				_facilityWindow = MonoSingleton<FootbalTycoon.UI.Components.PopUpController>.Instance
					.CreatePopUpWithModel<StadiumFacilityDetailedInfoWindow>(facility);
				_facilityWindow.Closed += OnFacilityWindowClosed;
			}
			else
			{
				_facilityWindow = MonoSingleton<FootbalTycoon.UI.Components.PopUpController>.Instance
					.CreatePopUpWithModel<FacilityPurchaseWindowController>(facility);
				_facilityWindow.Closed += OnFacilityWindowClosed;
			}
		}


		protected override void OnReleaseResources()
		{
			base.OnReleaseResources();
			// Progress is uploaded only when money differs from the amount recorded in
			// OnPopUpStart.
			if (_moneyOnStart != UpdatedAppModel.Instance.User.Money)
			{
				MonoSingleton<NetworkController>.Instance.TryUploadProgress();
			}
			if (_facilityWindow != null)
			{
				_facilityWindow.Closed -= OnFacilityWindowClosed;
			}
		}

		protected override void OnPopUpStart(object[] args)
		{
			base.OnPopUpStart(args);
			for (int i = 0; i < _buildings.Length; i++)
			{
				// Building i shows facility i, so Facilities needs at least as many entries as
				// _buildings has.
				_buildings[i].Model = PopUpWindowModel.Facilities[i];
				_buildings[i].Clicked += OnStadiumFacilityClicked;
			}
			_timeOpened = DateTime.Now;
			MonoSingleton<FlurryController>.Instance.LogStadiumFacilitiesOpen();
		    // The same 0.5 offset is added again in OnClosed, so a reaction of 0 gives a
		    // denominator of 0.5 rather than 0.
		    _initialFanReaction = PopUpWindowModel.Fans.StadiumFacilitiesReaction + 0.5f;
		    _moneyOnStart = UpdatedAppModel.Instance.User.Money;
		}

		protected override void OnClosed()
		{
			base.OnClosed();
			MonoSingleton<FlurryController>.Instance.LogStadiumFacilitiesClose(DateTime.Now.Subtract(_timeOpened));
			for (int i = 0; i < _buildings.Length; i++)
			{
				_buildings[i].Model = null;
				_buildings[i].Clicked -= OnStadiumFacilityClicked;
			}

			if (_facilityWindow != null)
			{
				_facilityWindow.Closed -= OnFacilityWindowClosed;
			}
			
			var fanReaction = PopUpWindowModel.Fans.StadiumFacilitiesReaction + 0.5f;
			// The ratio is tested both ways. With a start of 0.1 (0.6 after the offset) and an end
			// of 0.4 (0.9), the ratio is 1.5, and the improved news is logged if that exceeds the
			// configured ratio. A drop from 0.4 to 0.1 gives the same 1.5 the other way round.
			if (fanReaction / _initialFanReaction > AppConfig.News.PriceChangeFanReactionRatio)
			{
				NewsService.LogNews(NewsEventType.FanReactionImproved, false);
			}
			else if (_initialFanReaction / fanReaction > AppConfig.News.PriceChangeFanReactionRatio)
			{
				NewsService.LogNews(NewsEventType.FanReactionDropped, false);
			}
		}
		
		protected override void OnPopUpWindowModelApplied(StadiumFacilitiesWindowModel model)
		{
			base.OnPopUpWindowModelApplied(model);
			if (model == null)
			{
				return;
			}
			// The upgrade popup opens only when some facility can be upgraded and the last upgrade
			// plus the recommended frequency is at or before the game time. For example, a last
			// upgrade on day 10 with a 5-day frequency qualifies from day 15.
			if(UpdatedAppModel.Instance.StadiumFacilities.CanAnyBeUpgraded
			   && model.UserProfile.LastStadiumFacilityUpgradeTime.Add(AppConfig.General.RecommendedFacilityUpgradeFrequency) <= model.UserProfile.CurrentGameTime)
				          {
							MonoSingleton<FootbalTycoon.UI.Components.PopUpController>.Instance.CreatePopUp<UpgradeStadiumFacilityPopUpWindow>();
						  }
		}
		
		private void OnFacilityWindowClosed(PopUpWindowController window)
		{
			window.Closed -= OnFacilityWindowClosed;
			_facilityWindow = null;
			for (int i = 0; i < _buildings.Length; i++)
			{
				_buildings[i].Clicked += OnStadiumFacilityClicked;
			}
			// The popup may have changed a price or bought a facility, so the fans and the window
			// model notify their observers.
			PopUpWindowModel.Fans.SetChanged();
			PopUpWindowModel.SetChanged();
		}

		protected override void OnPopUpWindowModelChanged(StadiumFacilitiesWindowModel model)
		{
		}
	}
}
