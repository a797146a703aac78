/*
 * Enumerates card types; AmericanExpress is an alias with the same value as Amex.
 */
namespace Ralranor.App.Core.InputValidation
{
    public enum CreditCardTypeType
    {
        Visa,
        MasterCard,
        Discover,
        Amex,
        Unknown,
        NotSupported,
        AmericanExpress = Amex
    }
}
