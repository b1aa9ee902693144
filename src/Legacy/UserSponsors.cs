/*
 * Keeps the user's sponsors in four lists: active, offered, awaiting payment and retired. It also
 * holds the time of the next table update.
 */
using FootbalTycoon.Domain;
using System;
using System.Collections.Generic;
using SyroLio.Core;

namespace Legacy
{
	public sealed class UserSponsors : Observable
	{
		public Fans Fans;
		public DateTime NextSponsorsTableUpdate;
		public List<Sponsor> ActiveSponsors = new List<Sponsor>();
		public List<Sponsor> SponsorsTable = new List<Sponsor>();
		public List<Sponsor> PendingPayments = new List<Sponsor>();
		public List<Sponsor> RetiredSponsors = new List<Sponsor>();
	}
}
