/*
 * Runs a press conference after a match, choosing a branch by the result type in the
 * PressConferenceModel. On a win, one of three quiz questions is drawn and SetQuiz builds the
 * right answer plus up to two wrong ones; picking the right one adds the model's reward to the
 * user's money. On a loss or draw, one of two opinion questions offers two choices, and OnAnswered
 * either raises the team's FitnessCoef or adds a fan count fixed at start. Any answer hides the
 * question and the choices and reveals the close button. Closing the window clears the profile's
 * press-conference flag.
 */
using System.Collections.Generic;
using System.Linq;
using FootbalTycoon.Enums;
using FootbalTycoon.Services;
using FootbalTycoon.UI.Components;
using SyroLio.Core;
using TMPro;
using UnityEngine;

namespace FootbalTycoon.UI.Game.Components.PopUps.PressConferencePopUp
{
    /// <summary>
    /// A reporter's questions after the first round. After a win one of three quiz questions (the
    /// result, a scorer or the opponent) pays the reward for the right answer; after a loss or a
    /// draw the owner's opinion gives either a winning chance on the next match or fans. Closing
    /// it ends the press conference offer.
    /// </summary>
    public sealed class PressConferencePopUpWindow : PopUpWindowControllerWithModel<PressConferenceModel>
    {
        [SerializeField]
        private TextMeshProUGUI _caption;
        [SerializeField]
        private TextMeshProUGUI _text;
        [SerializeField]
        private TextMeshProUGUI _questionText;
        [SerializeField]
        private ExtendedButton _firstAnswerButton;
        [SerializeField]
        private TextMeshProUGUI _firstAnswerText;
        [SerializeField]
        private ExtendedButton _secondAnswerButton;
        [SerializeField]
        private TextMeshProUGUI _secondAnswerText;
        [SerializeField]
        private ExtendedButton _thirdAnswerButton;
        [SerializeField]
        private TextMeshProUGUI _thirdAnswerText;
        [SerializeField]
        private ExtendedButton _closeButton;

        /// <summary>
        /// Choice texts in button order: index 0 goes to the first button, index 2 to the third. An
        /// empty list hides all three buttons.
        /// </summary>
        private readonly List<string> _answers = new List<string>();
        /// <summary>
        /// Quiz answer that OnAnswered compares against by string equality. It is only set in the
        /// win branch.
        /// </summary>
        private string _rightAnswer;
        /// <summary>
        /// Which opinion question was drawn on a loss or draw, 0 or 1. OnAnswered uses it to pick
        /// the result text and the value shown in it.
        /// </summary>
        private int _opinionQuestion;
        /// <summary>
        /// Fans granted by a fan choice, computed once at start so the number promised in the text
        /// and the number added are the same.
        /// </summary>
        private int _fans;

        protected override void OnStart()
        {
            base.OnStart();
            _firstAnswerButton.PointerClick.AddListener(OnFirstAnswerClicked);
            _secondAnswerButton.PointerClick.AddListener(OnSecondAnswerClicked);
            _thirdAnswerButton.PointerClick.AddListener(OnThirdAnswerClicked);
            _closeButton.PointerClick.AddListener(OnCloseButtonClicked);
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();
            _firstAnswerButton.PointerClick.RemoveListener(OnFirstAnswerClicked);
            _secondAnswerButton.PointerClick.RemoveListener(OnSecondAnswerClicked);
            _thirdAnswerButton.PointerClick.RemoveListener(OnThirdAnswerClicked);
            _closeButton.PointerClick.RemoveListener(OnCloseButtonClicked);
        }

        protected override void OnPopUpStart(params object[] args)
        {
            base.OnPopUpStart(args);
            MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.ReporterBlaBla);

            var model = PopUpWindowModel;
            var texts = AppConfig.Texts.OfferWindow;
            _caption.text = texts.PressConferenceTitle;
            // The close button stays hidden until an answer is given, so the only on-screen way
            // out is to answer first.
            _closeButton.gameObject.SetActive(false);
            // Cleared before filling, because SetQuiz and the opinion branch only append to it.
            _answers.Clear();

