using Ralranor.App.Common.Enquiry.Models;
using Ralranor.App.Common.Models;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using System.Collections.Generic;
using System.Linq;

namespace Ralranor.App.Common.Enquiry.ViewModels
{
    /// <summary>
    /// viewmodel for multiple choice selection with different checkboxes
    /// </summary>
    public class BaseMultipleChoiceRequestParamSelectionViewModel : ListSelectionDialogViewModel, IBaseMultipleChoiceRequestParamSelectionViewModel
    {
        /// <summary>
        /// constructor of the class
        /// </summary>
        /// <param name="coreApp"><see cref="ICoreApp" /></param>
        public BaseMultipleChoiceRequestParamSelectionViewModel(ICoreApp coreApp)
            : base(coreApp)
        {
            // Confirming collects every item that is ticked and closes the dialog. Items of other
            // types are ignored. If nothing is ticked, the result is an empty list, not null.
            SelectItemCommand = new AsyncCommand(async (sender, parameters) =>
            {
                var items = Items.OfType<MultipleChoiceRequestParamsSelectionModel>().Where(item => item.IsSelected).ToList();
                // This stays null until the user confirms, so the caller can tell a cancelled
                // dialog from a confirmed one.
                SelectedValues = items;
                await Presenter.DismissDialogAsync(this);
            });
        }

        /// <summary>
        /// Button color model for via view close button
        /// </summary>
        public virtual ButtonColorsModel CloseButtonColors => ButtonColorsModel.DEFAULT;

        /// <summary>
        /// get selected items
        /// </summary>
        public List<MultipleChoiceRequestParamsSelectionModel> SelectedValues { get; private set; }
    }
}
