using FootbalTycoon.Enums;

namespace Legacy
{
	/// <summary>
	/// Stadium facility that adds a ticket price to the shared facility fields.
	/// </summary>
	public sealed class StadiumFacility : Facility
	{
		public float TicketPrice;
	}
}
