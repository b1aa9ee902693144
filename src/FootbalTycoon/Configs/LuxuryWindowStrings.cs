/*
 * Default English texts for the luxury item window and its level-up popup, held in public string
 * fields that can be reassigned on each instance. Fields whose names end in Format expect one
 * argument in their {0} slot, and the rest are shown as they are.
 */
using System;

namespace FootbalTycoon.Configs
{
	public sealed class LuxuryWindowStrings
	{
		public string LuxuryItemOwnedText = "OWNED";

		public string LuxuryItemBuyText = "BUY";

		public string SliderText = "Progress to the next level";

		public string PopularityLevelFormat = "Popularity Level {0}";		

		public string RareChanceFormat = "Rare chance: {0}";

		public string MoneyPerTapFormat = "Money per tap: {0}";

		public string LevelUpCaption = "LEVEL UP!";

		public string LevelUpSubCaptionFormat = "You have reached popularity level {0}!";

		public string LevelUpDescription = "Chance to get rare players increased!\nMoney generated every tap increased!";

		public string PurchaseButton = "Purchase";

		public string LevelUpButton = "AWESOME!";
		
		public string PopularityPointsCaption = "Popularity points";

		public string PriceCaption = "Price";

		public string WorthCaption = "Worth";

		public string PurchaseHintFormat = "Purchase the {0}";
	}
}
