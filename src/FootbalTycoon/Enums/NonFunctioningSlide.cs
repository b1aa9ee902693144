/*
 * Ten slides with explicit values one below their number, Slide1 = 0 through Slide10 = 9.
 */
namespace FootbalTycoon.Enums
{
    public enum NonFunctioningSlide
    {
        Slide1 = 0,
        Slide2 = 1,
        Slide3 = 2,
        Slide4 = 3,
        Slide5 = 4,
        Slide6 = 5,
        Slide7 = 6,
        Slide8 = 7,
        Slide9 = 8,
        Slide10 = 9
    }
}
