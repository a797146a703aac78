namespace Ralranor.App.Module.VasWebApi.Models.ProductSearch
{
    /// <summary>
    /// Container for payment and order cancellation parameters
    /// </summary>
    public class LogPayConfirmReservationRequest
    {
        /// <summary>
        /// The RALRANOR/VAS order number returned by startPayOrder
        /// </summary>
        public long OrderNumber { get; set; }

        /// <summary>
        /// Optional order cancellation model
        /// </summary>
        /// <remarks>
        /// If specified, this completely replaces the VAS order. Products specified in the
        /// VAS order but not in this replaceOrder will be canceled.
        /// </remarks>
        public ReplaceOrderRequestModel ReplaceOrder { get; set; }
    }
}
