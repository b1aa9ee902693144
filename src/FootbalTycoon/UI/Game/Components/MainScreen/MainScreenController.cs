/*
 * Drives the game's main hub screen. It wires nine buttons (eight navigation buttons and a
 * fast-forward button) to overlay windows or pop-ups. From the user profile it shows the team
 * name, the season and division or cup label, and warning icons. It also feeds a queue of event
 * pop-ups that opens one at a time. TryShowPopUps is that queue: it runs on every model change and
 * whenever a pop-up other than the fast-forward confirmation closes, and each call opens at most
 * one pop-up in a fixed priority order. The PopUpWindowContainer fields record which queued
 * pop-ups are open so the same kind is not stacked, and their Closed handlers clear them. Several
 * tutorial slides freeze game time, which stalls the queue until a follow-up handler unfreezes it.
 */
using System;
using System.Collections.Generic;
using FootbalTycoon.Components;
using FootbalTycoon.Components.Flurry;
using FootbalTycoon.Domain;
using FootbalTycoon.Enums;
using FootbalTycoon.Services;
using FootbalTycoon.UI.Components;
using FootbalTycoon.UI.Game.Components.Windows.FundsWindow;
using FootbalTycoon.UI.Game.Components.Windows.LeagueWindow;
using FootbalTycoon.UI.Game.Components.Windows.FansWindow;
using FootbalTycoon.UI.Game.Components.PopUps.FastForwardVerificationPopUp;
using FootbalTycoon.UI.Game.Components.PopUps.LoaderPopUp;
using FootbalTycoon.UI.Game.Components.PopUps.SponsorshipCancelledPopUp;
using FootbalTycoon.UI.Game.Components.PopUps.PlayerRetiredPopUp;
using FootbalTycoon.UI.Game.Components.PopUps.YouthPlayerPopUp;
using FootbalTycoon.UI.Game.Components.PopUps.PracticeRewardPopUp;
using FootbalTycoon.UI.Game.Components.PopUps.SponsorPendingPaymentPopUp;
using FootbalTycoon.UI.Game.Components.PopUps.EmptyTeamPopUp;
using FootbalTycoon.UI.Game.Components.Windows.CupWindow;
using FootbalTycoon.UI.Game.Components.Windows.PracticeWindow;
using FootbalTycoon.UI.Game.Components.Windows.SponsorsWindow;
using FootbalTycoon.UI.Game.Components.Windows.StadiumFacilitiesWindow;
using FootbalTycoon.UI.Game.Components.Windows.TeamWindow;
using FootbalTycoon.UI.Game.Components.Windows.TransferMarketWindow;
using LinqTools;
using SyroLio.Core;
using FootbalTycoon.UI.Game.Components.PopUps.TransferWindowPopUp;
using FootbalTycoon.UI.Game.Components.Windows.TransferRequestWindow;
using SyroLio.UI;
using SyroLio.UI.Commands;
using TMPro;
using UnityEngine;


using FootbalTycoon.UI.Game.Components.Windows.SlidesWindow;
using FootbalTycoon.UI.Game.Components.PopUps.InsiderOfferPopUp;
using FootbalTycoon.UI.Game.Components.PopUps.BribeOfferPopUp;
using FootbalTycoon.UI.Game.Components.PopUps.UpgradedInternetPopUp;
using FootbalTycoon.UI.Game.Components.PopUps.StadiumCleaningPopup;
using FootbalTycoon.UI.Game.Components.PopUps.PressConferencePopUp;
using FootbalTycoon.UI.Game.Components.PopUps.HorseRacingPopUp;
using FootbalTycoon.UI.Game.Components.PopUps.ProfitLossPopUp;
using FootbalTycoon.UI.Game.Components.Windows.FansImpressionsWindow;
using FootbalTycoon.UI.Game.Components.Windows.UnexpectedAccidentWindow;

namespace FootbalTycoon.UI.Game.Components.MainScreen
{
	/// <summary>
	/// Bound to a UserProfile model through its base class. OnStart and OnReleaseResources
	/// subscribe and unsubscribe the same handlers as a pair, so any listener added to one must be
	/// removed in the other.
	/// </summary>
	public sealed class MainScreenController : MGComponentWithModel<UserProfile>
	{
		/// <summary>
		/// Navigation buttons whose PointerClick events are hooked up in OnStart. Each one opens
		/// its window through PopUpController.
		/// </summary>
		[SerializeField] private ExtendedButton _championship;
		[SerializeField] private ExtendedButton _funds;
		[SerializeField] private ExtendedButton _team;
		[SerializeField] private ExtendedButton _transfer;
		[SerializeField] private ExtendedButton _sponsors;
		[SerializeField] private ExtendedButton _stadiumFacilities;
		[SerializeField] private ExtendedButton _fansButton;
		[SerializeField] private ExtendedButton _fitnessButton;
		
		/// <summary>
		/// Warning badges shown or hidden on every OnModelChanged call from flags on
		/// UpdatedAppModel.
		/// </summary>
		[SerializeField] private GameObject _teamWarningIcon;
		[SerializeField] private GameObject _transferWarningIcon;
		[SerializeField] private GameObject _stadiumWarningIcon;
		[SerializeField] private GameObject _fitessWarningIcon;

		[SerializeField] private ExtendedButton _fastForwardTimeButton;
		
		[SerializeField] private TextMeshProUGUI _teamName;
		[SerializeField] private TextMeshProUGUI _teamDivision;

		/// <summary>
		/// Containers of the queued pop-ups that are open right now. A non-null value keeps
		/// TryShowPopUps from opening a second pop-up of that kind. Each is set back to null by its
		/// Closed handler, except the transfer pair, which the transfer request handler clears once
		/// all offers are handled.
		/// </summary>
		private PopUpWindowContainer _retiredPlayerWindow;
		private PopUpWindowContainer _retiredSponsorWindow;
		private PopUpWindowContainer _pendingPaymentWindow;
		private PopUpWindowContainer _fastForwardVerificationWindow;
		private PopUpWindowContainer _transferWindowWindow;
		private PopUpWindowContainer _transferRequestWindow;
			
