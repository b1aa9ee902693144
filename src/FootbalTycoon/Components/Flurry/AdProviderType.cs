/*
 * Three ad providers, numbered 0 to 2 in declaration order.
 */
namespace FootbalTycoon.Components.Flurry
{
    public enum AdProviderType
    {
        AdMob,
        ChartBoost,
        AppMeisters
    }
}