            // Only Win takes the quiz branch; Loss, Draw and any other result type take the
            // opinion branch.
            if (model.ResultType == MatchResultType.Win)
            {
                _text.text = string.Format(texts.PressConferenceDescription, UIService.FormatNumberWithThousandSeparator(model.Reward));
                // Draws the question kind: 0 asks for the score, 1 asks for a scorer, and any
                // other value asks for the opponent.
                switch (MathUtil.random(0, 2))
                {
                    case 0:
                        _questionText.text = texts.PressConferenceQuestionWinnerTxt1;
                        // The right answer is the match score in home-away order. GetOtherScores
                        // also yields that same score, but SetQuiz drops it from the wrong
                        // answers.
                        SetQuiz(GetScore(model.Match.MatchResult.GetTeamScore(model.Match.HomeTeam), model.Match.MatchResult.GetTeamScore(model.Match.AwayTeam)),
                            GetOtherScores(model.Match.MatchResult.GetTeamScore(model.Match.HomeTeam), model.Match.MatchResult.GetTeamScore(model.Match.AwayTeam)));
                        break;
                    case 1:
                        _questionText.text = texts.PressConferenceQuestionWinnerTxt2;
                        // A goal without a named scorer is answered by "Nobody".
                        var scorers = model.Match.MatchResult.Events
                            .Where(e => e.IsTeamEvent(model.Team) && (e.Type == MatchEventType.Goal || e.Type == MatchEventType.GoalInMiniGame) && e.PlayerName != null)
                            .Select(e => e.PlayerName).ToList();
                        // Any of the team's named scorers counts as right, picked at random. A
                        // player with two goals appears twice in the list, so he is twice as
                        // likely to be picked. With no named scorer, the right answer is the
                        // Nobody text.
                        var scorer = scorers.Count > 0 ? scorers[MathUtil.random(0, scorers.Count - 1)] : texts.PressConferenceNobody;
                        // Wrong answers are the scorable players who did not score, plus Nobody.
                        // When Nobody is the right answer, SetQuiz filters it out of the wrong
                        // ones.
                        SetQuiz(scorer, model.Team.GetScorablePlayers().Where(p => !scorers.Contains(p)).Concat(new[] {texts.PressConferenceNobody}));
                        break;
                    default:
                        _questionText.text = texts.PressConferenceQuestionWinnerTxt3;
                        var opponent = model.Match.GetOpponent(model.Team);
                        // Wrong answers are the other teams playing in the same round. Empty
                        // slots, the user's team and the opponent are skipped, matched by Id.
                        SetQuiz(opponent.Name, model.Round.Matches.SelectMany(m => m.Participants)
                            .Where(t => t != null && t.Id != model.Team.Id && t.Id != opponent.Id).Select(t => t.Name));
                        break;
                }
            }
            else
            {
                var winningChance = AppConfig.Offers.PressConferenceWinningChancePercent;
                // The fan bonus is a percentage of the current fans, truncated by the int cast;
                // for example, 12,000 fans at 5 percent gives 600.
                _fans = (int) (UpdatedAppModel.Instance.Fans.Amount * AppConfig.Offers.PressConferenceFansPercent / 100);
                _opinionQuestion = MathUtil.random(0, 1);
                var isLoss = model.ResultType == MatchResultType.Loss;
                // Both opinion questions offer two choices. The first description shows the fan
                // bonus as a number, the second as a percentage.
                if (_opinionQuestion == 0)
                {
                    _text.text = string.Format(texts.PressConferenceDescriptionLooserTxt1, winningChance, UIService.FormatNumberWithThousandSeparator(_fans));
                    // The question wording differs between a loss and a draw, while the choices
                    // and rewards stay the same.
                    _questionText.text = isLoss ? texts.PressConferenceLooserQuestionTxt1 : texts.PressConferenceDrawQuestionTxt1;
                    _answers.Add(texts.PressConferenceLooserAcceptBtnTxt1);
                    _answers.Add(texts.PressConferenceLooserCancelBtnTxt1);
                }
                else
                {
                    _text.text = string.Format(texts.PressConferenceDescriptionLooserTxt2, winningChance, AppConfig.Offers.PressConferenceFansPercent);
                    _questionText.text = isLoss ? texts.PressConferenceLooserQuestionTxt2 : texts.PressConferenceDrawQuestionTxt2;
                    _answers.Add(texts.PressConferenceLooserAcceptBtnTxt2);
                    _answers.Add(texts.PressConferenceLooserCancelBtnTxt2);
                }
            }

            ShowAnswers();
        }

        /// <summary>
        /// Empty, because all texts are built in OnPopUpStart from the model.
        /// </summary>
        protected override void OnPopUpWindowModelChanged(PressConferenceModel model)
        {
        }

        protected override void OnClosed()
        {
            base.OnClosed();
            // Clears the profile's press-conference offer flag whenever the window closes.
            PopUpWindowModel.UserProfile.isPressConferenceOffer = false;
        }

        /// <summary>
        /// Each of the three buttons only passes its position; OnAnswered reads the choice stored
        /// at that index in _answers.
        /// </summary>
        private void OnFirstAnswerClicked()
        {
            OnAnswered(0);
        }

        private void OnSecondAnswerClicked()
        {
            OnAnswered(1);
        }

        private void OnThirdAnswerClicked()
        {
            OnAnswered(2);
        }