		/// <summary>
		/// The button transforms are exposed as RectTransforms so other code can locate them on
		/// screen. Because the cast uses `as`, a transform that is not a RectTransform yields null.
		/// </summary>
		public RectTransform Championship => _championship.transform as RectTransform;
		
		public RectTransform Funds => _funds.transform as RectTransform;
		
		public RectTransform Team => _team.transform as RectTransform;
		
		public RectTransform Transfer => _transfer.transform as RectTransform;
		
		public RectTransform Sponsors => _sponsors.transform as RectTransform;
		
		public RectTransform StadiumFacilities => _stadiumFacilities.transform as RectTransform;
		
		public RectTransform FansButton => _fansButton.transform as RectTransform;
		
		public RectTransform FitnessButton => _fitnessButton.transform as RectTransform;
		
		/// <summary>
		/// Exposes the fast-forward button under a tutorial-facing name.
		/// </summary>
		public RectTransform TutorialSkipToMatchBtn => _fastForwardTimeButton.transform as RectTransform;
		
		
		protected override void OnStart()
		{
			base.OnStart();

			_championship.PointerClick.AddListener(OnLeagueButtonClicked);
			_funds.PointerClick.AddListener(OnFundsButtonClicked);
			_fastForwardTimeButton.PointerClick.AddListener(OnFastForwardTimeClicked);
			_sponsors.PointerClick.AddListener(OnSponsorsButtonClicked);
			_team.PointerClick.AddListener(OnTeamButtonClicked);
			_stadiumFacilities.PointerClick.AddListener(OnStadiumFacilitiesButtonClicked);
			_fansButton.PointerClick.AddListener(OnFansButtonClicked);
			_fitnessButton.PointerClick.AddListener(OnPracticeButtonClicked);
			
			// A global hook: any pop-up closing anywhere re-runs the event queue through
			// OnPopUpClosed.
			MonoSingleton<PopUpController>.Instance.PopUpClosed += OnPopUpClosed;
			_transfer.PointerClick.AddListener(OnTransferButtonClicked);
			
		}

		protected override void OnReleaseResources()
		{
			base.OnReleaseResources();

			_championship.PointerClick.RemoveListener(OnLeagueButtonClicked);
			_funds.PointerClick.RemoveListener(OnFundsButtonClicked);
			_fastForwardTimeButton.PointerClick.RemoveListener(OnFastForwardTimeClicked);
			_sponsors.PointerClick.RemoveListener(OnSponsorsButtonClicked);
			_team.PointerClick.RemoveListener(OnTeamButtonClicked);
			_stadiumFacilities.PointerClick.RemoveListener(OnStadiumFacilitiesButtonClicked);
			_fansButton.PointerClick.RemoveListener(OnFansButtonClicked);
			_fitnessButton.PointerClick.RemoveListener(OnPracticeButtonClicked);
			_transfer.PointerClick.RemoveListener(OnTransferButtonClicked);
			
			// Also detaches from any tracked pop-up that is still open, so its Closed handler
			// cannot run against a released screen.
			MonoSingleton<PopUpController>.Instance.PopUpClosed -= OnPopUpClosed;
			if (_retiredPlayerWindow != null)
			{
				_retiredPlayerWindow.Closed -= OnRetiredPlayerPopUpClosed;
			}
			if(_retiredSponsorWindow != null)
			{
				_retiredSponsorWindow.Closed -= OnRetiredSponsorPopUpClosed;
			}
			if(_pendingPaymentWindow != null)
			{
				_pendingPaymentWindow.Closed -= OnPendingSponsorPaymentPopUpClosed;
			}
			if(_fastForwardVerificationWindow != null)
			{
				_fastForwardVerificationWindow.Closed -= OnFastForwardVerificationWindowClosed;
			}
			if (_transferWindowWindow != null)
			{
				_transferWindowWindow.Closed -= OnTransferWindowPopUpClosed;
			}
			if (_transferRequestWindow != null)
			{
				_transferRequestWindow.Closed -= OnTransferRequestPopUpClosed;
			}
		}

		protected override void OnApplyModel(UserProfile model)
		{
			base.OnApplyModel(model);
			// With no model, the base behaviour still runs but the caption is left unchanged. Note
			// that the team name is read from AppController's model, not from the argument.
			if(model == null) return;
			_teamName.text = string.Format(AppConfig.Texts.MainScreen.CaptionFormat, MonoSingleton<AppController>.Instance.Model.Team.Name);
		}
		

