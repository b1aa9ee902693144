using FootbalTycoon.Domain;
using SyroLio.Core;

namespace FootbalTycoon.UI.Game.Components.PopUps.SponsorPendingPaymentPopUp
{
    /// <summary>
    /// A sponsor payment the caller has already added to the money, and the owner it is sent to.
    /// </summary>
    public sealed class SponsorPendingPaymentPopUpWindowModel : Observable
    {
        public UserProfile UserProfile;
        public Sponsor Sponsor;

        public static SponsorPendingPaymentPopUpWindowModel CreateSponsorPendingPaymentPopUpWindowModel(UserProfile userProfile, Sponsor sponsor)
        {
            var model = new SponsorPendingPaymentPopUpWindowModel();
            model.UserProfile = userProfile;
            model.Sponsor = sponsor;
            return model;
        }
    }
}
