/*
 * Tells whether an in-app product is Consumable or NonConsumable.
 */
namespace SyroLio.InApp
{
    public enum InAppProductKind
    {
        Consumable,
        NonConsumable
    }
}
