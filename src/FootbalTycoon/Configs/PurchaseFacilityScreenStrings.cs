/*
 * Holds the default English labels for the facility purchase screen; Caption and Hint each take
 * one argument, and both stat captions end in a colon.
 */
namespace FootbalTycoon.Configs
{
	public sealed class PurchaseFacilityScreenStrings
	{
		public string Caption = "Purchase {0}";
		public string Hint = "Purchase the {0}";
		public string TrainingFacilityStatCaption = "Practice Bonus:";
		public string StadiumFacilityStatCaption = "Max Ticket Price:";
		public string PriceCaption = "Price:";
		public string PurchaseButtonCaption = "Purchase";
	}
}
