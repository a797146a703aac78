/*
 * Carries the header, detail and buy-button texts, the close image and an AccountExistsCommand for
 * setting up the checkout review view.
 */
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;

namespace Ralranor.App.Common
{
    public class CheckOutReviewViewModelConfig
    {
        public string HeaderText { get; set; }
        public string Detailtext { get; set; }
        public string BuyButtonText { get; set; }
        public string BuyButtonLabelText { get; set; }
        public IImage CloseImage { get; set; } 
        public ICommand AccountExistsCommand { get; set; }
    }
}
