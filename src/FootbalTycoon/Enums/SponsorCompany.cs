/*
 * Twenty sponsor identities valued 0 to 19 by declaration order; the first, Seven3, is 0 and so
 * the default.
 */
namespace FootbalTycoon.Enums
{
    public enum SponsorCompany
    {
        Seven3,
        Android,
        Apple,
        Bmw,
        BritishAirlines,
        Chevrolet,
        Heineken,
        Hp,
        KingPower,
        LG,
        Luftgansa,
        MasterCard,
        Motorolla,
        NewCastle,
        Opel,
        Pepsi,
        Rider,
        Standard,
        Subaru,
        Toyota
    }
}
