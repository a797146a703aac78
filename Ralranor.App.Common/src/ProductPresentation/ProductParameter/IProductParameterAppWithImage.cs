/*
 * Declares a settable Icon and EmptyIcon pair and extends no other interface.
 */
using Ralranor.App.Core.Contracts.UserInterface.Style;


namespace Ralranor.App.Common.ProductPresentation.ProductParameter
{
    public interface IProductParameterAppWithImage
    {
        IImage EmptyIcon { get; set; }

        IImage Icon { get; set; }
    }
}
