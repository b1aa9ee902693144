/*
 * Measures signed horizontal distances between items, a fading-start transform and a border
 * transform, for a fade near a scroll view's edge. DistanceSign flips each x difference when
 * scrolling backwards, so both directions give the same sign pattern. For example, going forward
 * with the fading start at x 100 and the border at x 80, the total is 20. Going backward with the
 * fading start at 80 and the border at 100, it is (80-100)*-1, also 20.
 */
using System;
using UnityEngine;

namespace FootbalTycoon.UI.Components.Table
{
    [Serializable]
    public abstract class FadingIndicator
    {
        [SerializeField] protected Transform _border;
        [SerializeField] protected Transform _fadingStart;

        /// <summary>
        /// +1 for forward scrolling and -1 for backward, fixed at construction.
        /// </summary>
        protected readonly int DistanceSign;

        protected FadingIndicator(bool isForwardScrolling)
        {
            DistanceSign = isForwardScrolling ? 1 : -1;
        }

        public bool IsImplemented
        {
            get { return null != _border; }
        }   // in this case border transform is used to check if the indicator is implemented
        
        public abstract float GetTotalDistanceToBorder();
        public abstract float GetItemDistanceToBorder(Vector3 itemPosition);
        public abstract float GetItemDistanceToFadingStart(Vector3 itemPosition);
    }

    [Serializable]
    public sealed class HorizontalFadingIndicator : FadingIndicator
    {
        public HorizontalFadingIndicator(bool isForwardScrolling) : base(isForwardScrolling)
        {
        }

        public override float GetTotalDistanceToBorder()
        {
            var startPosition = _fadingStart.position;
            // Positive when the fading start lies further along the scroll direction than the
            // border.
            return (startPosition.x -_border.position.x) * DistanceSign;
        }

        public override float GetItemDistanceToBorder(Vector3 itemPosition)
        {
            // Uses world x positions, so itemPosition must be a world position as well.
            return (itemPosition.x - _border.position.x) * DistanceSign;
        }

        public override float GetItemDistanceToFadingStart(Vector3 itemPosition)
        {
            return (itemPosition.x - _fadingStart.position.x) * DistanceSign;
        }
    }
}
