/*
 * Adds no members to IPriceLevelViewModel; it only gives the brand's price level view model its
 * own type.
 */
using Ralranor.App.Common.ProductPresentation.ProductDialog;

namespace Ralranor.App.Norravia.ViewModels
{
    public interface INorraviaPriceLevelViewModel : IPriceLevelViewModel
    {
    }
}
