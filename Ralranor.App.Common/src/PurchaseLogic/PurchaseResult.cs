/*
 * Returned by PurchaseService.Purchase: an error flag, code and text, plus the Order when one was
 * produced.
 */
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;

namespace Ralranor.App.Common.PurchaseLogic
{
    public class PurchaseResult
    {
        public bool HasError { get; set; }
        public string ErrorText { get; set; }
        public PurchaseError Error { get; set; }
        public Order Order { get; set; }
    }
}
