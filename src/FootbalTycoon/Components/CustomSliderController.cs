/*
 * A slider that displays a float Value through an Image's fill amount, mapped linearly from the
 * MinValue–MaxValue range onto 0–1 by an AnimationCurve. The range setters rebuild the curve, the
 * Value setter applies it, and a DOTween extension animates Value through that same setter.
 */
using DG.Tweening;

using UnityEngine;
using UnityEngine.UI;

using SyroLio.Core;
using SyroLio.UI;

namespace FootbalTycoon.Components
{
    public sealed class CustomSliderController : MGComponent
    {
        [SerializeField]
        private Image _fillImage;

        #region Properties

        private float _minValue;
        public float MinValue
        {
            get { return _minValue; }
            set
            {
                // A new minimum above the current maximum is ignored. Both bounds start at 0, so
                // MaxValue must be raised before MinValue can be set to a positive number.
                if(value <= _maxValue)
                {
                    _minValue = value;
                    // Only the curve is rebuilt here; the fill is not redrawn until Value is set
                    // again.
                    _valueCurve = AnimationCurve.Linear(_minValue, 0f, _maxValue, 1f);
                }
            }
        }

        private float _maxValue;
        public float MaxValue
        {
            get { return _maxValue; }
            set
            {
                if (value >= _minValue)
                {
                    _maxValue = value;
                    _valueCurve = AnimationCurve.Linear(_minValue, 0f, _maxValue, 1f);
                }
            }
        }

        private float _currentValue;

        /// <summary>
        /// Gets or sets the current value
        /// </summary>
        /// <value>The value</value>
        public float Value
        {
            get { return _currentValue; }
            set
            {
                // Out-of-range values are dropped, not clamped. With a range of 0–100, setting 150
                // leaves Value and the fill unchanged, while 25 gives a fill of 0.25.
                if (value >= _minValue && value <= _maxValue)
                {
                    _currentValue = value;
                    _fillImage.fillAmount = _valueCurve.Evaluate(value);
                }
            }
        }

        /// <summary>
        /// Used until either bound setter accepts a value and rebuilds the curve.
        /// </summary>
        private AnimationCurve _valueCurve = AnimationCurve.Linear(0f, 0f, 0f, 1f);

        #endregion
    }

    public static class CustomSliderTweeningExtension
    {
        public static Tweener DOValue(this CustomSliderController target, float endValue, float duration, bool snapping = false)
        {
            // Each tween step goes through the Value setter, so out-of-range steps are dropped.
            // SetTarget lets DOTween find or kill the tween by the slider.
            return DOTween.To(()=> target.Value, x => target.Value = x, endValue, duration).SetOptions(snapping).SetTarget(target);
        }
    }
}
