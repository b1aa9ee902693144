/*
 * Reads an expense's text and its caption from two separate tables in AppConfig.Texts.
 */
namespace FootbalTycoon.Enums
{
    public static class UnexpectedExpenseExtension
    {
        public static string GetExpenseText(this UnexpectedExpense expense)
        {
            return AppConfig.Texts.UnexpectedExpenseText[expense];
        }

        public static string GetExpenseCaption(this UnexpectedExpense expense)
        {
            return AppConfig.Texts.UnexpectedExpenseCaption[expense];
        }
    }
}
