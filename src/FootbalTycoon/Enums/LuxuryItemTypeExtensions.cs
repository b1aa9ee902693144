/*
 * Reads a luxury item's name from AppConfig.Texts and its price and popularity from
 * AppConfig.Luxury.LuxuryItemInfoByType.
 */
namespace FootbalTycoon.Enums
{
    public static class LuxuryItemTypeExtensions
    {
        public static string GetLuxuryItemName(this LuxuryItemType type)
        {
            return AppConfig.Texts.LuxuryItemNames[type];
        }

        public static long GetLuxuryItemPrice(this LuxuryItemType type) 
	    {
		    return AppConfig.Luxury.LuxuryItemInfoByType[type].Price;
	    }

	    public static int GetLuxuryItemPopularity (this LuxuryItemType type) 
	    {
		    return AppConfig.Luxury.LuxuryItemInfoByType[type].Popularity;
	    }
    }
}
