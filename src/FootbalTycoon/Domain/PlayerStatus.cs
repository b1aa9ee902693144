using System;
using FootbalTycoon.Enums;

namespace FootbalTycoon.Domain
{
    /// <summary>
    /// A card or injury and the round it was given in; a new status is Ready.
    /// </summary>
    [Serializable]
    public sealed class PlayerStatus
    {
        public PlayerStatusType StatusType = PlayerStatusType.Ready;
        public int RoundIndex;

        public PlayerStatus()
        {
        }

        public PlayerStatus(PlayerStatusType statusType, int roundIndex)
        {
            StatusType = statusType;
            RoundIndex = roundIndex;
        }
    }
}
