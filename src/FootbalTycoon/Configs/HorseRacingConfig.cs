using System.Collections.Generic;
using FootbalTycoon.UI.Game.Components.PopUps.HorseRacingPopUp;
using SyroLio.Data;
using SyroLio.Data.Serialization;
using UnityEngine;

namespace FootbalTycoon.Configs
{
    /// <summary>
    /// The horse race: its four horses, the star marking the player's horse, and the texts.
    /// </summary>
    public sealed class HorseRacingConfig : UnityConfig<HorseRacingConfig, JSonSerializationPolicy>
    {
        /// <summary>
        /// Names must be unique: the race finds the player's horse by name, and the name is also
        /// its sprite's name. chanceWin is in percent; winPercent is the win as a percent of the
        /// player's money.
        /// </summary>
        public List<Horse> horses = new List<Horse>()
        {
            new Horse {name = "Thunder", chanceWin = 60, winPercent = 5},
            new Horse {name = "Comet", chanceWin = 40, winPercent = 10},
            new Horse {name = "Shadow", chanceWin = 20, winPercent = 20},
            new Horse {name = "Lucky", chanceWin = 10, winPercent = 40},
        };

        public Vector3 starOffset = new Vector3(0f, 40f, 0f);

        /// <summary>
        /// {0} is the leading horse's name.
        /// </summary>
        public string[] HorseRaceGameCommentatorTxtArray = {"{0} takes the lead!", "{0} is in front!", "What a run by {0}!"};
        public string HorseRaceGameCommentatorStartTxt = "And they're off!";
        /// <summary>
        /// {0} is the player's horse.
        /// </summary>
        public string HorseRaceGameCommentatorFinishWinTxt = "{0} wins the race!";
        public string HorseRaceGameCommentatorFinishLoseTxt = "{0} falls behind at the finish...";
        public string HorseRidingResultWinnerAcceptBtnTxt = "COLLECT";
        public string HorseRidingResultLooserAcceptBtnTxt = "OK";
        /// <summary>
        /// {0} is the possible win in the description and the stake in the bet cost.
        /// </summary>
        public string HorseSelectionDescriptionTxt = "Win ${0}";
        public string HorseSelectionBetCostTxt = "Bet ${0}";
    }
}
