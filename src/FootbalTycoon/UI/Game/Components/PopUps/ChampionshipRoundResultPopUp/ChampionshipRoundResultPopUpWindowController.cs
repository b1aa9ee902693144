/*
 * Lists the scores of every match in the round just played, one line per match, under a caption
 * that names the league division or says cup. Continue closes the window, and closing unfreezes
 * time.
 */
using System.Collections.Generic;
using FootbalTycoon.Domain;
using FootbalTycoon.Enums;
using FootbalTycoon.UI.Components;
using SyroLio.Core;
using TMPro;
using UnityEngine;

namespace FootbalTycoon.UI.Game.Components.PopUps.ChampionshipRoundResultPopUp
{
    /// <summary>
    /// The scores of every match of the round just played, one line each. Closing it ends the
    /// match chain, so time runs again.
    /// </summary>
    public sealed class ChampionshipRoundResultPopUpWindowController : PopUpWindowControllerWithModel<ChampionshipRoundResultPopUpWindowModel>
    {
        /// <summary>
        /// Home name, score and away name, separated by two spaces each.
        /// </summary>
        private const string kResultFormat = "{0}  {1}  {2}";

        [SerializeField]
        private TextMeshProUGUI _caption;
        [SerializeField]
        private TextMeshProUGUI _subCaption;
        [SerializeField]
        private TextMeshProUGUI _results;
        [SerializeField]
        private ExtendedButton _continueButton;
        [SerializeField]
        private TextMeshProUGUI _continueButtonText;

        protected override void OnStart()
        {
            base.OnStart();
            _continueButton.PointerClick.AddListener(OnContinueButtonClicked);
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();
            _continueButton.PointerClick.RemoveListener(OnContinueButtonClicked);
        }

        protected override void OnPopUpWindowModelApplied(ChampionshipRoundResultPopUpWindowModel model)
        {
            base.OnPopUpWindowModelApplied(model);

            // A null model leaves every text as it was.
            if (model == null)
            {
                return;
            }

            // Anything that is not a League gets the cup caption.
            var league = model.Championship as League;
            _caption.text = league != null
                ? string.Format(AppConfig.Texts.ChampionshipRoundResults.CaptionLeague, league.Division.GetLeagueName())
                : AppConfig.Texts.ChampionshipRoundResults.CaptionCup;
            _subCaption.text = string.Format(AppConfig.Texts.ChampionshipRoundResults.SubCaption, model.Round);
            _continueButtonText.text = AppConfig.Texts.ChampionshipRoundResults.ContinueButton;

            var lines = new List<string>();
            // Round is one-based, so round 3 reads Rounds[2].
            foreach (Match match in model.Championship.Rounds[model.Round - 1].Matches)
            {
                // For example, with ScoreFormat "{0}-{1}", home A scoring 2 and away B scoring 1
                // gives "A  2-1  B".
                lines.Add(string.Format(kResultFormat, match.HomeTeam.Name,
                    string.Format(AppConfig.Texts.ChampionshipRoundResults.ScoreFormat,
                        match.MatchResult.GetTeamScore(match.HomeTeam), match.MatchResult.GetTeamScore(match.AwayTeam)),
                    match.AwayTeam.Name));
            }

            _results.text = string.Join("\n", lines);
        }

        /// <summary>
        /// Everything is drawn in OnPopUpWindowModelApplied, so nothing happens here.
        /// </summary>
        protected override void OnPopUpWindowModelChanged(ChampionshipRoundResultPopUpWindowModel model)
        {
        }

        protected override void OnClosed()
        {
            base.OnClosed();
            // Runs however the window closes, so time always resumes.
            UpdatedAppModel.Instance.User.TimeFrozen = false;
        }

        private void OnContinueButtonClicked()
        {
            MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.OkButtonClick);
            Close();
        }
    }
}
