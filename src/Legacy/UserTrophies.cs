/*
 * The user's trophies, in the order they were added.
 */
using FootbalTycoon.Domain;
using System.Collections.Generic;
using SyroLio.Core;

namespace Legacy
{
	public sealed class UserTrophies : Observable
	{
		public List<Trophy> Trophies = new List<Trophy>();
	}
}
