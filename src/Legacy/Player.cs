/*
 * A player's identity, age, rating, retirement state, fitness and modifiers, with a record of
 * fitness values by date.
 */
using FootbalTycoon.Domain;
using System;
using System.Collections.Generic;
using FootbalTycoon.Enums;
using SyroLio.Core;

namespace Legacy
{
	public sealed class Player : Observable
	{
		public string FirstName;
		public string LastName;
		public PlayerRole Role;
		public Team Team;
		public PlayerAvatar Avatar;
		public DateTime BirthDate;
		public int InitialAge;
		public int CurrentAge;

		public int RetireAge;
		public int Rating;
		public bool IsRetired;

		public float MoraleModifier;
		public float CoachModifier;
		public DateTime NextCoachModifierUpdate;
		public int BaseFitness;
		public DateTime NextFitnessUpdate;
		public float CurrentFitness;

		/// <summary>
		/// Pairs of a date and a fitness value, in the order they were added.
		/// </summary>
		public List<KeyValuePair<DateTime, float>> FitnessByMonths =
			new List<KeyValuePair<DateTime, float>>();

		/// <summary>
		/// For FirstName "Ann" and LastName "Lee", this gives "A. Lee"; an empty or null FirstName
		/// throws.
		/// </summary>
		public string ShortenedFullName
		{
			get { return string.Format("{0}. {1}", FirstName[0], LastName); }
		}
	}
}
