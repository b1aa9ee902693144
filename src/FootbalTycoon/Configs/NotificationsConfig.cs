/*
 * Notification timing defaults held as public fields of a sealed UnityConfig subclass that
 * declares no logic.
 */
using System;
using System.Collections.Generic;
using SyroLio.Data;
using SyroLio.Data.Serialization;

namespace FootbalTycoon.Configs
{
    public sealed class NotificationsConfig : UnityConfig<NotificationsConfig, JSonSerializationPolicy>
    {
        /// <summary>
        /// The three-argument TimeSpan takes hours first, so the delays ascend: 1, 8, 24 and 72
        /// hours (three days).
        /// </summary>
        public List<TimeSpan> ScheduledNotificationsTimers = new List<TimeSpan>()
        {
            new TimeSpan(1, 0, 0),
            new TimeSpan(8, 0, 0),
            new TimeSpan(24, 0, 0),
            new TimeSpan(72, 0, 0),
        };   // Опоздал со времени запуска игры(или 0)
        
        public const string FILE_URL = "https://configs.example/s/placeholder/NotificationsConfig.json?dl=1";
        public int MinimalHoursForSending = 7;
    }
    
    
}
