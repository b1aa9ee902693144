/*
 * Outcome of a purchase restore: Success 0, NoConnection 1, NoPurchasesFound 2.
 */
namespace FootbalTycoon.UI.Game.Commands
{
    public enum RestorePurchasesResult
    {
        Success,
        NoConnection,
        NoPurchasesFound
    }
}