		protected override void OnModelChanged(UserProfile model)
		{	
			// Runs before the labels are refreshed, so a model change can open the next queued
			// event right away.
			TryShowPopUps();
			
			string divisionName;
			
			if (MonoSingleton<AppController>.Instance.Model.Championships.Championship is League)
			{
				League league = MonoSingleton<AppController>.Instance.Model.Championships.Championship as League;

				// The ladder position is cached on the profile. It is computed from the league
				// only the first time (when TeamLadderSpot is null) and reused on later refreshes
				// until something clears it.
				int ladderSpot;
				if (model.TeamLadderSpot != null)
				{
					ladderSpot = model.TeamLadderSpot.Value;
				}
				else
				{
					ladderSpot = league.GetTeamLadderSpot(MonoSingleton<AppController>.Instance.Model.Team);
					model.TeamLadderSpot = ladderSpot;
				}

				// The stored spot is zero-based and is shown one-based. A cached spot of 2 becomes
				// 3 and is then formatted by ToStringWithOrdinal.
				divisionName = String.Format(AppConfig.Texts.MainScreenButton.DivisionFormat, league.Division.GetLeagueName(), (ladderSpot + 1).ToStringWithOrdinal());
			}
			else
			{
				// Any championship that is not a League gets the fixed cup label instead of a
				// division and position.
				divisionName = AppConfig.Texts.MainScreenButton.WorldCupText;
			}

			int leagueYear = MonoSingleton<AppController>.Instance.Model.Championships.Championship.LeagueStartDate.Year;
			int nextLeagueYear = leagueYear + 1;
			// The second year keeps only characters 2 and 3 of its string, so a four-digit year is
			// reduced to its last two digits. This expects a year string at least four characters
			// long.
			String season = String.Format(AppConfig.Texts.MainScreenButton.SeasonFormat, leagueYear,nextLeagueYear.ToString().Substring(2,2));

			_teamDivision.text = string.Format(AppConfig.Texts.MainScreenButton.SeasonDivisionFormat, season, divisionName);

			// The fitness badge shows until practice is done, and the team badge shows while the
			// squad is not full.
			_fitessWarningIcon.SetActive(!UpdatedAppModel.Instance.Team.IsFitnessDone);
			_teamWarningIcon.SetActive(!UpdatedAppModel.Instance.Team.IsTeamFull);
			_transferWarningIcon.SetActive(UpdatedAppModel.Instance.TransferMarket.IsTransferBet);
			// The stadium badge needs two things: some facility can be upgraded, and the
			// recommended interval has passed since the last upgrade. For example, with a
			// seven-day interval and a last upgrade ten game-days ago, last upgrade plus seven
			// falls on or before the current time, so the badge shows.
			if (!UpdatedAppModel.Instance.StadiumFacilities.CanAnyBeUpgraded)
			{
				_stadiumWarningIcon.SetActive(false);
			}
			else
			{
				_stadiumWarningIcon.SetActive(UpdatedAppModel.Instance.User.LastStadiumFacilityUpgradeTime.Add(AppConfig.General.RecommendedFacilityUpgradeFrequency) <= UpdatedAppModel.Instance.User.CurrentGameTime);
			}
		}
		
		

