using System;
using FootbalTycoon.Domain;
using SyroLio.Core;

namespace FootbalTycoon.UI.Game.Components.PopUps.SponsorChangedPopUp
{
	/// <summary>
	/// The sponsor just hired, the team's kit and the time until the sponsor's first payment.
	/// </summary>
	public sealed class SponsorChangedPopUpWindowModel : Observable
	{
		public Sponsor Sponsor;
		public Jersey Jersey;
		public TimeSpan TimeToPayment;

		public static SponsorChangedPopUpWindowModel CreateSponsorChangedPopUpWindowModel(Sponsor sponsor,
			Jersey jersey, TimeSpan timeToPayment)
		{
			var model = new SponsorChangedPopUpWindowModel();
			model.Sponsor = sponsor;
			model.Jersey = jersey;
			model.TimeToPayment = timeToPayment;
			return model;
		}
	}
}
