/*
 * Holds the default English texts for the news screen: a caption, the two buttons of a news
 * pop-up, and a table of news texts keyed by NewsEventType.
 */
using System.Collections.Generic;
using FootbalTycoon.Enums;

namespace FootbalTycoon.Configs
{
	/// <summary>
	/// Each instance builds its own dictionary, because field initializers run on every
	/// construction. The initializer adds 18 entries, one for each listed NewsEventType, and none
	/// of the texts has a placeholder. The collection initializer calls Add, so a repeated key
	/// would throw ArgumentException at construction, and reading an unlisted event type through
	/// the indexer throws KeyNotFoundException.
	/// </summary>
	public sealed class NewsScreenStrings
	{
		public string Caption = "News";
		public string PopUpButtonGoToNews = "GO TO NEWS";
		public string PopUpButtonBack = "BACK";
		/// <summary>
		/// Text of a news item by its type.
		/// </summary>
		public Dictionary<NewsEventType, string> NewsTexts = new Dictionary<NewsEventType, string>
		{
			{ NewsEventType.BetterPlayerRecruited, "The club signs a player who makes the squad stronger." },
			{ NewsEventType.WorsePlayerRecruited, "Fans doubt the new signing will improve the squad." },
			{ NewsEventType.GameWon, "The club wins its match!" },
			{ NewsEventType.GameLost, "The club loses its match." },
			{ NewsEventType.LeaguePromotion, "The club is promoted to a higher division!" },
			{ NewsEventType.LeagueDemotion, "The club is relegated to a lower division." },
			{ NewsEventType.LeagueUnchanged, "The club stays in its division for the next season." },
			{ NewsEventType.NewCoach, "The club appoints a new coach." },
			{ NewsEventType.FanReactionToCoachDrops, "Fans are unhappy with the coaching change." },
			{ NewsEventType.FanReactionDropped, "Fans complain about the stadium prices." },
			{ NewsEventType.FanReactionImproved, "Fans welcome the new stadium prices." },
			{ NewsEventType.NoStadidumFacilityUpgrades, "Fans ask for better stadium facilities." },
			{ NewsEventType.GameLostZeroGoals, "The club fails to score a single goal." },
			{ NewsEventType.GameWonZeroGoalsTaken, "A clean sheet: the club wins without conceding!" },
			{ NewsEventType.FundingNotUsed, "The club has not raised funds for a while." },
			{ NewsEventType.BidWin, "The club wins a transfer bid." },
			{ NewsEventType.BidLose, "The club is outbid in the transfer market." },
			{ NewsEventType.RandomNews, "Football fever sweeps the town ahead of the next round." }
		};
	}
}
