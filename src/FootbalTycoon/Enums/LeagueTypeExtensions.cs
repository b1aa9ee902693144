/*
 * Moves a division one step up or down by its integer value and looks up its display name in
 * AppConfig.Texts.
 */
namespace FootbalTycoon.Enums {

    public static class LeagueTypeExtensions {

        /// <summary>
        /// Assumes values run without gaps from 0. The top division promotes to itself: with three
        /// values, 2 stays 2.
        /// </summary>
        public static DivisionType GetPromotedDivisionType (this DivisionType divisionType) {
            var index = (int)divisionType + 1;
            return (DivisionType)(index >= EnumUtils.GetValues<DivisionType>().Count ? (int)divisionType : index);
        } 
        
        public static DivisionType GetDemotedDivisionType (this DivisionType divisionType) {
            var index = (int)divisionType - 1;
            // The lowest division, value 0, demotes to itself.
            return (DivisionType)(index < 0 ? (int)divisionType : index);
        }

        public static string GetLeagueName (this DivisionType divisionType)
        {
            return AppConfig.Texts.DivisionNameByType[divisionType];
        }
    }
}
