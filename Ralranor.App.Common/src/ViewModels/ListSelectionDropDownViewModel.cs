/*
 * Shows a list of choices as a drop-down dialog and records the picked entry: the select command
 * stores a chosen SingleDropDownSelectionModel in SelectedValue and then closes the dialog.
 */
using System.Linq;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Contracts;

namespace Ralranor.App.Common.ViewModels
{
    public class ListSelectionDropDownViewModel : ListSelectionDialogViewModel, IListSelectionDropDownViewModel
    {
        public new Models.ButtonColorsModel CloseButtonColors => Models.ButtonColorsModel.DEFAULT;
        public SingleDropDownSelectionModel SelectedValue { get; private set; }

        public ListSelectionDropDownViewModel(ICoreApp coreApp)
            : base(coreApp)
        {
            SelectItemCommand = new AsyncCommand(
                    async (sender, parameters) =>
                    {
                        // Any other parameter leaves SelectedValue as it was, but the dialog is
                        // still dismissed below.
                        if (parameters.FirstOrDefault() is SingleDropDownSelectionModel selectedItem)
                        {
                            SelectedValue = selectedItem;
                        }

                        await Presenter.DismissDialogAsync(this);
                    }
            );
        }
    }
}
