using Ralranor.App.Module.VasWebApi.Models.Shop;

namespace Ralranor.App.Module.Ticketing.Common
{
    /// <summary>
    /// Web API result codes of the invoice calls, named after the shop errors they are sent as.
    /// </summary>
    public static class ApiResultCode
    {
        public const int VP_SO_ORDER_NOT_FOUND = (int)ShopError.NoOrderFound;
        public const int VP_SO_ORDER_NOT_CURRENT_STATE = (int)ShopError.OrderStatusNotSubmitted;
        public const int VP_SO_ORDER_NO_INVOICE_RECIPIENT = (int)ShopError.SendInvoiceMailViaServiceError;
        public const int VP_SO_ORDER_NO_INVOICE_PRINTABLE = (int)ShopError.GetBillError;
    }
}
