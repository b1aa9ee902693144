using System;
using FootbalTycoon.Enums;
using SyroLio.Core;

namespace Legacy
{
	/// <summary>
	/// Sponsor deal; PendingPayments here is a count, separate from the list of the same name on
	/// UserSponsors.
	/// </summary>
	public sealed class Sponsor : Observable
	{
		public int Level;
		public SponsorType Type;
		public SponsorCompany Company;
		public int FansRequirement;
		public PaymentType PaymentType;
		public int PaymentAmount;
		public int DonorBonus;
		public Fans Fans;
		public DateTime NextPaymentTime;
		public int PendingPayments;
		public bool IsRetired;
	}
}
