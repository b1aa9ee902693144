/*
 * Lists facilities. The nine from Stadium on carry IsStadiumFacility, and Stadium alone also
 * carries NoImageCounter; the first seven carry no attribute.
 */
using UnityEngine;

namespace FootbalTycoon.Enums
{
    public enum FacilityType
    {
        DressingRoom,
        Gym,
        Pool,
        PhysioCenter,
        Spa,
        Shrink,
        YouthAcademy,
        [NoImageCounter,
         IsStadiumFacility] Stadium,
        [IsStadiumFacility] Pizza,
        [IsStadiumFacility] IceCreamStand,
        [IsStadiumFacility] BeerStand,
        [IsStadiumFacility] Cafe,
        [IsStadiumFacility] BurgerVan,
        [IsStadiumFacility] HotDogStand,
        [IsStadiumFacility] GiftShop,
        [IsStadiumFacility] Museum
    }
}
