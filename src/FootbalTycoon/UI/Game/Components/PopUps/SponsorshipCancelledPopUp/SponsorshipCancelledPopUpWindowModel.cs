using FootbalTycoon.Domain;
using SyroLio.Core;

namespace FootbalTycoon.UI.Game.Components.PopUps.SponsorshipCancelledPopUp
{
    /// <summary>
    /// The sponsor whose contract ended and the owner its letter is written to.
    /// </summary>
    public sealed class SponsorshipCancelledPopUpWindowModel : Observable
    {
        public UserProfile UserProfile;
        public Sponsor Sponsor;

        public static SponsorshipCancelledPopUpWindowModel CreateSponsorshipCancelledPopUpWindowModel(UserProfile userProfile, Sponsor sponsor)
        {
            var model = new SponsorshipCancelledPopUpWindowModel();
            model.UserProfile = userProfile;
            model.Sponsor = sponsor;
            return model;
        }
    }
}
