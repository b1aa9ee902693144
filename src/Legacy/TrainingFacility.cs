/*
 * A Facility that adds nothing to the shared kind and level.
 */
using FootbalTycoon.Domain;
using FootbalTycoon.Enums;

namespace Legacy
{
	public sealed class TrainingFacility : Facility
	{
	}
}
