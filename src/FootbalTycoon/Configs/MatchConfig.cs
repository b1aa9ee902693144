/*
 * Default tuning values for matches and their mini-games, held as public initialized fields of a
 * sealed class that passes itself and JSonSerializationPolicy to the generic UnityConfig base. The
 * class declares no methods or logic of its own. Comments group the fields into match timing,
 * boost tiers, mini-game selection and per-mini-game settings. Several fields take lists that line
 * up by position, so their lengths change together.
 */
using System.Collections.Generic;
using SyroLio.Data;
using SyroLio.Data.Serialization;

namespace FootbalTycoon.Configs
{
    public sealed class MatchConfig : UnityConfig<MatchConfig, JSonSerializationPolicy>
    {
        /// <summary>
        /// FILE_URL is const, so it is fixed at compile time and is not an instance field, unlike
        /// every other setting here.
        /// </summary>
        public const string FILE_URL = "https://configs.example/s/placeholder/MatchConfig.json?dl=1";
        
        /// <summary>
        /// The default bounds are symmetric around zero, from -0.1 to 0.1.
        /// </summary>
        public float GameRandomModifierMin = -0.1f;
        public float GameRandomModifierMax = 0.1f;
        public int MaxSubstitute = 3;
        public float SubstitutionChance = 0.25f;
        public int MaxRounds = 6;
        public int GameHalfTimeMinutes = 45;
        /// <summary>
        /// The default goal-chance bounds 0.02 and 0.98 sit inside 0..1 and mirror each other, each
        /// 0.02 from an end.
        /// </summary>
        public float MinGoalChance = 0.02f;
        public float MaxGoalChance = 0.98f;
        public float GoalChanceModifier = 0.5f;
        /// <summary>
        /// With GameHalfTimeMinutes at 45, two halves give 2 × 45 = 90, which matches this default.
        /// MaxGoalMinutes then allows 95 − 90 = 5 minutes beyond it.
        /// </summary>
        public int MinFullTimeMinues = 90;
        public int MaxGoalMinutes = 95;
        public float GameResultDuration = 36f;
        public int InterstitialFrequency = 3;
        /// <summary>
        /// Pitches a match can be played on; the mini-games draw the one picked for the match.
        /// </summary>
        public int FieldTypesCount = 3;
        
        /// <summary>
        /// Keys run 1 to 4, and the lowest key holds the largest values (5,000,000 and 0.04). Both
        /// values fall as the key grows.
        /// </summary>
        public Dictionary<int, ConfigBoostInfo> BoostInfoByTier = new Dictionary<int, ConfigBoostInfo>
        {
            {1, new ConfigBoostInfo(5000000, 0.04f)},   // platinum card
            {2, new ConfigBoostInfo(500000, 0.03f)},    // gold card
            {3, new ConfigBoostInfo(50000, 0.02f)},     // silver card
            {4, new ConfigBoostInfo(10000, 0.01f)},     // bronze card
        };

        /// <summary>
        /// Indexed by group number as the trailing comment lists; the defaults sum to 0.3 + 0.4 +
        /// 0.3 = 1.0.
        /// </summary>
        public float[] MiniGameGroupProbability = new float[3] {0.3f, 0.4f, 0.3f}; //0 player, 1 goalkeeper, 2 neither 
        
        //goalkeeper - player
        public ConfigMoveSliderInfo TwoSlidersMiniGameAccuracySlider = new ConfigMoveSliderInfo(0.2f, new MinMaxInfo(0.5f, 1f)); // offsetRight, scaleRange
        public ConfigMoveSliderInfo TwoSlidersMiniGamePowerSlider = new ConfigMoveSliderInfo(0.2f, new MinMaxInfo(0.5f, 1f));
        
        //goalkeeper - striker
        public ConfigMoveSliderInfo PenaltyMiniGamePowerSlider = new ConfigMoveSliderInfo(0.2f, new MinMaxInfo(0.5f, 1f));
        /// <summary>
        /// The default 0.5 falls 0.25 before the 0.75 end value below.
        /// </summary>
        public float PenaltyForMeMiniGameDisappearSec = 0.5f;
        public float PenaltyForMeMiniGameEndSec = 0.75f;
        
        public MinMaxInfo BallMiniGameWindowMoveSec = new MinMaxInfo(1.5f, 3.5f);
        public MinMaxInfo BallMiniGameWindowRotateSec = new MinMaxInfo(0.5f, 2.5f);
        
