/*
 * Holds the transfer market: a fixed number of offers, each with a random trade duration and
 * outbid count, and a list of outbid records tied to offers. CreateTransferMarket fills both
 * lists, while the parameterless constructor leaves them null. AddOutbid and RemoveOutbid keep the
 * outbid records for an offer.
 */
using System;
using System.Collections.Generic;
using FootbalTycoon.Services;
using LinqTools;
using SyroLio.Data;
using SyroLio.Data.Serialization;

namespace FootbalTycoon.Domain
{
	public class UserTransferMarket: UnityConfig <UserTransferMarket, JSonSerializationPolicy>
	{
		
		public List<TransferMarketOffer> Offers; 
		public List<OutbidInfo> Outbids;

		/// <summary>
		/// True when at least one offer has a non-null WinningBid.
		/// </summary>
		public bool IsTransferBet => Offers.FirstOrDefault(x => x.WinningBid != null) != null;

		public UserTransferMarket()
		{
		}
		
		public static UserTransferMarket CreateTransferMarket(DateTime currentDate)
		{
			var transferMarket = new UserTransferMarket();
			transferMarket.Offers = new List<TransferMarketOffer>();
			for (var i = 0; i < AppConfig.TransferMarket.TradeOffersCount; i++) {
				transferMarket.Offers.Add(CreateTransferMarketOffer(currentDate));
			}
			transferMarket.Outbids = new List<OutbidInfo>();
			return transferMarket;
		}
		
		public static TransferMarketOffer CreateTransferMarketOffer(DateTime currentDate)
		{
			var player = ScoutingService.GetTransferMarketPlayer(currentDate);
			var tradeSeconds = MathUtil.random(AppConfig.TransferMarket.MinTradeDurationSeconds,
				AppConfig.TransferMarket.MaxTradeDurationSeconds);

			var outbidTimes = 0;
			// With probability OutbidChance the offer gets MathUtil.random(MinOutbidTimes,
			// MaxOutbidTimes) outbids, otherwise 0.
			if (MathUtil.random(0f, 1f)<=AppConfig.TransferMarket.OutbidChance)
			{
				outbidTimes = MathUtil.random(AppConfig.TransferMarket.MinOutbidTimes, AppConfig.TransferMarket.MaxOutbidTimes);
			}
			
			return new TransferMarketOffer(player,tradeSeconds, outbidTimes);
		}

		public void AddOutbid(TransferMarketOffer offer, int time)
		{
			var outbid = new OutbidInfo(offer, time);
			Outbids.Add(outbid);
		}

		public void RemoveOutbid(TransferMarketOffer offer)
		{
			// Drops every record whose Offer compares equal with ==, so repeated AddOutbid calls
			// for one offer are all cleared.
			Outbids.RemoveAll(x=>x.Offer==offer);
		}
		
	}

	public class OutbidInfo
	{
		public TransferMarketOffer Offer;
		public int Time;

		public OutbidInfo(TransferMarketOffer offer, int time)
		{
			Offer = offer;
			Time = time;
		}

	}
}
