/*
 * Shared fields of the stadium and training facilities, a kind and a level.
 */
using FootbalTycoon.Enums;
using SyroLio.Core;

namespace FootbalTycoon.Domain
{
	public abstract class Facility : Observable
	{
		public FacilityType Type;
		public int Level;
	}
}
