/*
 * Returns a slide's text lines from AppConfig.Texts and its resource name.
 */
namespace FootbalTycoon.Enums
{
    public static class NonFunctioningSlideExtension
    {
        public static string[] GetSlideText(this NonFunctioningSlide slide)
        {
            return AppConfig.Texts.NonFunctioningSlidesText[slide];
        }

        public static string GetResourceName(this NonFunctioningSlide slide)
        {
            // Slide6 uses Slide5's resource name; any other slide uses its own name.
            if (slide == NonFunctioningSlide.Slide6)
            {
                return NonFunctioningSlide.Slide5.ToString();
            }
            return slide.ToString();
        }
    }
}
