/*
 * Declares a settable MainTitle text resource and extends no interface.
 */
using Ralranor.Api.Core.Contracts;


namespace Ralranor.App.Common.ProductPresentation.ProductParameter
{
    public interface IProductParameterAppWithText
    {
        ITextResource MainTitle { get; set; }
    }
}
