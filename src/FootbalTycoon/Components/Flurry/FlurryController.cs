/*
 * Turns game moments into Flurry analytics events. Each public Log method picks a FlurryEventType
 * and passes zero to three key/value pairs to the private LogEvent. The key of each pair is always
 * a FlurryEventParameterType. LogEvent turns every key and value into a string with ToString,
 * collects them in a dictionary and hands the event name and that dictionary to the Flurry SDK.
 * The class declares no fields and LogEvent is static, so the calls need no set-up and no order
 * among them.
 */
using FootbalTycoon.Domain;
using FootbalTycoon.Enums;
using SyroLio.Core;
using System;
using System.Collections.Generic;

namespace FootbalTycoon.Components.Flurry
{
    /// <summary>
    /// Sends the game's analytics events to Flurry: each event is named after its FlurryEventType and its
    /// parameters after FlurryEventParameterType.
    /// </summary>
    public sealed class FlurryController : MonoSingleton<FlurryController>
    {
        #region Methods

        public void LogCoachReplace()
        {
            LogEvent(FlurryEventType.CoachReplace);
        }

        public void LogLeagueStarted()
        {
            LogEvent(FlurryEventType.LeagueStarted);
        }

        /// <summary>
        /// The promotion status arrives as a NewsEventType, so the event records that enum member's
        /// name as its text.
        /// </summary>
        public void LogLeagueFinished(NewsEventType promotionStatus)
        {
            LogEvent(FlurryEventType.LeagueCompleted, FlurryEventParameterType.LeaguePromotionStatus, promotionStatus);
        }

        public void LogMatchEnd(MatchResultType matchResult)
        {
            LogEvent(FlurryEventType.MatchEnd, FlurryEventParameterType.MatchResult, matchResult);
        }

        public void LogStartMatchPress()
        {
            LogEvent(FlurryEventType.StartMatchPressed);
        }

        public void LogAdServed(AdProviderType provider, AdScreenType screen, bool clicked)
        {
            LogEvent(FlurryEventType.AdServed, FlurryEventParameterType.AdProviderType, provider,
                FlurryEventParameterType.AdScreen, screen, FlurryEventParameterType.AdClicked, clicked);
        }

        /// <summary>
        /// itemName must not be null: LogEvent calls ToString on every value, and a null there
        /// throws NullReferenceException before anything is sent.
        /// </summary>
        public void LogPurchaseInGame(bool isEnoughMoney, string itemName)
        {
            LogEvent(FlurryEventType.PurchaseInGame, FlurryEventParameterType.EnoughMoneyForInGamePurchase, isEnoughMoney,
                FlurryEventParameterType.PurchasedItemName, itemName);
        }

        public void LogPurchaseMoney(string iapId)
        {
            LogEvent(FlurryEventType.PurchaseMoney, FlurryEventParameterType.MoneyPack, iapId);
        }

        /// <summary>
        /// Only a strictly higher rating logs True, so equal ratings log False. Both players must
        /// be non-null, since both ratings are read.
        /// </summary>
        public void LogPlayerReplace(Player oldPlayer, Player newPlayer)
        {
            LogEvent(FlurryEventType.PlayerReplace, FlurryEventParameterType.IsNewPlayerBetter, newPlayer.Rating > oldPlayer.Rating);
        }

        public void LogSponsorsOpen()
        {
            LogEvent(FlurryEventType.SponsorsOpen);
        }

        public void LogSponsorsClose(TimeSpan duration)
        {
            // The cast truncates toward zero, so a visit of 90.7 seconds is logged as 90. The
            // other Close methods cast their durations the same way.
            LogEvent(FlurryEventType.SponsorsClose, FlurryEventParameterType.Duration, (int) duration.TotalSeconds);
        }

        public void LogStadiumFacilitiesOpen()
        {
            LogEvent(FlurryEventType.StadiumFacilitiesOpen);
        }

        public void LogStadiumFacilitiesClose(TimeSpan duration)
        {
            LogEvent(FlurryEventType.StadiumFacilitiesClose, FlurryEventParameterType.Duration, (int) duration.TotalSeconds);
        }

        public void LogTrainingOpen()
        {
            LogEvent(FlurryEventType.TrainingOpen);
        }

        public void LogTrainingClose(TimeSpan duration)
        {
            LogEvent(FlurryEventType.TrainingClose, FlurryEventParameterType.Duration, (int) duration.TotalSeconds);
        }

        public void LogDynamicOneOnOne(bool isWin)
        {
            LogEvent(FlurryEventType.DynamicOneOnOne, FlurryEventParameterType.MinigameWin, isWin);
        }

        public void LogDynamicShootToScore(bool isWin)
        {
            LogEvent(FlurryEventType.DynamicShootToScore, FlurryEventParameterType.MinigameWin, isWin);
        }

        public void LogStaticCorner(bool isWin)
        {
            LogEvent(FlurryEventType.StaticCorner, FlurryEventParameterType.MinigameWin, isWin);
        }

        public void LogStaticFreeKick(bool isWin)
        {
            LogEvent(FlurryEventType.StaticFreeKick, FlurryEventParameterType.MinigameWin, isWin);
        }

        public void LogStaticPenalty(bool isWin)
        {
            LogEvent(FlurryEventType.StaticPenalty, FlurryEventParameterType.MinigameWin, isWin);
        }

        public void LogStaticShootToScore(bool isWin)
        {
            LogEvent(FlurryEventType.StaticShootToScore, FlurryEventParameterType.MinigameWin, isWin);
        }

        /// <summary>
        /// parameters alternate FlurryEventParameterType keys and their values.
        /// </summary>
        private static void LogEvent(FlurryEventType eventType, params object[] parameters)
        {
            var values = new Dictionary<string, string>();
            // The loop steps by two, reading parameters[i] as the key and parameters[i + 1] as its
            // value, so the array must have an even length. With no parameters the loop never runs
            // and an empty dictionary is sent.
            for (int i = 0; i < parameters.Length; i += 2)
            {
                // Enum keys and values become their member names, bools become "True" or "False"
                // and ints become their digits. The indexer overwrites, so a key passed twice
                // keeps only its last value.
                values[parameters[i].ToString()] = parameters[i + 1].ToString();
            }

            // The event name is the member name, so FlurryEventType.MatchEnd is sent as
            // "MatchEnd".
            FlurrySDK.Flurry.LogEvent(eventType.ToString(), values);
        }

        #endregion
    }
}