		/// <summary>
		/// Opens the single highest-priority pending event. Tutorial slides come first in order 1
		/// to 8, then retired sponsors, retired players, sponsor payments, transfer offers, and
		/// finally the flag-driven random events. Any exception is logged and swallowed, so a
		/// failing pop-up does not break the model-change or close callbacks that call this method.
		/// </summary>
		private void TryShowPopUps()
		{
			try
			{
				// Nothing queued is shown over an open window or while time is frozen. Each later
				// close re-enters through OnPopUpClosed, so events come out one per close.
				if (MonoSingleton<PopUpController>.Instance.ActiveWindows.Count == 0 &&
				    !MonoSingleton<AppController>.Instance.Model.User.TimeFrozen)
				{	
					if (MonoSingleton<AppController>.Instance.Model.User.IsSlide1)
					{
						ShowSlide1PopUp();
					 
					} else
					if (MonoSingleton<AppController>.Instance.Model.User.IsSlide2)
					{
						ShowSlide2PopUp();
					} else
					if (MonoSingleton<AppController>.Instance.Model.User.IsSlide3)
					{
						ShowSlide3PopUp();
					} else
					if (MonoSingleton<AppController>.Instance.Model.User.IsSlide4)
					{
						ShowSlide4PopUp();
					} else					
					if (MonoSingleton<AppController>.Instance.Model.User.IsSlide5_1)
					{
						ShowSlide5_1PopUp();
					} else
					if (MonoSingleton<AppController>.Instance.Model.User.IsSlide5_2)
					{
						ShowSlide5_2PopUp();
					} else
					if (MonoSingleton<AppController>.Instance.Model.User.IsSlide5_3)
					{
						ShowSlide5_3PopUp();
					} else
					if (MonoSingleton<AppController>.Instance.Model.User.IsSlide6)
					{
						ShowSlide6PopUp();
					} else
					if (MonoSingleton<AppController>.Instance.Model.User.IsSlide7)
					{
						ShowSlide7PopUp();
					} else					
					if (MonoSingleton<AppController>.Instance.Model.User.IsSlide8)
					{
						ShowSlide8PopUp();
					}  else
					if (MonoSingleton<AppController>.Instance.Model.Sponsors.RetiredSponsors.Count > 0 &&
					    _retiredSponsorWindow == null)
					{
						ShowRetiredSponsorPopUp();
					}
					else if (MonoSingleton<AppController>.Instance.Model.Team.RetiredPlayers.Count > 0 &&
					         _retiredPlayerWindow == null)
					{
						ShowRetiredPlayerPopUp();
					}		
					else if (MonoSingleton<AppController>.Instance.Model.Sponsors.PendingPayments.Count > 0 &&
					         _pendingPaymentWindow == null)
					{
						ShowPendingSponsorPaymentPopUp();
					}			
					else if (MonoSingleton<AppController>.Instance.Model.User.PendingTransferOffer.Count > 0 &&
					         _transferWindowWindow == null)
					{
						ShowTransferWindowPopUp();
					}
					else if (MonoSingleton<AppController>.Instance.Model.User.IsInsiderOffer)
					{
						ShowInsiderOfferPopUp();
					}
					else if (MonoSingleton<AppController>.Instance.Model.User.IsBribeOffer)
					{
						ShowBribeOfferPopUp();
					}
					else if (MonoSingleton<AppController>.Instance.Model.User.IsCheeringFans)
					{
						ShowCheeringFansPopUp();
					}
					else if (MonoSingleton<AppController>.Instance.Model.User.IsUnexpectedAccident)
					{
						ShowUnexpectedAccidentPopUp();
					}
					else if (MonoSingleton<AppController>.Instance.Model.User.isCleaningStadium)
					{
						ShowStadiumCleaningPopUp();
					}
					else if (MonoSingleton<AppController>.Instance.Model.User.isInternetUpdated)
					{
						ShowUpgradedInternetPopUp();
					}
					else if (MonoSingleton<AppController>.Instance.Model.User.isPressConferenceOffer)
					{
						ShowPressConferencePopUp();
					}
					else if (MonoSingleton<AppController>.Instance.Model.User.isHorseRacingOffer)
					{
						ShowHorseRacingPopUp();
					}
					else if (MonoSingleton<AppController>.Instance.Model.User.isProfitLossWarning)
					{
						ShowProfitLossPopUp();
						
					}
				}
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
		}
		
		/// <summary>
		/// Every slide method clears its trigger flag before creating the window. Because the
		/// window's close re-runs TryShowPopUps, a flag left set would show the same slide again.
		/// </summary>
		private void ShowSlide1PopUp()
		{
			UpdatedAppModel.Instance.User.IsSlide1 = false;
			UpdatedAppModel.Instance.User.SlideShown[NonFunctioningSlide.Slide1] = true;
			
			MonoSingleton<PopUpController>.Instance.CreatePopUpWithModel<SlidesWindowController>(SlidesWindowModel.CreateSlidesWindowModel(NonFunctioningSlide.Slide1,UpdatedAppModel.Instance.User,UpdatedAppModel.Instance.Team,null,DivisionType.D2,FiveSlideActivation.Activation1));
		}
		
		private void ShowSlide2PopUp()
		{
			// Freezing time blocks the queue while the slide is up. The close handler leads to the
			// team or transfer button handler, and both set TimeFrozen back to false.
			Model.TimeFrozen = true;
			UpdatedAppModel.Instance.User.IsSlide2 = false;
			UpdatedAppModel.Instance.User.SlideShown[NonFunctioningSlide.Slide2] = true;
			
			PopUpWindowContainer window =  MonoSingleton<PopUpController>.Instance.CreatePopUpWithModel<SlidesWindowController>(SlidesWindowModel.CreateSlidesWindowModel(NonFunctioningSlide.Slide2,UpdatedAppModel.Instance.User,UpdatedAppModel.Instance.Team,null,DivisionType.D2,FiveSlideActivation.Activation1));
			window.Closed +=  Slide2PopUpOnClosed;
		}

		private void Slide2PopUpOnClosed(PopUpWindowController popUpWindowController)
		{
			// The slide's Result chooses the follow-up: true opens the transfer market, false
			// opens the team window.
			SlidesWindowController slides = popUpWindowController as SlidesWindowController;
			slides.Closed -=Slide2PopUpOnClosed;
			if (slides.Result)
			{
				OnTransferButtonClicked();
			}
			else
			{
				OnTeamButtonClicked();
			}
		}


		/// <summary>
		/// Unlike the other slides, this one does not record itself in SlideShown.
		/// </summary>
		private void ShowSlide3PopUp()
		{
			UpdatedAppModel.Instance.User.IsSlide3 = false;
			
			MonoSingleton<PopUpController>.Instance.CreatePopUpWithModel<SlidesWindowController>(SlidesWindowModel.CreateSlidesWindowModel(NonFunctioningSlide.Slide3,UpdatedAppModel.Instance.User,UpdatedAppModel.Instance.Team,null,DivisionType.D2,FiveSlideActivation.Activation1));
		}
		
		
		private void ShowSlide4PopUp()
		{
			UpdatedAppModel.Instance.User.SlideShown[NonFunctioningSlide.Slide4] = true;
			UpdatedAppModel.Instance.User.IsSlide4 = false;
			
		    MonoSingleton<PopUpController>.Instance.CreatePopUpWithModel<SlidesWindowController>(SlidesWindowModel.CreateSlidesWindowModel(NonFunctioningSlide.Slide4,UpdatedAppModel.Instance.User,UpdatedAppModel.Instance.Team,UpdatedAppModel.Instance.User.SlidePlayer,DivisionType.D2,FiveSlideActivation.Activation1));
		}
		
		
		private void ShowSlide5_1PopUp()
		{
			// Slides 5_1 and 5_2 differ from 5_3 only by activation value and follow-up. The first
			// two lead to the team window on close and the third to funds, and those handlers
			// unfreeze time.
			Model.TimeFrozen = true;
			UpdatedAppModel.Instance.User.IsSlide5_1 = false;
			UpdatedAppModel.Instance.User.IsSlide5_1SeasonShown = true;
			
			MonoSingleton<PopUpController>.Instance.CreatePopUpWithModel<SlidesWindowController>(SlidesWindowModel.CreateSlidesWindowModel(NonFunctioningSlide.Slide5,UpdatedAppModel.Instance.User,UpdatedAppModel.Instance.Team,UpdatedAppModel.Instance.User.SlidePlayer,DivisionType.D2,FiveSlideActivation.Activation1)).Closed+=SlideTeamClosed;
		}
		
		private void ShowSlide5_2PopUp()
		{
			Model.TimeFrozen = true;
			UpdatedAppModel.Instance.User.IsSlide5_2 = false;
			UpdatedAppModel.Instance.User.IsSlide5_2SeasonShown = true;
			
			MonoSingleton<PopUpController>.Instance.CreatePopUpWithModel<SlidesWindowController>(SlidesWindowModel.CreateSlidesWindowModel(NonFunctioningSlide.Slide5,UpdatedAppModel.Instance.User,UpdatedAppModel.Instance.Team,UpdatedAppModel.Instance.User.SlidePlayer,DivisionType.D2,FiveSlideActivation.Activation2)).Closed+=SlideTeamClosed;
		}
		
		private void ShowSlide5_3PopUp()
		{
			Model.TimeFrozen = true;
			UpdatedAppModel.Instance.User.IsSlide5_3 = false;
			UpdatedAppModel.Instance.User.IsSlide5_3SeasonShown = true;
			
			MonoSingleton<PopUpController>.Instance.CreatePopUpWithModel<SlidesWindowController>(SlidesWindowModel.CreateSlidesWindowModel(NonFunctioningSlide.Slide5,UpdatedAppModel.Instance.User,UpdatedAppModel.Instance.Team,UpdatedAppModel.Instance.User.SlidePlayer,DivisionType.D2,FiveSlideActivation.Activation3)).Closed+=SlideFundsClosed;
		}

		/// <summary>
		/// Shared by two slide variants. It unsubscribes itself before opening the follow-up
		/// window, so that window cannot trigger it again.
		/// </summary>
		private void SlideTeamClosed(PopUpWindowController popUpWindowController)
		{
			popUpWindowController.Closed-=SlideTeamClosed;
			OnTeamButtonClicked();
		}
		
		private void SlideFundsClosed(PopUpWindowController popUpWindowController)
		{
			popUpWindowController.Closed-=SlideFundsClosed;
			OnFundsButtonClicked();
		}
		

		
		private void ShowSlide6PopUp()
		{
			UpdatedAppModel.Instance.User.SlideShown[NonFunctioningSlide.Slide6] = true;
			UpdatedAppModel.Instance.User.IsSlide6 = false;
			
		    MonoSingleton<PopUpController>.Instance.CreatePopUpWithModel<SlidesWindowController>(SlidesWindowModel.CreateSlidesWindowModel(NonFunctioningSlide.Slide6,UpdatedAppModel.Instance.User,UpdatedAppModel.Instance.Team,null,DivisionType.D2,FiveSlideActivation.Activation1));
		}
		
		
		private void ShowSlide7PopUp()
		{
			Model.TimeFrozen = true;
			UpdatedAppModel.Instance.User.SlideShown[NonFunctioningSlide.Slide7] = true;
			UpdatedAppModel.Instance.User.IsSlide7 = false;
			
			// Picks the player with the highest CurrentFitness. The comparison is strict, so on a
			// tie the earlier player wins: with fitness values 70, 85, 85 the first 85 is chosen.
			Player player = UpdatedAppModel.Instance.Team.TeamPlayers.Aggregate((curMax, x) => (curMax == null || x.CurrentFitness > curMax.CurrentFitness ? x : curMax));
			
			PopUpWindowContainer slidesWindow = MonoSingleton<PopUpController>.Instance.CreatePopUpWithModel<SlidesWindowController>(SlidesWindowModel.CreateSlidesWindowModel(NonFunctioningSlide.Slide7,UpdatedAppModel.Instance.User,UpdatedAppModel.Instance.Team,player,DivisionType.D2,FiveSlideActivation.Activation1));
			slidesWindow.Closed += Slide7OnClosed;
		}

		private void Slide7OnClosed(PopUpWindowController popUpWindowController)
		{
			popUpWindowController.Closed-=Slide7OnClosed;
			// The fittest player is computed again at close time, so the team window highlights
			// whoever is fittest then. Time is unfrozen only after that window is requested.
			Player player = UpdatedAppModel.Instance.Team.TeamPlayers.Aggregate((curMax, x) => (curMax == null || x.CurrentFitness > curMax.CurrentFitness ? x : curMax));
			
			MonoSingleton<PopUpController>.Instance.CreateOverlayWindowWithModel<TeamWindowController>(TeamWindowModel.CreateTeamWindowModel(Model,UpdatedAppModel.Instance.Team,true,player));
			Model.TimeFrozen = false;
		}
		
		
		private void ShowSlide8PopUp()
		{
			// Time stays frozen until the transfer button handler, reached from Slide8OnClosed,
			// clears it.
			Model.TimeFrozen = true;
			UpdatedAppModel.Instance.User.SlideShown[NonFunctioningSlide.Slide8] = true;
			UpdatedAppModel.Instance.User.IsSlide8 = false;
			
			var window = MonoSingleton<PopUpController>.Instance.CreatePopUpWithModel<SlidesWindowController>(SlidesWindowModel.CreateSlidesWindowModel(NonFunctioningSlide.Slide8,UpdatedAppModel.Instance.User,UpdatedAppModel.Instance.Team,null,DivisionType.D2,FiveSlideActivation.Activation1));
			window.Closed += Slide8OnClosed;
		}

		private void Slide8OnClosed(PopUpWindowController popUpWindowController)
		{
			popUpWindowController.Closed-=Slide8OnClosed;
			OnTransferButtonClicked();
		}
		
		#region Public Events

		private void OnLeagueButtonClicked()
		{

			// The next match is refreshed with the current team before any window opens. The
			// result is not stored here.
			var nextMatch = MonoSingleton<AppController>.Instance.Model.Championships.Championship.GetNextMatch(MonoSingleton<AppController>.Instance.Model.Team);
			
			nextMatch.UpdateTeam(MonoSingleton<AppController>.Instance.Model.Team);

			MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.ButtonClick);
			
			// The League and Cup windows are built inside the loader callback, behind the loading
			// overlay. The choice is made by the championship's runtime type.
			ShowLoaderPopUp(() => {


				if (MonoSingleton<AppController>.Instance.Model.Championships.Championship is League)
				{
					MonoSingleton<PopUpController>.Instance.CreateOverlayWindowWithModel<LeagueWindowController>(
						LeagueWindowModel.CreateLeagueWindowModel(
							MonoSingleton<AppController>.Instance.Model.Championships.Championship as League,
							MonoSingleton<AppController>.Instance.Model.Team,
							MonoSingleton<AppController>.Instance.Model.Trophies));
				}
				else
				{
					MonoSingleton<PopUpController>.Instance.CreateOverlayWindowWithModel<CupWindowController>(
						CupWindowModel.CreateCupWindowModel(
							MonoSingleton<AppController>.Instance.Model.Championships.Championship as Cup,
							MonoSingleton<AppController>.Instance.Model.Team));
				}
			});
		}
		
