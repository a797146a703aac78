/*
 * Error codes for acknowledging a ticket; NoError, 0, means success.
 */
namespace Ralranor.App.Module.Ticketing.Contracts.Acknowledge
{
    public enum AcknowledgeTicketError
    {
        NoError = 0,
        ExterExternalTicketIdMissing = 1,
        ReceiptReferenceNumberMissing = 2,
        UnknownError = 3
    }
}
