/*
 * Runs a throw-in mini-game on a UI field. On pop-up start it hides the arrow, the power bar and
 * the tap button, rolls the wind, and places teammates and opponents at random spots in _field's
 * local space. After the mini-game starts, one drag sets _aimAngle. Ending that drag turns aiming
 * off and starts the power bar, whose green zone comes from the teammates' positions. A single tap
 * then places the ball from the stored angle, the power and the wind, and decides goal or miss by
 * the nearest catcher.
 */
using System.Collections.Generic;
using System.Linq;
using FootbalTycoon.UI.Components;
using FootbalTycoon.UI.Game.Components.Windows.MatchMiniGameWindow;
using FootbalTycoon.UI.Game.Components.Windows.MatchMiniGameWindow.Components;
using SyroLio.Core;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace FootbalTycoon.UI.Game.Components.Windows.ThrowInMiniGameWindow
{
  /// <summary>
  /// Throw-in: a drag from the thrower aims the arrow, then a tap stops the power bar. The ball
  /// flies power times _maxThrowDistance along the arrow and the wind carries it on; it is caught
  /// by the nearest player within _catchDistance. A teammate's catch leads to a goal.
  /// </summary>
  public sealed class ThrowInMiniGameWindowController : MatchMiniGameWindowController<ThrowInMiniGameWindowController>,
    IInitializePotentialDragHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
  {
    [SerializeField]
    private RectTransform _field;
    [SerializeField]
    private RectTransform _thrower;
    [SerializeField]
    private RectTransform _arrow;
    [SerializeField]
    private RectTransform _ball;
    [SerializeField]
    private GameObject _playerPrefab;
    [SerializeField]
    private HitBarComponent _powerBar;
    [SerializeField]
    private ExtendedButton MainClickerBtn;
    [SerializeField]
    private Text _windText;
    [SerializeField]
    private RectTransform _windArrow;

    private float _leftBorder = -450f;
    private float _rightBorder = 450f;
    private float _playersMinY = 250f;
    private float _playersMaxY = 900f;
    /// <summary>
    /// A bar value of 1 throws this many pixels. _catchDistance is both the catching radius around
    /// a player and the half-width of the green zone, both in _field's local pixels.
    /// </summary>
    private float _maxThrowDistance = 1000f;
    private float _catchDistance = 40f;

    private readonly List<RectTransform> _teammates = new List<RectTransform>();
    private readonly List<RectTransform> _opponents = new List<RectTransform>();
    private WindDirection _windDirection;
    private float _windSpeed;
    private float _aimAngle;
    /// <summary>
    /// True only from OnMiniGameStart until the first drag ends, so drags before the start or after
    /// the aim is set are ignored.
    /// </summary>
    private bool _isAiming;

    protected override string RuleText => AppConfig.Texts.MiniGameWindows.ThrowInArrowText;

    protected override void OnPopUpStart(object[] args)
    {
      base.OnPopUpStart(args);
      _arrow.gameObject.SetActive(false);
      _powerBar.gameObject.SetActive(false);
      MainClickerBtn.gameObject.SetActive(false);
      SetWind();

      // Half of the players, rounded down, are teammates.
      int count = Mathf.RoundToInt(Random.Range(AppConfig.Match.ThrowInMiniGamePlayers.Min,
        AppConfig.Match.ThrowInMiniGamePlayers.Max));
      for (int i = 0; i < count; i++)
      {
        // Integer division: with count 7, i 0 to 2 become Teammate1..3 and i 3 to 6 become
        // Opponent1..4.
        bool isTeammate = i < count / 2;
        RectTransform player = Instantiate(_playerPrefab, _field).GetComponent<RectTransform>();
        player.name = isTeammate ? "Teammate" + (i + 1) : "Opponent" + (i + 1 - count / 2);
        player.localPosition = new Vector2(Random.Range(_leftBorder, _rightBorder), Random.Range(_playersMinY, _playersMaxY));
        (isTeammate ? _teammates : _opponents).Add(player);
      }
    }

    /// <summary>
    /// No wind with NoWindProb, else a random direction at a whole speed from the horizontal or
    /// vertical range.
    /// </summary>
    private void SetWind()
    {
      // The int overload of Random.Range excludes its upper bound, so the cast yields only the
      // enum values 1 to 4.
      _windDirection = Random.value < AppConfig.Match.NoWindProb ? WindDirection.None : (WindDirection)Random.Range(1, 5);
      if (_windDirection == WindDirection.None)
      {
        _windSpeed = 0f;
        _windText.text = AppConfig.Texts.MiniGameWindows.ThrowInNoWind;
        _windArrow.gameObject.SetActive(false);
        return;
      }

      bool isHorizontal = _windDirection == WindDirection.Left || _windDirection == WindDirection.Right;
      // Rounded to a whole number, so the speed shown in the text is the same one used to shift
      // the landing point.
      _windSpeed = Mathf.Round(isHorizontal
        ? Random.Range(AppConfig.Match.ThrowInMiniGameWindHorizontal.Min, AppConfig.Match.ThrowInMiniGameWindHorizontal.Max)
        : Random.Range(AppConfig.Match.ThrowInMiniGameWindVertical.Min, AppConfig.Match.ThrowInMiniGameWindVertical.Max));
      _windText.text = string.Format(AppConfig.Texts.MiniGameWindows.ThrowInWindPower, _windSpeed);
      _windArrow.localRotation = Quaternion.Euler(0f, 0f, WindAngle());
    }

    /// <summary>
    /// Right 0, up 90, left 180, down 270 degrees.
    /// </summary>
    private float WindAngle()
    {
      switch (_windDirection)
      {
        case WindDirection.Up:
          return 90f;
        case WindDirection.Left:
          return 180f;
        case WindDirection.Down:
          return 270f;
        default:
          return 0f;
      }
    }

    protected override void OnMiniGameStart()
    {
      _arrow.gameObject.SetActive(true);
      _isAiming = true;
    }

    public void OnInitializePotentialDrag(PointerEventData eventData)
    {
      // Turns off the drag threshold so aiming begins on the first pointer move rather than after
      // a small distance.
      eventData.useDragThreshold = false;
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
      if (_isAiming)
      {
        SetAim(eventData);
      }
    }

    public void OnDrag(PointerEventData eventData)
    {
      if (_isAiming)
      {
        SetAim(eventData);
      }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
      if (!_isAiming)
      {
        return;
      }

      // The release position sets the final aim before aiming is locked, so the arrow stays where
      // the finger left it.
      SetAim(eventData);
      _isAiming = false;
      StartPowerBar();
    }

    private Vector2 ThrowerPosition => _field.InverseTransformPoint(_thrower.position);

    /// <summary>
    /// The arrow points from the thrower to the finger.
    /// </summary>
    private void SetAim(PointerEventData eventData)
    {
      // Screen to world through Camera.main, then into _field's space, so the thrower and the
      // finger are compared in the space the players use; the angle is kept for the throw.
      Vector3 localPos = _field.InverseTransformPoint(Camera.main.ScreenToWorldPoint(eventData.position));
      _aimAngle = ThrowerPosition.TwoPointsAngle(localPos);
      _arrow.transform.eulerAngles = new Vector3(0f, 0f, _aimAngle);
    }

    /// <summary>
    /// The green zone marks the power that reaches the teammate nearest the arrow's line, if one
    /// stands within _catchDistance of it; the wind is left for the player to judge.
    /// </summary>
    private void StartPowerBar()
    {
      TutorialText.text = AppConfig.Texts.MiniGameWindows.ThrowInPowerText;
      float zoneMin = 0f;
      float zoneMax = 0f;
      float nearest = _catchDistance;
      // Unit vector along the aim; it splits each teammate's offset into a distance along the
      // arrow and a distance across it.
      Vector2 direction = Vector2.zero.PointByAngleAndDistance(_aimAngle, 1f);
      foreach (RectTransform teammate in _teammates)
      {
        Vector2 offset = (Vector2)teammate.localPosition - ThrowerPosition;
        // along is the projection on the arrow, and across is the gap from the teammate to that
        // projected point. For example, a teammate 600 px ahead and 10 px aside gives along 600
        // and across 10, so the zone is 0.56 to 0.64.
        float along = Vector2.Dot(offset, direction);
        float across = Vector2.Distance(offset, direction * along);
        // Only teammates ahead of the thrower count, and nearest starts at _catchDistance, so the
        // teammate closest to the line wins. If none qualifies, the zone stays 0 to 0.
        if (along > 0f && across <= nearest)
        {
          nearest = across;
          zoneMin = (along - _catchDistance) / _maxThrowDistance;
          zoneMax = (along + _catchDistance) / _maxThrowDistance;
        }
      }

      MainClickerBtn.gameObject.SetActive(true);
      // The handler removes this listener, so only one tap is taken per throw.
      MainClickerBtn.PointerDown.AddListener(OnMainClickerBtnClicked_Handler);
      _powerBar.StartMove(Random.Range(AppConfig.Match.ThrowInMiniGameSliderDuration.Min,
        AppConfig.Match.ThrowInMiniGameSliderDuration.Max), zoneMin, zoneMax, true);
    }

    /// <summary>
    /// The wind moves the ball ThrowInMiniGameWindError pixels per km/h in its direction.
    /// </summary>
    private void OnMainClickerBtnClicked_Handler()
    {
      MainClickerBtn.PointerDown.RemoveListener(OnMainClickerBtnClicked_Handler);
      _powerBar.Stop();
      MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.BallKick, false);

      // A bar value of 0.5 lands 500 px from the thrower along the aim. Then it moves _windSpeed
      // times ThrowInMiniGameWindError pixels at the wind's angle.
      Vector2 landing = ThrowerPosition.PointByAngleAndDistance(_aimAngle, _powerBar.Value * _maxThrowDistance);
      if (_windDirection != WindDirection.None)
      {
        landing = landing.PointByAngleAndDistance(WindAngle(), _windSpeed * AppConfig.Match.ThrowInMiniGameWindError);
      }

      _ball.position = _field.TransformPoint(landing);

      // Finds the nearest player within _catchDistance of the landing point. Because the check is
      // <=, a later player wins an exact tie, and opponents come after teammates in the scan.
      RectTransform receiver = null;
      float nearest = _catchDistance;
      foreach (RectTransform player in _teammates.Concat(_opponents))
      {
        float distance = Vector2.Distance(player.localPosition, landing);
        if (distance <= nearest)
        {
          nearest = distance;
          receiver = player;
        }
      }

      bool isGoal = receiver != null && _teammates.Contains(receiver);
      if (!isGoal)
      {
        MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.MissGoal, 0.2f, false);
      }

      FinishMiniGame(isGoal, GoalOrMissAnimation(isGoal), isGoal);
    }
  }
}
