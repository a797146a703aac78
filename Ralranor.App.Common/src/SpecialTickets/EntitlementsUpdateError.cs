/*
 * Outcome codes for an entitlements update; NoError is first, so it is the default value 0.
 */
namespace Ralranor.App.Common.SpecialTickets
{
    public enum EntitlementsUpdateError
    {
        NoError,
        EntitlementsInvalid,
        CreateTicketError,
        NoInternetConnection,
        DoubleTicketPurchaseInSpecifiedSpan,
        UnknownError
    }
}
