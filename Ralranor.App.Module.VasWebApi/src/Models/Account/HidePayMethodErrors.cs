/*
 * Error codes for hiding a stored pay method: 1 to 7 name a cause, 0 means unknown.
 */
namespace Ralranor.App.Module.VasWebApi.Models.Account
{
    public enum HidePayMethodErrors
    {
        Unknown = 0,
        HidePayMethodRequestModelMissing = 1,
        PayMethodIdentMissing = 2,
        GetPaymentsError = 3,
        NoPaymentsFound = 4,
        RequestedPayMethodNotFound = 5,
        UpdatePaymentDirectlyError = 6,
        ValidUntilAlreadySet = 7
    }
}
