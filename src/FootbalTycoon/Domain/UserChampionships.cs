using System;
using FootbalTycoon.Enums;
using SyroLio.Data;
using SyroLio.Data.Serialization;

namespace FootbalTycoon.Domain
{
    /// <summary>
    /// The championship being played and the one just finished, kept until its results are shown.
    /// </summary>
    [Serializable]
    public sealed class UserChampionships : UnityConfig<UserChampionships, JSonSerializationPolicy>
    {
        public Championship Championship;
        public Championship OldChampionship;

        /// <summary>
        /// During a cup, the division of the league the cup came from.
        /// </summary>
        public DivisionType CurrentDivision =>
            Championship is Cup cup ? cup.OriginLeague.Division : ((League) Championship).Division;

        public void Save()
        {
            Save(StorageType.Documents);
        }
    }
}
