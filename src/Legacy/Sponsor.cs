using System;
using FootbalTycoon.Enums;
using SyroLio.Core;

namespace FootbalTycoon.Domain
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

		/// <summary>
		/// A monthly sponsor pays as many times per season as months fit in the season's span.
		/// </summary>
		public float IncomePerSeason
		{
			get { return PaymentAmount * (float) (PaymentType.Seasonal.GetTimeSpan().Ticks / (double) PaymentType.GetTimeSpan().Ticks); }
		}

		public float IncomePerMatch
		{
			get { return PaymentAmount * (float) (AppConfig.Leagues.TimeBetweenRounds.Ticks / (double) PaymentType.GetTimeSpan().Ticks); }
		}

		public void SetNextPaymentTime(DateTime currentDate)
		{
			NextPaymentTime = currentDate.Add(PaymentType.GetTimeSpan());
		}

		/// <summary>
		/// Counts one pending payment per elapsed period; a fan base below the requirement ends the
		/// contract instead.
		/// </summary>
		public void UpdateTime(DateTime currentDate)
		{
			if (!IsSufficientFans())
			{
				IsRetired = true;
				return;
			}

			while (currentDate >= NextPaymentTime)
			{
				PendingPayments++;
				NextPaymentTime = NextPaymentTime.Add(PaymentType.GetTimeSpan());
			}
		}

		public bool IsSufficientFans()
		{
			return Fans.Amount >= FansRequirement;
		}

		/// <summary>
		/// Compares the offer, not the instance, so a loaded copy is the same sponsor.
		/// </summary>
		public bool IsSameSponsor(Sponsor other)
		{
			return other != null && Type == other.Type && Company == other.Company &&
				PaymentType == other.PaymentType && PaymentAmount == other.PaymentAmount;
		}
	}
}
