using FootbalTycoon.Domain;
using FootbalTycoon.UI.Components.Table;

namespace FootbalTycoon.UI.Game.Components.Windows.TransferMarketWindow.TransferMarketTable
{
	/// <summary>
	/// Cell data for one market offer and the user's team, whose bid may lead on it.
	/// </summary>
	public sealed class TransferMarketOfferCellModel : TableCellModel
	{
		public TransferMarketOffer Offer;
		public Team Team;

		public bool IsUserBid
		{
			get { return Offer.WinningBid != null && Offer.WinningBid.Id == Team.Id; }
		}

		public TransferMarketOfferCellModel()
		{
		}

		public TransferMarketOfferCellModel(TransferMarketOffer offer, Team team)
		{
			Offer = offer;
			Team = team;
		}

		protected override void OnModelDataWasLoaded(params object[] data)
		{
			var model = (TransferMarketOfferCellModel)data[0];
			Offer = model.Offer;
			Team = model.Team;
		}
	}
}
