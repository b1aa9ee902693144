using System;
using SyroLio.Data;
using SyroLio.Data.Serialization;

namespace FootbalTycoon.Configs
{
    /// <summary>
    /// Money, game clock and reminder settings, and the cloud-save request addresses.
    /// </summary>
    public sealed class GeneralConfig : UnityConfig<GeneralConfig, JSonSerializationPolicy>
    {
        public long StartingBalance = 10000;
        /// <summary>
        /// Money at or below this raises the bankruptcy warning.
        /// </summary>
        public long BankruptcyWarning = 0;
        public int BankruptcyDelayDays = 7;
        /// <summary>
        /// Game minutes per real second: 10 makes one game hour last 6 seconds.
        /// </summary>
        public int GameMinutesPerRealSeconds = 10;
        /// <summary>
        /// The league round on which a season heading for a loss is warned about.
        /// </summary>
        public int EndSeasonWarning = 10;
        /// <summary>
        /// Random news comes every this many rounds.
        /// </summary>
        public int RandomNewsMatches = 3;
        public TimeSpan RecommendedFacilityUpgradeFrequency = new TimeSpan(14, 0, 0, 0);
        public TimeSpan RecommendedFundraiserFrequency = new TimeSpan(7, 0, 0, 0);

        /// <summary>
        /// The cloud-save server: environment variable FOOTBALTYCOON_SERVER, else this machine.
        /// Read on each access, so the addresses below follow a change of the variable.
        /// </summary>
        public static string ServerAddress =>
            (Environment.GetEnvironmentVariable("FOOTBALTYCOON_SERVER") ?? "http://127.0.0.1:5080").TrimEnd('/');

        /// <summary>
        /// The sign-in token is appended to each address; {0} of the upload address is the save's
        /// timestamp.
        /// </summary>
        public string DownloadSaveDataRequest => ServerAddress + "/download?token=";
        public string DownloadTimeStampRequest => ServerAddress + "/timestamp?token=";
        public string UploadSaveDataRequest => ServerAddress + "/upload?timestamp={0}&token=";
    }
}
