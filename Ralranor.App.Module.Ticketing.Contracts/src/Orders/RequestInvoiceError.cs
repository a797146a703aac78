namespace Ralranor.App.Module.Ticketing.Contracts.Orders
{
    /// <summary>
    /// NoInvoiceAddress and NoEmail mean the account lacks data needed to send the invoice.
    /// </summary>
    public enum RequestInvoiceError
    {
        NoError = 0,
        OrderReferenceNotFound = 1,
        OrderRefunded = 2,
        InvoiceNotAvailable = 3,
        NoInvoiceAddress = 4,
        NoEmail = 5,
        OrderNoMissing = 6,
        // Names the ticketing service (034 TicketingService/) uses; aliases share the value of the member they name.
        NotFound = OrderReferenceNotFound, InvalidCustomerMail = NoEmail, InvalidState = 100
    }
}
