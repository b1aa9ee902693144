using System;

namespace FootbalTycoon.Domain
{
    /// <summary>
    /// An ad offer paying its rate.
    /// </summary>
    [Serializable]
    public sealed class Offer
    {
        public float Rate;

        public Offer()
        {
        }

        public Offer(float rate)
        {
            Rate = rate;
        }
    }
}
