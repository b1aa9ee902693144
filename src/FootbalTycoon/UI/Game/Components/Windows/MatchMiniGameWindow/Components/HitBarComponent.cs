using System;
using SyroLio.Core;
using SyroLio.UI;
using UnityEngine;
using UnityEngine.UI;

namespace FootbalTycoon.UI.Game.Components.Windows.MatchMiniGameWindow.Components
{
  /// <summary>
  /// A bar with a line that runs from 0 to 1 and a green hit zone. Stop holds the line where it
  /// is; a line that is not stopped reaches the end (OnLineEnd) or, when bouncing, turns back.
  /// </summary>
  public sealed class HitBarComponent : MGComponent
  {
    public event Action OnLineEnd;

    [SerializeField]
    private Slider _line;
    [SerializeField]
    private RectTransform _hitZone;

    private float _duration;
    private float _direction;
    private bool _isBouncing;
    private bool _isMoving;
    private float _hitZoneMin;
    private float _hitZoneMax;

    public float Value => _line.value;

    public bool IsHit => _line.value >= _hitZoneMin && _line.value <= _hitZoneMax;

    /// <summary>
    /// Places the green zone from hitZoneMin to hitZoneMax (parts of the bar) and starts the line
    /// at 0; it crosses the bar in duration seconds.
    /// </summary>
    public void StartMove(float duration, float hitZoneMin, float hitZoneMax, bool isBouncing)
    {
      gameObject.SetActive(true);
      _line.interactable = false;
      _line.value = 0f;
      _hitZoneMin = hitZoneMin;
      _hitZoneMax = hitZoneMax;
      _hitZone.anchorMin = new Vector2(hitZoneMin, 0f);
      _hitZone.anchorMax = new Vector2(hitZoneMax, 1f);
      _duration = duration;
      _direction = 1f;
      _isBouncing = isBouncing;
      _isMoving = true;
    }

    public void Stop()
    {
      _isMoving = false;
    }

    protected override void OnUpdate()
    {
      base.OnUpdate();

      if (!_isMoving)
      {
        return;
      }

      float value = _line.value + _direction * Time.deltaTime / _duration;
      if (value >= 1f || value <= 0f)
      {
        if (!_isBouncing)
        {
          _line.value = 1f;
          _isMoving = false;
          OnLineEnd.SafeInvoke();
          return;
        }

        _direction = -_direction;
      }

      _line.value = Mathf.Clamp01(value);
    }
  }
}
