using Ralranor.App.Module.VasWebApi.Models.Shop;

namespace Ralranor.App.Module.VasWebApi.Models.Payment
{
    /// <summary>
    /// Pays an existing order with a stored pay method, which may belong to another user.
    /// </summary>
    public class PayOrderRequest
    {
        /// <summary>
        /// Unique paymethod Id. The paymethod may belong to another user.
        /// Example: bd21f304-c606-456b-81ca-26d6baaf96bf
        /// </summary>
        public string PaymethodId { get; set; }

        /// <summary>
        /// Reference number that was supplied while RedirectAndStoreMethod 
        /// Example: 23948798234759836847
        /// </summary>
        public string ExternalReferenceNumber { get; set; }

        /// <summary>
        /// Order number.
        /// Example: 9987698787624578458
        /// </summary>
        public long? OrderNumber { get; set; }

        /// <summary>
        /// OnlineTicket (only for one trip ticket yet) (zero or one)
        /// </summary>
        public OnlineTicketRequest OnlineTicket { get; set; }

        /// <summary>
        /// EndpointStatistic
        /// </summary>
        public EndpointStatistic EndpointStatistic { get; set; }

        /// <summary>
        /// Indicates whether the the payment process should immediately stop and no updateTransaction-ws call is sent to TOE. Pending gets used instead of the status Paid. Default is false.
        /// </summary>
        public bool CancelImmediately { get; set; }

        /// <summary>
        /// Indicates whether the shop order confirmation should be sent to the user. Omitted or null uses the default the value from the web configuration.
        /// </summary>
        public bool? SendOrderConfirmationMail { get; set; }

        /// <summary>
        /// Indicates whether the generated invoice should be sent to the user. Omitted or null uses the default the value from the web configuration.
        /// </summary>
        public bool? SendInvoice { get; set; }
    }
}