		private void OnFundsButtonClicked()
		{
			MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.ButtonClick);

			ShowLoaderPopUp(()=> {

				MonoSingleton<PopUpController>.Instance.CreateOverlayWindowWithModel<FundsWindowController>(
					FundsWindowModel.CreateFundsWindowModel(
						MonoSingleton<AppController>.Instance.Model.User,
						MonoSingleton<AppController>.Instance.Model.Fans,
						MonoSingleton<AppController>.Instance.Model.Sponsors,
						MonoSingleton<AppController>.Instance.Model.Team,
						MonoSingleton<AppController>.Instance.Model.Offers,
						MonoSingleton<AppController>.Instance.Model.Loans,
						MonoSingleton<AppController>.Instance.Model.Investments,
						MonoSingleton<AppController>.Instance.Model.Championships.Championship));
			});
			// This runs right after the loader is requested, not after the funds window opens.
			// Time is unfrozen at once, which ends the slide 5_3 and profit-loss flows.
			MonoSingleton<AppController>.Instance.Model.User.TimeFrozen = false;
		}

		private void OnFastForwardTimeClicked()
		{
			// All other windows are closed before the confirmation appears. The result of that
			// confirmation is handled in OnFastForwardVerificationWindowClosed.
			MonoSingleton<PopUpController>.Instance.CloseAllWindows();
			MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.ButtonClick);
			_fastForwardVerificationWindow = MonoSingleton<PopUpController>.Instance.CreatePopUp<FastForwardVerificationPopUpWindowController>(AppConfig.Texts.MainScreen.FastForwardWarningCaption);
			_fastForwardVerificationWindow.Closed+=OnFastForwardVerificationWindowClosed;
		}
		
		private void OnSponsorsButtonClicked()
		{
			MonoSingleton<PopUpController>.Instance.CloseAllWindows();
			MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.ButtonClick);
			MonoSingleton<PopUpController>.Instance.CreateOverlayWindowWithModel<SponsorsWindowController>(
				SponsorsWindowModel.CreateSponsorsWindowModel(
					Model,
					MonoSingleton<AppController>.Instance
						.Model.Fans,
					MonoSingleton<AppController>.Instance.Model.Team,
					MonoSingleton<AppController>.Instance.Model.Sponsors,
					MonoSingleton<AppController>.Instance.Model.Settings));
		}

		private void OnTeamButtonClicked()
		{
			MonoSingleton<PopUpController>.Instance.CloseAllWindows();
			MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.ButtonClick);


			ShowLoaderPopUp(() => {
				
				MonoSingleton<PopUpController>.Instance.CreateOverlayWindowWithModel<TeamWindowController>(TeamWindowModel.CreateTeamWindowModel(Model,MonoSingleton<AppController>.Instance.Model.Team,false));
			
			});
			// Like the funds handler, this clears the freeze left by slides 2 and 5.
			Model.TimeFrozen = false;
			
		
		}
		
		private void OnTransferButtonClicked()
		{
			MonoSingleton<PopUpController>.Instance.CloseAllWindows();
			MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.ButtonClick);
			MonoSingleton<PopUpController>.Instance.CreateOverlayWindowWithModel<TransferMarketWindowController>(TransferMarketWindowModel.CreateTransferMarketWindowModel(MonoSingleton<AppController>.Instance.Model.TransferMarket,PlayerRole.None,PlayerRole.None));
			MonoSingleton<AppController>.Instance.Model.User.TimeFrozen = false;
		}
		
		private void OnStadiumFacilitiesButtonClicked()
		{
			MonoSingleton<PopUpController>.Instance.CloseAllWindows();
			MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.ButtonClick);
			MonoSingleton<PopUpController>.Instance.CreateOverlayWindowWithModel<StadiumFacilitiesWindowController>(StadiumFacilitiesWindowModel.CreateStadiumFacilitiesWindowModel(Model,MonoSingleton<AppController>.Instance.Model.Fans,MonoSingleton<AppController>.Instance.Model.Team));
		}

		private void OnPracticeButtonClicked()
		{
			MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.ButtonClick);
			// With an empty team, only a notice pop-up is added and open windows stay. Otherwise
			// all windows close before the practice overlay opens.
			if (MonoSingleton<AppController>.Instance.Model.Team.IsEmpty)
			{
				MonoSingleton<PopUpController>.Instance.CreatePopUp<EmptyTeamPopUpWindow>();
			}
			else
			{
				MonoSingleton<PopUpController>.Instance.CloseAllWindows();
				MonoSingleton<PopUpController>.Instance.CreateOverlayWindowWithModel<PracticeWindowController>(new PracticeWindowModel(Model,MonoSingleton<AppController>.Instance.Model.Team,MonoSingleton<AppController>.Instance.Model.Settings));
			}
		}

		private void OnFansButtonClicked()
		{
			MonoSingleton<PopUpController>.Instance.CloseAllWindows();
			MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.ButtonClick);
			MonoSingleton<PopUpController>.Instance.CreateOverlayWindowWithModel<FansWindowController>(MonoSingleton<AppController>.Instance.Model.Fans,Model);
		}
		
		private void ShowRetiredSponsorPopUp()
		{
			// While time cannot be updated, the sponsor stays in the list and nothing is shown.
			// The queue tries again on the next model change or pop-up close.
			if (!Model.TimeCanBeUpdated)
			{
				return;
			}
			
			// Retired sponsors are handled first-in first-out: the head is removed before its
			// pop-up opens, so it is never shown twice.
			Sponsor sponsor = MonoSingleton<AppController>.Instance.Model.Sponsors.RetiredSponsors[0];
			MonoSingleton<AppController>.Instance.Model.Sponsors.RetiredSponsors.RemoveAt(0);
			_retiredSponsorWindow = MonoSingleton<PopUpController>.Instance.CreatePopUpWithModel<SponsorshipCancelledPopUpWindow>(SponsorshipCancelledPopUpWindowModel.CreateSponsorshipCancelledPopUpWindowModel(Model,sponsor));
			_retiredSponsorWindow.Closed += OnRetiredSponsorPopUpClosed;
		}

		private void OnRetiredSponsorPopUpClosed(PopUpWindowController window)
		{
			window.Closed -= OnRetiredSponsorPopUpClosed;
			_retiredSponsorWindow = null;
		}

		private void ShowRetiredPlayerPopUp()
		{
			if (!Model.TimeCanBeUpdated)
			{
				return;
			}
			
			// Retired players are handled the same way, taking and removing the first entry of the
			// list.
			Player player = MonoSingleton<AppController>.Instance.Model.Team.RetiredPlayers[0];
			MonoSingleton<AppController>.Instance.Model.Team.RetiredPlayers.RemoveAt(0);
			_retiredPlayerWindow = MonoSingleton<PopUpController>.Instance.CreatePopUpWithModel<PlayerRetiredPopUpWindow>(player);
			_retiredPlayerWindow.Closed += OnRetiredPlayerPopUpClosed;
		}

		/// <summary>
		/// When the retirement notice closes, a youth substitute replaces the retiree. The
		/// substitute keeps the roles and rating, and its fitness is scaled by a random factor
		/// between 0.5 and 0.6, then cut to an integer: fitness 90 with factor 0.55 gives 49.5,
		/// which becomes 49.
		/// </summary>
		private void OnRetiredPlayerPopUpClosed(PopUpWindowController window)
		{
			PlayerRetiredPopUpWindow playerRetiredPopUpWindow = window as PlayerRetiredPopUpWindow;
			window.Closed -= OnRetiredPlayerPopUpClosed;
			
			float adaptationRandomizer = MathUtil.random(0.5f, 0.6f);
			int fitness = (int)(playerRetiredPopUpWindow.Player.CurrentFitness * adaptationRandomizer);
			Player player = Player.CreateYouthSubstitutePlayer(playerRetiredPopUpWindow.Player.Role,
				playerRetiredPopUpWindow.Player.SecondaryRole, playerRetiredPopUpWindow.Player.Rating, fitness,
				playerRetiredPopUpWindow.Player.Team,Model.CurrentGameTime);
			MonoSingleton<MainSingletonController>.Instance.AddNewPlayer(player);
			MonoSingleton<PopUpController>.Instance.CreatePopUpWithModel<YouthPlayerPopUpWindow>(player);
			
			// The field is cleared only after the youth pop-up is created. The queue keeps its own
			// guard on ActiveWindows, so it stays blocked while that pop-up is open.
			_retiredPlayerWindow = null;
		}
		
		private void ShowPendingSponsorPaymentPopUp()
		{
			if (!Model.TimeCanBeUpdated)
			{
				return;
			}

			// The first pending payment is taken and removed. Every other pending entry for the
			// same sponsor is then merged into this one visit.
			Sponsor pendingSponsor = UpdatedAppModel.Instance.Sponsors.PendingPayments[0];
			UpdatedAppModel.Instance.Sponsors.PendingPayments.Remove(pendingSponsor);
			
			// The loop walks backwards so that removing an entry does not shift the indices still
			// to be visited. With pending payments [A 100, B, A 100], taking the first A leaves
			// [B, A]. Index 1 matches and credits 100 through the false-flag call, B is kept, and
			// a further 100 is credited after the pop-up opens.
			for (var index = UpdatedAppModel.Instance.Sponsors.PendingPayments.Count - 1; index >= 0; index--)
			{
				var sponsor = MonoSingleton<AppController>.Instance.Model.Sponsors.PendingPayments[index];
				if(sponsor.IsSameSponsor(pendingSponsor))
				{
					UpdatedAppModel.Instance.Sponsors.PendingPayments.Remove(sponsor);
					UserService.AddMoney(sponsor.PaymentAmount,false);
				}
			}

			// The sponsor list is saved after the removals and before the pop-up opens. The head
			// payment is credited last, through the default AddMoney call.
			UpdatedAppModel.Instance.Sponsors.Save();
			_pendingPaymentWindow = MonoSingleton<PopUpController>.Instance.CreatePopUpWithModel<SponsorPendingPaymentPopUpWindow>(SponsorPendingPaymentPopUpWindowModel.CreateSponsorPendingPaymentPopUpWindowModel(Model,pendingSponsor));
			_pendingPaymentWindow.Closed += OnPendingSponsorPaymentPopUpClosed;
			UserService.AddMoney(pendingSponsor.PaymentAmount);
		}
		
		private void OnPendingSponsorPaymentPopUpClosed(PopUpWindowController window)
		{
			window.Closed -= OnPendingSponsorPaymentPopUpClosed;
			_pendingPaymentWindow = null;
		}
		
		/// <summary>
		/// The transfer-window notice comes first. Closing it starts a chain of request windows,
		/// one for each pending offer.
		/// </summary>
		private void ShowTransferWindowPopUp()
		{
			_transferWindowWindow = MonoSingleton<PopUpController>.Instance.CreatePopUp<TransferWindowPopUpWindowController>();
			_transferWindowWindow.Closed += OnTransferWindowPopUpClosed;
		}
			
		private void OnTransferWindowPopUpClosed(PopUpWindowController window)
		{
			window.Closed -= OnTransferWindowPopUpClosed;
			ShowTransferRequestPopUp();
		}
		
		private void ShowTransferRequestPopUp()
		{
			// Always opens the first offer in Model.PendingTransferOffer, so that list must not be
			// empty when this is called.
			_transferRequestWindow = MonoSingleton<PopUpController>.Instance.CreatePopUpWithModel<TransferRequestWindowController>(Model.PendingTransferOffer[0]);
			_transferRequestWindow.Closed += OnTransferRequestPopUpClosed;
		}
		
		private void OnTransferRequestPopUpClosed(PopUpWindowController window)
		{
			window.Closed -= OnTransferRequestPopUpClosed;
			
			// The request window is opened again for as long as offers remain. Both transfer
			// fields stay set during the chain, so TryShowPopUps cannot start a second chain. They
			// are cleared only once the list is empty.
			if (Model.PendingTransferOffer.Count > 0)
			{
				ShowTransferRequestPopUp();
			}
			else
			{
				_transferRequestWindow = null;
				_transferWindowWindow = null;
			}
		}

		private void ShowInsiderOfferPopUp()
		{
			MonoSingleton<PopUpController>.Instance.CreatePopUpWithModel<InsiderOfferPopUpWindow>(Model);
		}
		
		private void ShowBribeOfferPopUp()
		{
			MonoSingleton<PopUpController>.Instance.CreatePopUpWithModel<BribeOfferPopUpWindow>(BribeOfferPopUpModel.CreateBribeOfferPopUpModel(Model,UpdatedAppModel.Instance.Fans));
		}

		private void ShowUpgradedInternetPopUp()
		{
			MonoSingleton<PopUpController>.Instance.CreatePopUpWithModel<UpgradedInternetPopUpWindow>(UpgradedInternetPopUpModel.CreateUpgradedInternetPopUpModel(Model,UpdatedAppModel.Instance.Fans));
		}
		
		private void ShowStadiumCleaningPopUp()
		{
			MonoSingleton<PopUpController>.Instance.CreatePopUpWithModel<StadiumCleaningPopUpWindow>(StadiumCleaningPopUpModel.CreateStadiumCleaningPopupModel(Model,UpdatedAppModel.Instance.Fans));
		}
		
		private void ShowPressConferencePopUp()
		{
			MonoSingleton<PopUpController>.Instance.CreatePopUpWithModel<PressConferencePopUpWindow>(PressConferenceModel.CreatePressConferenceModel(Model,UpdatedAppModel.Instance.Championships,UpdatedAppModel.Instance.Team));
		}
		
		private void ShowHorseRacingPopUp()
		{
			MonoSingleton<PopUpController>.Instance.CreatePopUpWithModel<HorseRacingPopUpWindow>(HorseRacingPopUpModel.CreateHorseRacingPopUpModel(Model));
		}

		private void ShowProfitLossPopUp()
		{
			// The flag is cleared before opening, so the next queue pass does not show the warning
			// again. On close the funds window opens.
			Model.isProfitLossWarning = false;
			var window = MonoSingleton<PopUpController>.Instance.CreatePopUp<ProfitLossPopUpWindowController>();
			window.Closed+=OnProfitLossWindowClosed;
		}
		
		
		private void ShowCheeringFansPopUp()
		{
			// Looks at the previous round (CurrentRound - 1), which assumes at least one round has
			// been played. The window is told whether the team won that match.
			Match match = UpdatedAppModel.Instance.Championships.Championship.Rounds[MonoSingleton<AppController>.Instance.Model.Championships.Championship.CurrentRound - 1].GetMatchByTeam(MonoSingleton<AppController>.Instance.Model.Team);
			MonoSingleton<PopUpController>.Instance.CreatePopUpWithModel<FansImpressionsWindowController>(Model, match.MatchResult.GetWinner() == MonoSingleton<AppController>.Instance.Model.Team);
		}

		private void ShowUnexpectedAccidentPopUp()
		{
			MonoSingleton<PopUpController>.Instance.CreatePopUpWithModel<UnexpectedAccidentWindowController>(Model);
		}
		
		
		private void OnProfitLossWindowClosed(PopUpWindowController window)
		{
			window.Closed-=OnProfitLossWindowClosed;
			OnFundsButtonClicked();
		}
		
		/// <summary>
		/// Fast forward happens only if the player confirmed. After a 0.5 delay inside the loader,
		/// the analytics event is logged, game time jumps to the next match time, and the model is
		/// marked changed.
		/// </summary>
		private void OnFastForwardVerificationWindowClosed(PopUpWindowController window)
		{
			window.Closed-=OnFastForwardVerificationWindowClosed;
			
			if(((FastForwardVerificationPopUpWindowController)window).Result)
			{
				ShowLoaderPopUp(() => {
					ExecuteAfterDelay(0.5f,() =>
					{
						MonoSingleton<FlurryController>.Instance.LogStartMatchPress();
						MonoSingleton<MainSingletonController>.Instance.UpdateTime(Model.NextMatchTime);
						UpdatedAppModel.Instance.SetChanged();
					});
				});
			}
		}

		#endregion
		
		/// <summary>
		/// The loader variable is declared first so the lambda can capture it and later close the
		/// loader it belongs to. The loader calls the lambda, which runs the callback to build the
		/// target window and then closes the loader after a 0.2 delay.
		/// </summary>
		private void ShowLoaderPopUp(Action callback)
		{
			PopUpWindowContainer loader = null;
			
			loader = MonoSingleton<PopUpController>.Instance.CreateOverlayWindowWithModel<LoaderPopUpWindowController>(
				LoaderPopUpWindowModel.CreateLoaderPopUpWindowModel(() => {
					callback();
					ExecuteAfterDelay(0.2f,() =>
					{
						loader.PopUp.Close();
					});
				}));
			
		}

		/// <summary>
		/// The action runs when the TimeCommand started on this GameObject reports completion.
		/// SafeInvoke wraps the call.
		/// </summary>
		private void ExecuteAfterDelay(float delay, Action action)
		{
			MonoCommand.ExecuteOn<TimeCommand>(gameObject, delay).AsyncToken.AddResponder(new Responder<StateCommand>((c) => ActionUtils.SafeInvoke(action)));
		}
		
		
		private void OnPopUpClosed(PopUpWindowController popUpWindow)
		{
			// The fast-forward confirmation is excluded because its own Closed handler drives the
			// time jump and loader. Every other close tries to open the next queued event.
			if(popUpWindow.GetType() != typeof(FastForwardVerificationPopUpWindowController))
			{
				TryShowPopUps();
			}
		}
	}
}
