/*
 * Defines plain data holders for minigame tuning, with MinMaxInfo as the shared float pair.
 * ConfigBoostInfo holds a price and bonus, and ConfigMoveSliderInfo holds a hit zone and a
 * duration range. The two classes built from a playersCount array zip it with parallel lists into
 * dictionaries keyed by player count, and also keep the counts in input order.
 */
using System.Collections.Generic;
using UnityEngine;

namespace FootbalTycoon.Configs {
    public sealed class ConfigBoostInfo {
        public int Price;
        public float Bonus;

        public ConfigBoostInfo(int price, float bonus) {
            Price = price;
            Bonus = bonus;
        }
    }

    public sealed class ConfigMoveSliderInfo {
        public readonly float HitZone;
        public readonly MinMaxInfo Duration;

        public ConfigMoveSliderInfo(float hitZone, MinMaxInfo duration) {
            HitZone = hitZone;
            Duration = duration;
        }
    }

    public sealed class ConfigMovePlayerInfo {
        public readonly Dictionary<int, MinMaxInfo> countMap = new Dictionary<int, MinMaxInfo>();
        public readonly List<int> playerCount = new List<int>();
        public readonly float distance;

        /// <summary>
        /// Element i of limits is stored under key playersCount[i]. A repeated count makes
        /// Dictionary.Add throw, a limits list shorter than playersCount throws
        /// ArgumentOutOfRangeException, and any extra limits are ignored.
        /// </summary>
        public ConfigMovePlayerInfo(int[] playersCount, List<MinMaxInfo> limits, float distance) {
            for (int i = 0; i < playersCount.Length; i++) {
                countMap.Add(playersCount[i], limits[i]);
                playerCount.Add(playersCount[i]);
            }

            this.distance = distance;
        }
    }

    public sealed class OneOnOneConfigInfo {
        public readonly Dictionary<int, MinMaxInfo> GoalkeeperSpeed = new Dictionary<int, MinMaxInfo>();
        public readonly Dictionary<int, MinMaxInfo> Duration = new Dictionary<int, MinMaxInfo>();
        public readonly Dictionary<int, MinMaxInfo> PlayerSpeed = new Dictionary<int, MinMaxInfo>();
        public readonly List<int> PlayerCount = new List<int>();
        public readonly float distance;

        /// <summary>
        /// Same zip as ConfigMovePlayerInfo but over three parallel lists. For example,
        /// playersCount {2, 3} gives each map the keys 2 and 3, and any list shorter than
        /// playersCount throws.
        /// </summary>
        public OneOnOneConfigInfo(int[] playersCount, List<MinMaxInfo> goalkeeperSpeed, List<MinMaxInfo> duration, List<MinMaxInfo> playerSpeed) {
            for (int i = 0; i < playersCount.Length; i++) {
                GoalkeeperSpeed.Add(playersCount[i], goalkeeperSpeed[i]);
                Duration.Add(playersCount[i], duration[i]);
                PlayerSpeed.Add(playersCount[i], playerSpeed[i]);
                PlayerCount.Add(playersCount[i]);
            }
        }
    }
    
    public sealed class MinMaxInfo
    {
        public readonly float Min;
        public readonly float Max;

        public MinMaxInfo(float min, float max) {
            Min = min;
            Max = max;
        }
    }
}
