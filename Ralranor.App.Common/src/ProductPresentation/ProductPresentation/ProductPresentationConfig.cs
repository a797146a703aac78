/*
 * Plain settings for product presentation: two on/off flags and a swap image.
 */
using Ralranor.App.Core.Contracts.UserInterface.Style;

namespace Ralranor.App.Common.ProductPresentation.ProductPresentation
{
    public class ProductPresentationConfig
    {
        public bool RelationSearchFieldsInTicketShop { get; set; }

        public IImage SwapImage { get; set; }

        public bool SkipTariffPointSelectionViewModel { get; set; }        
    }
}
