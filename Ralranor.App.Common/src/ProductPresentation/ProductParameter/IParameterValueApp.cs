/*
 * Extends the ticketing module's IParameterValue with app-side presentation: settable images,
 * visibility states, a test automation id and color getter delegates.
 */
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Module.Ticketing.ProductParameter;

using System;

namespace Ralranor.App.Common.ProductPresentation.ProductParameter
{
    public interface IParameterValueApp : IParameterValue
    {
        string TestAutomationId { get; set; }

        /// <summary>
        /// Each settable Func&lt;IColor&gt; pairs by name with a read-only IColor below it, for
        /// example GetCurrentHeaderTextColor with CurrentHeaderTextColor.
        /// </summary>
        Func<IColor> GetCurrentSelectedItemStringColor { get; set; }

        Func<IColor> GetCurrentCurrentImageColor { get; set; }

        Func<IColor> GetCurrentHeaderTextColor { get; set; }

        IColor CurrentHeaderTextColor { get; }

        IColor CurrentImageColor { get; }

        IImage IsSelectedImage { get; set; }

        IImage AdditionalActionImage { get; set; }

        VisibilityState ValueAssigningInProgressVisibility { get; set; }

        VisibilityState AdditionalActionImageVisibility { get; set; }

        IColor SelectedItemStringColor { get; }

        string TestAutomationIdListSelection { get; }
    }
}