        public MinMaxInfo TackleMiniGameWindowMoveSec = new MinMaxInfo(1.5f, 3.5f);
        public float TackleMiniGameWindowMaxDistance = 30f;
        
        //goalkeeper - defender
        public ConfigMovePlayerInfo MovePlayerMiniGameConfig = new ConfigMovePlayerInfo(
            new int[4] {2, 3, 4, 5},
            new List<MinMaxInfo>
            {
                new MinMaxInfo(1.7f, 3.5f),
                new MinMaxInfo(2.2f, 4f),
                new MinMaxInfo(2.8f, 5f),
                new MinMaxInfo(3f, 6f)
            },
            70
        );

        public MinMaxInfo ThrowInMiniGamePlayers = new MinMaxInfo(6, 8);
        public MinMaxInfo ThrowInMiniGameSliderDuration = new MinMaxInfo(0.5f, 1f);
        public MinMaxInfo ThrowInMiniGameWindHorizontal = new MinMaxInfo(1, 5);
        public MinMaxInfo ThrowInMiniGameWindVertical = new MinMaxInfo(1, 10);
        public float ThrowInMiniGameWindError = 2f;
        public float NoWindProb = 0.7f;

        // Goalkeeper mini-games
        public MinMaxInfo DynamicGoalMiniGamePlayers = new MinMaxInfo(2, 4);
        public MinMaxInfo DynamicGoalPassDuration    = new MinMaxInfo(0.3f, 1);
        public MinMaxInfo StaticGoalMiniGamePlayers  = new MinMaxInfo(1, 2);
        
        // Goalkeeper - corner mini-game
        public MinMaxInfo CornerKickMiniGamePlayers  = new MinMaxInfo(4, 6);
        public MinMaxInfo CornerKickMiniGameOponents  = new MinMaxInfo(5, 7);
        
        // Opponent mini-games
        public MinMaxInfo StaticGoalMiniGameOponents = new MinMaxInfo(3, 5);

        public float  DynamicGoalPlayerSpeed = 100f;
        public float  StaticGoalTimer = 5;
        public float  StaticGoalPlayerDistanceCatch = 20;
        public float  StaticGoalOponentDistanceCatch = 20;
        /// <summary>
        /// The goalkeeper's default catch distance of 45 is more than twice the 20 used for players
        /// and opponents.
        /// </summary>
        public float  StaticGoalGoalkeeperDistanceCatch = 45;
        public float StaticGoalMaxKickDistance = 500;
        public float StaticGoalMaxKickRotation = 20;
        
        // 1on1 mini-game
        public float  OneOnOnePlayerSpeed = 100f;
        /// <summary>
        /// The defaults order the goalkeeper distances as tackle 10 &lt; catch 25 &lt; run 350.
        /// </summary>
        public float  OneOnOneGoalGoalkeeperDistanceCatch = 25;
        public float  OneOnOneGoalGoalkeeperDistanceTackle = 10;
        public float  OneOnOneGoalGoalkeeperDistanceRun = 350;
        public float  IndividualRunDistanceCatch = 20;
        public float  IndividualRunDistanceTackle = 20;
        
        /// <summary>
        /// Keys run 0 to 2, and each value stays the same or shrinks as the key rises: 1/0.4,
        /// 0.6/0.2, then 0.4/0.2.
        /// </summary>
        public Dictionary<int, MinMaxInfo> GoalkeeperTrainingSpeed = new Dictionary<int, MinMaxInfo>()
        {
            {0, new MinMaxInfo(1f, 0.4f)},
            {1, new MinMaxInfo(0.6f, 0.2f)},
            {2, new MinMaxInfo(0.4f, 0.2f)},
        };

        /// <summary>
        /// The int array and the three lists each hold two entries, so index 0 and index 1 line up
        /// across all four arguments in the defaults.
        /// </summary>
        public OneOnOneConfigInfo OneOnOneMiniGameConfig = new OneOnOneConfigInfo(
                new int[2] {0, 1},
                new List<MinMaxInfo>
            {
                new MinMaxInfo(95, 105),
                new MinMaxInfo(85, 95)
            },
            new List<MinMaxInfo>
            {
                new MinMaxInfo(8, 12),
                new MinMaxInfo(13, 16)
            },
            new List<MinMaxInfo>
            {
                new MinMaxInfo(95f, 105f),
                new MinMaxInfo(80f, 85f)
            }
        );

        /// <summary>
        /// Fitness share gained by a formation that counters the opponent's.
        /// </summary>
        public float FormationCounterModifier = 0.05f;
    }
}
