/*
 * Holds the default English labels and texts for the player info window, covering player stats,
 * buy and sell actions and individual training.
 */
namespace FootbalTycoon.Configs
{
	public sealed class PlayerInfoWindowStrings
	{
		public string RoleCaption = "Position:";
		public string AgeCaption = "Age:";
		public string RatingCaption = "Rating:";
		public string FitnessCaption = "Fitness:";
		public string SellPriceCaption = "Sell for:";
		public string BuyPriceCaption = "Buy for:";
		public string GraphCaption = "Fitness over time";
		public string SellButton = "Sell";
		public string ScoutNewButton = "Replace";
		public string PurchaseButton = "Buy";
		public string FootCaption = "Foot:";
		public string HeightCaption = "Height:";
		public string WeightCaption = "Weight:";
		public string MarketValueCaption = "Market value:";
		public string SeasonWageCaption = "Season wage:";
		public string SpecialAbilityCaption = "Special ability:";
		public string NationalityCaption = "Nationality:";
		/// <summary>
		/// Takes five arguments, {0} through {4}; string.Format throws FormatException if fewer are
		/// passed. The \n\n pairs leave blank lines between paragraphs.
		/// </summary>
		public string IndividualTrainingText = "Hello {0}\nI can train {1} for you, no problem.\nHis fitness rating stands on {2} right now, after i'll fininsh my personal training routine his fitness rating could potentiallly reach {3} fitness\nThis depends on how he does in training of couse...\n\nThis will cost you {4}\n\nWhat do you say? Lets train him";
		/// <summary>
		/// Takes one argument, and the 3 in the denominator is fixed text; with 2 it yields "(2/3
		/// balls)".
		/// </summary>
		public string IndividualTrainingBalls = "({0}/3 balls)";
		public string IndividualTrainingRating = "New Rating: {0}";
	}
}
