/*
 * Lists countries with a CountrySubType group each: None is 0 and the nine countries split three
 * per group into 1, 2 and 3.
 */
namespace FootbalTycoon.Enums
{
    public enum CountryType
    {
        [CountrySubType(0)] None,
        [CountrySubType(1)] Brazil,
        [CountrySubType(1)] Argentina,
        [CountrySubType(1)] Portugal,
        [CountrySubType(2)] France,
        [CountrySubType(2)] Italy,
        [CountrySubType(2)] Spain,
        [CountrySubType(3)] UnitedKingdom,
        [CountrySubType(3)] Germany,
        [CountrySubType(3)] Netherlands
    }
}
