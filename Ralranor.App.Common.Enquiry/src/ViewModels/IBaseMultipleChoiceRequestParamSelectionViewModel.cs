/*
 * Extends the list selection dialog contract so a request-parameter picker reports several chosen
 * values at once.
 */
using System.Collections.Generic;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Common.Enquiry.Models;
using Ralranor.App.Core.Menus;
using Ralranor.TravelEnquiry.Models;

namespace Ralranor.App.Common.Enquiry.ViewModels
{
    /// <summary>
    /// Adds only SelectedValues, the multiple-choice counterpart of SelectedValue in the
    /// single-choice contract.
    /// </summary>
    public interface IBaseMultipleChoiceRequestParamSelectionViewModel : IListSelectionDialogViewModel
    {
        /// <summary>
        /// Gets the selected values.
        /// </summary>
        /// <value>The selected values.</value>
        List<MultipleChoiceRequestParamsSelectionModel> SelectedValues { get; }
    }
}
