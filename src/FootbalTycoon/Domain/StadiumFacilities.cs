using System;
using System.Collections.Generic;
using System.Linq;
using FootbalTycoon.Enums;
using SyroLio.Data;
using SyroLio.Data.Serialization;

namespace FootbalTycoon.Domain
{
    /// <summary>
    /// One facility per stadium facility type, in enum order; the stadium itself is bought from the
    /// start.
    /// </summary>
    [Serializable]
    public sealed class StadiumFacilities : UnityConfig<StadiumFacilities, JSonSerializationPolicy>
    {
        public List<StadiumFacility> Facilities = EnumUtils.GetValues<FacilityType>()
            .Where(type => type.IsStadiumFacility())
            .Select(type => new StadiumFacility(type, type == FacilityType.Stadium ? 1 : 0)).ToList();

        public bool CanAnyBeUpgraded => Facilities.Any(f => f.CanBeUpgraded());
    }
}
