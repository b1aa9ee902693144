/*
 * Holds the default English captions, buttons and texts for the transfer pop-ups: the transfer
 * window notice, scouting offers and incoming sale offers.
 */
namespace FootbalTycoon.Configs
{
	public sealed class TransferRequestWindowStrings
	{
		public string SellButton = "Sell";
		public string BuyButton = "Give Offer";
		public string TeamButton = "Team";
		public string RejectButton = "Reject";
		public string CounterOfferCaption = "Counter Offer";
		public string ScoutingOpportunityCaption = "Scouting Opportunity";
		public string TransferRequestCaption = "Transfer Request";
		public string TransferWindowCaption = "Transfer Window";
		/// <summary>
		/// {0} is the number of offers waiting.
		/// </summary>
		public string TransferWindowText = "The transfer window is open!\nYou have {0} new offers waiting.";
		public string TransferWindowButton = "See Offers";

		/// <summary>
		/// Both formats take three arguments; {2} is followed by a literal percent sign, so passing
		/// 20 shows "20% DISCOUNT" or "20% MORE".
		/// </summary>
		public string ScoutingOpportunityTextFormat = "Our scouters have spotted {0} in another team.\nGive an offer to buy this player for {1} ({2}% DISCOUNT)?\nCoach and fans really want him in!";
		public string TransferTextFormat = "Your club received an offer to sell {0} for {1} ({2}% MORE).\nAccept the offer?";
	}
}
