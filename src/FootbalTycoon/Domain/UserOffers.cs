/*
 * Builds and saves the set of active offers: CreateOffers makes AppConfig.Offers.OffersCount
 * offers, each with a Payment entry picked by MathUtil.random over indexes 0 to Count - 1.
 */
using System.Collections.Generic;
using SyroLio.Data;
using SyroLio.Data.Serialization;

namespace FootbalTycoon.Domain {

    public sealed class UserOffers : UnityConfig<UserOffers, JSonSerializationPolicy> {

        public List <Offer> ActiveOffers = new List<Offer>();


		public static UserOffers CreateOffers()
		{
			var offers = new UserOffers();
			offers.ActiveOffers = new List<Offer>();
			for (var i = 0; i < AppConfig.Offers.OffersCount; i++) {
				offers.ActiveOffers.Add(new Offer(AppConfig.Offers.Payment[MathUtil.random(0, AppConfig.Offers.Payment.Count - 1)])); 
			}
			return offers;
		}

		public void Save()
		{
			Save(StorageType.Documents);
		}
    }
}
