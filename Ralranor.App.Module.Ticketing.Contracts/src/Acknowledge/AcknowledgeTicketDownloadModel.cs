/*
 * One acknowledgement entry that pairs an entitlement id with its sale id.
 */
namespace Ralranor.App.Module.Ticketing.Contracts.Acknowledge
{
    public class AcknowledgeTicketDownloadModel
    {
        public string EntitlementId { get; set; }
        public string SaleId { get; set; }
    }
}
