/*
 * A team's name, coach, jersey, line-up slots, players, facilities and timers.
 */
using FootbalTycoon.Domain;
using System;
using System.Collections.Generic;
using FootbalTycoon.Enums;
using SyroLio.Core;

namespace Legacy
{
	public class Team : Observable
	{
		public string Name;
		public Coach Coach;
		public Jersey Jersey;
		public List<Player> RetiredPlayers = new List<Player>();
		public List<PlayerSlot> TeamPlayers;
		public float CurrentFitnessDropAmount;
		public int WinRecord;
		public DateTime NextFitnessDropTime;
		public DateTime NextScoutingTableUpdate;
		public List<TrainingFacility> TrainingFacilities;
		public List<Player> ScoutingTable;
	}
}
