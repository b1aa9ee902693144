/*
 * Numbers formations explicitly: FreePlay 0 carries no attribute, so both checks in
 * FormationTypeExtension are false for it. Values 1 to 8 are Defence, 9 to 16 are Offence.
 */
namespace FootbalTycoon.Enums
{
    public enum FormationType
    {
        FreePlay = 0,

        #region defence

        [Defence] Defence1 = 1,
        [Defence] Defence2 = 2,
        [Defence] Defence3 = 3,
        [Defence] Defence4 = 4,

        [Defence] Defence5 = 5,
        [Defence] Defence6 = 6,
        [Defence] Defence7 = 7,
        [Defence] Defence8 = 8,
        #endregion

        #region offence

        [Offence] Offence1 = 9,
        [Offence] Offence2 = 10,
        [Offence] Offence3 = 11,
        [Offence] Offence4 = 12,

        [Offence] Offence5 = 13,
        [Offence] Offence6 = 14,
        [Offence] Offence7 = 15,
        [Offence] Offence8 = 16,

        #endregion offence
    }
}
