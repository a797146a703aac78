/*
 * Outcome of completing a pay order: NoError, 0, or UnknownError, 1.
 */
namespace Ralranor.App.Module.Ticketing.Contracts.GenericPayment
{
    public enum CompletePayOrderError
    {
        NoError = 0,
        UnknownError = 1
    }
}