        /// <summary>
        /// Applies the chosen answer's effect, then locks the window: the question and all choice
        /// buttons are hidden and only the close button stays, so no second answer can be given.
        /// </summary>
        private void OnAnswered(int index)
        {
            var texts = AppConfig.Texts.OfferWindow;
            if (PopUpWindowModel.ResultType == MatchResultType.Win)
            {
                // A plain string match against the stored answer. SetQuiz removes every copy of
                // the right answer from the wrong ones, so only one button can match.
                if (_answers[index] == _rightAnswer)
                {
                    MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.OfferSuccess);
                    // The reward comes from the model and is the same amount the description
                    // announced at start.
                    UserService.AddMoney(PopUpWindowModel.Reward);
                    _text.text = string.Format(texts.PressConferenceWinnerTxt, UIService.FormatNumberWithThousandSeparator(PopUpWindowModel.Reward));
                }
                else
                {
                    MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.OfferFail);
                    _text.text = texts.PressConferenceLooserTxt;
                }
            }
            else
            {
                MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.OkButtonClick);
                // Each choice gives what the text shown after it says: the first question's support
                // and the second question's "affected" give the winning chance, the others fans.
                var givesWinningChance = index == 0;
                if (givesWinningChance)
                {
                    // The winning chance is added to FitnessCoef as a fraction: a setting of 10
                    // percent adds 0.1.
                    UpdatedAppModel.Instance.Team.FitnessCoef += AppConfig.Offers.PressConferenceWinningChancePercent / 100f;
                    UpdatedAppModel.Instance.Team.SetChanged();
                }
                else
                {
                    // Adds the count computed at start, not a fresh percentage of the current
                    // fans.
                    UpdatedAppModel.Instance.Fans.Amount += _fans;
                    UpdatedAppModel.Instance.Fans.SetChanged();
                }

                // The result text depends on both the question and the choice: index 0 gives the
                // accept text, index 1 the cancel text.
                string affect;
                if (_opinionQuestion == 0)
                {
                    affect = index == 0 ? texts.PressConferenceLooserAcceptAffectTxt1 : texts.PressConferenceLooserCancelAffectTxt1;
                }
                else
                {
                    affect = index == 0 ? texts.PressConferenceLooserAcceptAffectTxt2 : texts.PressConferenceLooserCancelAffectTxt2;
                }
                // Fills the result text with the value it names: the winning-chance percent for
                // the first choice, the fan count for question 0's second choice, or the fans
                // percent for question 1's second choice.
                _text.text = givesWinningChance
                    ? string.Format(affect, AppConfig.Offers.PressConferenceWinningChancePercent)
                    : _opinionQuestion == 0
                        ? string.Format(affect, UIService.FormatNumberWithThousandSeparator(_fans))
                        : string.Format(affect, AppConfig.Offers.PressConferenceFansPercent);
            }

            _questionText.gameObject.SetActive(false);
            // Emptying the list and redrawing hides all three choice buttons.
            _answers.Clear();
            ShowAnswers();
            _closeButton.gameObject.SetActive(true);
        }

        private void OnCloseButtonClicked()
        {
            MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.OkButtonClick);
            Close();
        }

        /// <summary>
        /// The right answer and up to two wrong ones, in random order.
        /// </summary>
        private void SetQuiz(string rightAnswer, IEnumerable<string> wrongAnswers)
        {
            _rightAnswer = rightAnswer;
            // Wrong answers lose any copy of the right one and any duplicates, are shuffled by one
            // random sort key per item, and are capped at two. With fewer candidates, the quiz
            // shows fewer buttons.
            _answers.AddRange(wrongAnswers.Where(a => a != rightAnswer).Distinct()
                .OrderBy(a => MathUtil.random(0f, 1f)).Take(2));
            // The insert position is drawn between 0 and the current count, so the right answer
            // can land in any slot, including the last.
            _answers.Insert(MathUtil.random(0, _answers.Count), rightAnswer);
        }

        private void ShowAnswers()
        {
            ShowAnswer(0, _firstAnswerButton, _firstAnswerText);
            ShowAnswer(1, _secondAnswerButton, _secondAnswerText);
            ShowAnswer(2, _thirdAnswerButton, _thirdAnswerText);
        }

        private void ShowAnswer(int index, ExtendedButton button, TextMeshProUGUI label)
        {
            // Buttons beyond the list length are hidden; their labels keep the old text but are
            // not seen.
            button.gameObject.SetActive(index < _answers.Count);
            if (index < _answers.Count)
            {
                label.text = _answers[index];
            }
        }

        private static string GetScore(int homeScore, int awayScore)
        {
            // The right score and every wrong score use this one format, so the same score always
            // gives the same string.
            return string.Format(AppConfig.Texts.GameResultScreen.ScoreFormat, homeScore, awayScore);
        }

        /// <summary>
        /// Every score up to one goal more than either side scored.
        /// </summary>
        private static IEnumerable<string> GetOtherScores(int homeScore, int awayScore)
        {
            // For a 2-1 result the limit is 3, which gives all 16 scores from 0-0 to 3-3; 2-1
            // itself is among them and SetQuiz removes it.
            var maxGoals = Mathf.Max(homeScore, awayScore) + 1;
            for (var home = 0; home <= maxGoals; home++)
            {
                for (var away = 0; away <= maxGoals; away++)
                {
                    yield return GetScore(home, away);
                }
            }
        }
    }
}
