/*
 * Shows the fans' state from the Fans model. The static captions are set once in OnStart. Each
 * model change rewrites the team name, the fan count, the income per game and four fill bars. Each
 * bar maps a reaction from -MaxReaction to +MaxReaction onto a fill from 0 to 1.
 */
using FootbalTycoon.Domain;
using FootbalTycoon.Services;
using FootbalTycoon.UI.Components;
using SyroLio.Core;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace FootbalTycoon.UI.Game.Components.Windows.FansWindow
{
	/// <summary>
	/// Fans summary: the number of fans, their income each match and the four reactions (stadium
	/// facilities, team performance, coach, players), each shown as a bar from the lowest to the
	/// highest reaction.
	/// </summary>
	public sealed class FansWindowController : PopUpWindowControllerWithModel<Fans>
	{
		[SerializeField] private TextMeshProUGUI _caption;
		[SerializeField] private TextMeshProUGUI _fansAmount;
		[SerializeField] private TextMeshProUGUI _stadiumFacilitiesCaption;
		[SerializeField] private TextMeshProUGUI _teamPerformanceCaption;
		[SerializeField] private TextMeshProUGUI _coachCaption;
		[SerializeField] private TextMeshProUGUI _playerReactionCaption;
		[SerializeField] private TextMeshProUGUI _incomePerMatchCaption;
		[SerializeField] private TextMeshProUGUI _incomePerMatch;
		[SerializeField] private Image _stadiumFacilitiesReaction;
		[SerializeField] private Image _teamPerformanceReaction;
		[SerializeField] private Image _coachReaction;
		[SerializeField] private Image _playerReaction;

		protected override void OnStart()
		{
			base.OnStart();
			_stadiumFacilitiesCaption.text = AppConfig.Texts.FansScreen.StadiumFacilitiesCaption;
			_teamPerformanceCaption.text = AppConfig.Texts.FansScreen.TeamPerformanceCaption;
			_coachCaption.text = AppConfig.Texts.FansScreen.CoachCaption;
			_playerReactionCaption.text = AppConfig.Texts.FansScreen.PlayerReactionCaption;
			_incomePerMatchCaption.text = AppConfig.Texts.FansScreen.IncomePerMatchCaption;
		}

		protected override void OnPopUpWindowModelChanged(Fans model)
		{
			// The team name comes from the app controller's model, not from the Fans model that
			// this window receives.
			_caption.text = string.Format(AppConfig.Texts.FansScreen.CaptionFormat,
				MonoSingleton<AppController>.Instance.Model.Team.Name);
			_fansAmount.text = UIService.FormatNumberWithThousandSeparator(model.Amount);
			_incomePerMatch.text = string.Format(AppConfig.Texts.FundsFormat,
				UIService.FormatNumberWithThousandSeparator(model.GetIncomePerGame()));

			// Team performance is drawn from WinReaction, the only bar whose model field has a
			// different name from its caption.
			_stadiumFacilitiesReaction.fillAmount = GetReactionFill(model.StadiumFacilitiesReaction);
			_teamPerformanceReaction.fillAmount = GetReactionFill(model.WinReaction);
			_coachReaction.fillAmount = GetReactionFill(model.CoachReaction);
			_playerReaction.fillAmount = GetReactionFill(model.PlayerReaction);
		}

		/// <summary>
		/// Shifts and scales the reaction so that -max gives 0, zero gives 0.5 and +max gives 1.
		/// With MaxReaction 10 and a reaction of 5, this is (5 + 10) / 20 = 0.75. Values past
		/// either end are clamped to 0 or 1.
		/// </summary>
		private static float GetReactionFill(float reaction)
		{
			var maxReaction = AppConfig.Fans.MaxReaction;
			return Mathf.Clamp01((reaction + maxReaction) / (2f * maxReaction));
		}
	}
}
