namespace SyroLio.InApp
{
    /// <summary>
    /// The store products: RemoveAds from the settings window and the money packs of the shop.
    /// </summary>
    public enum InAppProductType
    {
        RemoveAds,
        Funds1,
        Funds2,
        Funds3,
        Funds4,
        Funds5,
        Funds6
    }
}
