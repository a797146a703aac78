/*
 * Extends the ticketing module's IProductParameter with a settable indicator image and icon color,
 * plus a read-only test automation id.
 */
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Module.Ticketing.ProductParameter;


namespace Ralranor.App.Common.ProductPresentation.ProductParameter
{
    public interface IProductParameterApp : IProductParameter
    {
        IImage IndicatorImage { get; set; }

        IColor IconColor { get; set; }

        string TestAutomationId { get; }
    }
}
