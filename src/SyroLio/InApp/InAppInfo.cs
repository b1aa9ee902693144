namespace SyroLio.InApp
{
    /// <summary>
    /// One store product: its store id, kind, the money it grants and the price shown before the
    /// store answers.
    /// </summary>
    public sealed class InAppInfo
    {
        public string Id;
        public InAppProductKind ProductKind;
        public long Amount;
        public string DefaultPrice;

        public InAppInfo(string id, InAppProductKind productKind, long amount, string defaultPrice)
        {
            Id = id;
            ProductKind = productKind;
            Amount = amount;
            DefaultPrice = defaultPrice;
        }
    }
}
