/*
 * One ticket's rendered image string, an error flag and its external ticket identifier;
 * SaleImageModel collects these.
 */
namespace Ralranor.App.Module.Ticketing.Contracts.Orders
{
    public class OnlineTicketImageModel
    {
        public string LayoutedImage { get; set; }
        public bool Error { get; set; }
        public string ExternalTicketId { get; set; }
    }
}
