namespace FootbalTycoon.Services
{
    /// <summary>
    /// Money of the current model's UserProfile. UserProfile updates its bankruptcy flags; the
    /// profile is marked changed unless the caller batches several calls and notifies on the last.
    /// </summary>
    public static class UserService
    {
        public static void AddMoney(long amount, bool notify = true)
        {
            var user = UpdatedAppModel.Instance.User;
            user.AddMoney(amount);
            if (notify)
            {
                user.SetChanged();
            }
        }

        public static void ConsumeMoney(long amount, bool notify = true)
        {
            var user = UpdatedAppModel.Instance.User;
            user.ConsumeMoney(amount);
            if (notify)
            {
                user.SetChanged();
            }
        }

        /// <summary>
        /// Exactly the price is enough.
        /// </summary>
        public static bool IsEnoughMoneyForPurchase(long price)
        {
            return UpdatedAppModel.Instance.User.Money >= price;
        }
    }
}
