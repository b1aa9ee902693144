/*
 * Bundles every part of the saved progress into one serializable object, one public field per
 * part, so the whole state can be sent or received in one piece.
 */
using System;
using FootbalTycoon.Components.Flurry;
using FootbalTycoon.Domain;

namespace FootbalTycoon.Network
{
	/// <summary>
	/// The whole saved progress as it travels to and from the server: the sixteen parts of UpdatedAppModel.
	/// </summary>
	[Serializable]
	public sealed class SaveDataDTO
	{
		public UserProfile User;
		public StadiumFacilities StadiumFacilities;
		public UserChampionships Championships;
		public UserSponsors Sponsors;
		public UserNews UserNews;
		public Team Team;
		public Fans Fans;
		public UserTrophies Trophies;
		public GameSettings Settings;
		public AppReviewData AppReviewData;
		public InAppData InAppData;
		public FlurryData Flurry;
		public UserOffers Offers;
		public UserLoans Loans;
		public UserInvestments Investments;
		public UserTransferMarket TransferMarket;

		/// <summary>
		/// Leaves every field null, to be filled field by field.
		/// </summary>
		public SaveDataDTO()
		{
		}

		/// <summary>
		/// Stores each argument unchanged in the field of the same role; no argument is checked for
		/// null.
		/// </summary>
		public SaveDataDTO(UserProfile user, StadiumFacilities stadiumFacilities, UserChampionships championships,
			UserSponsors sponsors, UserNews userNews, Team team, Fans fans, UserTrophies trophies, GameSettings settings,
			AppReviewData appReviewData, InAppData inAppData, FlurryData flurry, UserOffers offers, UserLoans loans,
			UserInvestments investments, UserTransferMarket transferMarket)
		{
			User = user;
			StadiumFacilities = stadiumFacilities;
			Championships = championships;
			Sponsors = sponsors;
			UserNews = userNews;
			Team = team;
			Fans = fans;
			Trophies = trophies;
			Settings = settings;
			AppReviewData = appReviewData;
			InAppData = inAppData;
			Flurry = flurry;
			Offers = offers;
			Loans = loans;
			Investments = investments;
			TransferMarket = transferMarket;
		}
	}
}
