/*
 * Ranks chemistry connections, with weights 0, 0.5 and 1 read by GetValue.
 */
namespace FootbalTycoon.Enums
{
    public enum ChemistryConnectionStrengthType
    {
        [ChemistryConnectionValue(0.0f)]
        NoMatch,
        [ChemistryConnectionValue(0.5f)]
        SemiMatch,
        [ChemistryConnectionValue(1.0f)]
        FullMatch
    }
}
