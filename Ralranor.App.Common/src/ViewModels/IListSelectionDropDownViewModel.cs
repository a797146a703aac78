/*
 * Adds the current choice, as a SingleDropDownSelectionModel, to the list selection dialog.
 */
namespace Ralranor.App.Common.ViewModels
{
    public interface IListSelectionDropDownViewModel : IListSelectionDialogViewModel
    {
        SingleDropDownSelectionModel SelectedValue { get; }
    }
}
