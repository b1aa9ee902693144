/*
 * Declares the game's music themes and sound effects as plain enums whose values come from
 * declaration order, since none is set explicitly.
 */
using System;
using DG.Tweening;
using UnityEngine;
using FootbalTycoon.Components.Flurry;

using Object = UnityEngine.Object;

/// <summary>
/// Game is 0, Slide 1 and Match 2, so an unset MusicTheme field reads as Game.
/// </summary>
public enum MusicTheme
{
    Game,
    Slide,
    Match
}

/// <summary>
/// Sixty-four effects valued 0 for BallKick through 63 for SlideCharacter; appending after the
/// trailing comma keeps existing values, while inserting shifts every later one.
/// </summary>
public enum SoundEffect
{
    BallKick,
    GameInProgress,
    GameDraw,
    GameWon,
    GameLost,
    GameStart,
    DonorBonus,
    GamePreparation,
    SliderWindow,
    SponsorNotification,
    PurchaseSellOperation,
    ButtonClick,
    OkButtonClick,
    LevelUpBar,
    GoalCelebration,
    GoalMissCrowd,
    GoalLongCelebration,
    Subtitute,
    GameEnd,
    MissGoal,
    NewsPaperOpen,
    WhistleForInjury,
    CrowdBooing,
    CrowdBooingRedCard,
    MiniGameTacticMovePosition,
    TrainingStart,
    TrainingSwitch,
    TrainingFinish,
    BuyStock,
    SponsorBus,
    SponsorTshirt,
    Offer,
    OfferFail,
    OfferSuccess,
    ApplyLoan,
    TransferMarketWon,
    TransferMarketWinning,
    TransferMarketLosing,
    TransferMarket12,
    Spy,
    InvestClick,
    UnexpectedFixes,
    UnexpectedNightOut,
    BribeOffer,
    UnexpectedAccident,
    OpenPracticeCamera,
    Tackle,
    Whistle,
    ShootToScore,
    StadiumCleaningSlide,
    MiniGameFail,
    GoalPostHit,
    AirPlane,
    HorseLoop,
    ReporterBlaBla,
    BallPanelHit,
    BallGrassHit,
    BallNetHit,
    Build,
    IAPClick,
    HomeTrainer,
    HomeCrowd,
    HomeStadium,
    SlideCharacter,
}
