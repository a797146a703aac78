/*
 * Carries a pre-purchase check outcome: a success flag, error text, and the view model to show on
 * failure.
 */
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Core.Architecture;

namespace Ralranor.App.Common.PurchaseLogic
{
    public class PrePurchaseResult
    {
        public bool Success { get; set; }
        public ITextResource ErrorText { get; set; }
        public IViewModel OnErrorNextViewModel { get; set; }
    }
}
