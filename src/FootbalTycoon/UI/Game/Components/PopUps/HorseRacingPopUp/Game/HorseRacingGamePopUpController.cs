/*
 * Runs an animated horse race in a popup. On start, each scene horse is paired by index with a
 * model horse, and the player's horse and its number badge get star markers. A coroutine then runs
 * countEvents rounds; each round sends every horse toward the anchor of a distinct random place,
 * while Update slides the number badges into screen order. Only the last round is decided by the
 * player horse's chanceWin. Finally the horses are sorted by their last assigned place, run to the
 * finish, and OnHorseRaceFinish reports them with the win flag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using SyroLio.Core;
using SyroLio.UI;
using UnityEngine.UI;
using TMPro;

namespace FootbalTycoon.UI.Game.Components.PopUps.HorseRacingPopUp.Game 
{
    [ActivationWithModel]
    public class HorseRacingGamePopUpController : MGComponentWithModel<HorseRacingGamePopUpModel> 
    {
        public event Action OnHorseRaceStart;
        /// <summary>
        /// Passes the horses ordered from first to last place, and whether the player's horse won.
        /// </summary>
        public event Action<List<Horse>, bool> OnHorseRaceFinish;

        /// <summary>
        /// Scene horses, paired by index with Model.horses in OnStart; the race coroutine re-sorts
        /// this list by final place just before the finish.
        /// </summary>
        public List<HorseComponent> horses = new List<HorseComponent>();

        /// <summary>
        /// One x target per place, with index 0 for place 1, so it needs at least as many entries
        /// as there are horses.
        /// </summary>
        [SerializeField]
        private List<RectTransform> anchorPoints = new List<RectTransform>();

        /// <summary>
        /// Number badges, matched to horses by index; Update moves badge i to the numbersPoints
        /// slot of horse i's current place.
        /// </summary>
        [SerializeField]
        private List<RectTransform> numbers = new List<RectTransform>();
        [SerializeField]
        private List<RectTransform> numbersPoints = new List<RectTransform>();
        [SerializeField]
        private RectTransform _startPoint;
        [SerializeField]
        private RectTransform _finishPoint;
        [SerializeField]
        private RectTransform _finishLine;

        [SerializeField]
        private TextMeshProUGUI _commentatorText;
        [SerializeField]
        private Animator _commentatorAnimator;

        [SerializeField]
        private Image _star;

        public HorseComponent playerHorse;

        /// <summary>
        /// True only while the rounds run, and cleared before horses is re-sorted, since Update
        /// pairs numbers[i] with horses[i] by index.
        /// </summary>
        private bool updateSwapNumbers = false;

        [SerializeField]
        private int countEvents = 5;

        private Coroutine _commentCoroutine;

        /// <summary>
        /// targetPlace is the place a horse was last sent to, 1 being first, so this returns the horse
        /// heading for the front.
        /// </summary>
        public HorseComponent GetLeadHorse() => horses.Find(x => x.Model.targetPlace == 1);

        protected override void OnStart()
        {
            base.OnStart();

            for (var i = 0; i < horses.Count; i++)
            {
                horses[i].Model = new HorseModel(Model.horses[i], i + 1);
            }

            // Matched by name, so names must be unique; with no match, playerHorse is null.
            playerHorse = horses.Find((x) => { return x.Model.horse.name == Model.playerHorse.name; });

            _star.transform.parent = playerHorse.transform;
            _star.transform.localPosition = AppConfig.HorseRacing.starOffset;
            
            var playerHorseNumber = horses.FindIndex(x => x.Model.horse.name == Model.playerHorse.name);

            // A copy of the star marks the player's number badge, found by the same name match
            // used as an index into numbers.
            var star = Instantiate(_star.gameObject, numbers[playerHorseNumber]);
            star.transform.localPosition = new Vector3(17.9f, 26.5f, 0);
            
            StartCoroutine(StartHorseRace());
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();
            StopAllCoroutines();
            SoundManager.Instance.StopEffect(SoundEffect.HorseLoop);
        }

        protected override void OnModelChanged(HorseRacingGamePopUpModel model)
        {
        }

        private void Update()
        {
            if (updateSwapNumbers)
            {
                // Place comes from screen order: sorted by x ascending, then reversed, so the
                // rightmost horse is place 1. For example, x values 10, 40, 25 give places 3, 1,
                // 2.
                var orderedHorses = horses.OrderBy(horse => {
                                                        return horse.transform.localPosition.x;
                                                    }).ToList();
                orderedHorses.Reverse();

                for (int i = 0; i < horses.Count; i++)
                {
                    horses[i].Model.currentPlace = (orderedHorses.FindIndex(x => x == horses[i])) + 1;
                }

                for (int i = 0; i < horses.Count; i++)
                {
                    // Starts a new 0.3 s snapped tween for every badge on every frame while the
                    // flag is set.
                    numbers[i].DOLocalMoveX(numbersPoints[horses[i].Model.currentPlace - 1].localPosition.x, 0.3f, true).Play();
                }
            }
        }

        private IEnumerator StartHorseRace()
        {
            ActionUtils.SafeInvoke(OnHorseRaceStart);

            MoveToStartPositions();

            yield return new WaitForSeconds(1.0f);

            updateSwapNumbers = true;

            SoundManager.Instance.PlayEffect(SoundEffect.HorseLoop, true);
            
            var curEvent = 0;

            var won = false;

            while (curEvent < countEvents)
            {
                // A permutation of places 1 to horses.Count indexed like horses; with 4 horses,
                // for example, [3, 1, 4, 2].
                var randomPlaces = GenerateRandomValues(horses.Count, 1, horses.Count + 1);

                // Here the outcome is rolled first, then permutations are redrawn until the
                // player's place agrees with it.
                if (curEvent == countEvents - 1)
                {
                    var playerHorseIndex = 0;
                    
                    won = CalculateRaceResult(playerHorse.Model.horse.chanceWin);

                    // Each draw puts the player first with a chance of 1 in horses.Count; a win
                    // needs place 1, and a loss needs any other place.
                    while (true)
                    {
                        randomPlaces = GenerateRandomValues(horses.Count, 1, horses.Count + 1);
                        playerHorseIndex = horses.FindIndex(x => x == playerHorse);

                        if (won && randomPlaces[playerHorseIndex] == 1)
                        {
                            SayComment(string.Format(AppConfig.HorseRacing.HorseRaceGameCommentatorFinishWinTxt, playerHorse.Model.horse.name));
                            break;
                        }
                        
                        if (!won && randomPlaces[playerHorseIndex] != 1)
                        {
                            SayComment(string.Format(AppConfig.HorseRacing.HorseRaceGameCommentatorFinishLoseTxt, playerHorse.Model.horse.name));
                            break;
                        }
                    }

                    for (int i = 0; i < horses.Count; i++)
                    {
                        // The five-second move outlasts the three-second wait, so each round
                        // begins before the previous moves have ended.
                        horses[i].transform.DOLocalMoveX(anchorPoints[randomPlaces[i] - 1].localPosition.x, 5.0f, true).Play();
                        horses[i].Model.targetPlace = randomPlaces[i];
                    }
                } else 
                {
                    var randomCommentIndex = UnityEngine.Random.Range(0, AppConfig.HorseRacing.HorseRaceGameCommentatorTxtArray.Length);

                    for (int i = 0; i < horses.Count; i++)
                    {
                        horses[i].transform.DOLocalMoveX(anchorPoints[randomPlaces[i] - 1].localPosition.x, 5.0f, true).Play();
                        horses[i].Model.targetPlace = randomPlaces[i];
                    }

                    SayComment(string.Format(AppConfig.HorseRacing.HorseRaceGameCommentatorTxtArray[randomCommentIndex], GetLeadHorse().Model.horse.name));
                }

                yield return new WaitForSeconds(3.0f);
                curEvent +=1;
            }

                        updateSwapNumbers = false;

            // The last round's targetPlace sets the standings, whatever the on-screen positions
            // are; place 1 sorts first.
            horses = horses.OrderBy(x => x.Model.targetPlace).ToList();

            MoveToFinishPositions();

            yield return new WaitForSeconds(1.0f);

            // Built from the sorted list, so index 0 holds the horse that took place 1.
            var resultHorses = new List<Horse>();

            foreach (var horse in horses)
            {
                resultHorses.Add(horse.Model.horse);
            }

            // The looping hoof sound started before the events is stopped here, after the finish
            // move, or on release when the race is cut short.
            SoundManager.Instance.StopEffect(SoundEffect.HorseLoop);

            ActionUtils.SafeInvoke(OnHorseRaceFinish, resultHorses, won);
        }

        /// <summary>
        /// The typing coroutine from an earlier comment is stopped, so a new comment replaces one
        /// still being typed.
        /// </summary>
        private void SayComment(string value)
        {
            if (_commentCoroutine != null)
            {
                StopCoroutine(_commentCoroutine);
            }
            _commentCoroutine = StartCoroutine(AnimationText(value, 0.05f));
            _commentatorAnimator.Play("Speak");
            
        }

        private IEnumerator AnimationText(string message, float speed)
        {
            _commentatorText.text = string.Empty;

            foreach (char letter in message.ToCharArray())
            {
                _commentatorText.text += letter;
                yield return new WaitForSeconds(speed);
            }
        }

        private void MoveToStartPositions()
        {
            foreach (var horse in horses)
            {
                horse.transform.localPosition = new Vector3(_startPoint.localPosition.x, horse.transform.localPosition.y, horse.transform.localPosition.z);
            }

            SayComment(AppConfig.HorseRacing.HorseRaceGameCommentatorStartTxt);
        }

        private void MoveToFinishPositions()
        {
            foreach (var horse in horses)
            {
                // Duration is proportional to distance, so all horses move at the same speed: the
                // farthest takes 3 s, one half as far takes 1.5 s, and the nearest arrives first.
                var distance = (horse.transform.localPosition - _finishPoint.localPosition).magnitude;
                var time = distance / GetLongestDistance(_finishPoint.localPosition);

                horse.transform.DOLocalMoveX(_finishPoint.localPosition.x, 3 * time);
            }

            _finishLine.position = _finishPoint.position;
            _finishLine.DOLocalMoveX(-200, 1);
            DOTween.PlayAll();
  
        }

        private float GetLongestDistance(Vector3 targetPosition)
        {
            float longest = 0;
            foreach (var horse in horses)
            {
                float distance = (horse.transform.localPosition - targetPosition).magnitude;

                if (longest < distance)
                {
                    longest = distance;
                }
            }

            return longest;
        }

        /// <summary>
        /// Draws number distinct integers from [min, max), retrying duplicates, so it needs number
        /// &lt;= max - min to finish. For example, (4, 1, 5) returns some order of 1, 2, 3, 4.
        /// </summary>
        public List<int> GenerateRandomValues(int number, int min, int max)
        {
            var result = new List<int>();
            for (int i = 0; i < number; i++)
            {
                var value = UnityEngine.Random.Range(min, max);
                while (result.Contains(value))
                {
                    value = UnityEngine.Random.Range(min, max);
                }
                result.Add(value);
            }

            return result;
        }

        public bool CalculateRaceResult(int chanceWin) 
        {
            // Range(0, 100) gives 0 to 99, so a chanceWin of 1 wins one race in a hundred and a
            // chanceWin of 100 always wins.
            var randomNumber = UnityEngine.Random.Range(0, 100);

            return randomNumber < chanceWin;
        }
    }
}
