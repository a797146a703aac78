/*
 * Contract for a dialog that shows an IDataSource of items, tracks the selected index and exposes
 * select and close commands. A generic variant adds typed access to the same items.
 */
namespace Ralranor.App.Common.ViewModels
{
    using Ralranor.App.Core.Architecture;
    using Ralranor.App.Core.Contracts;
    using Ralranor.App.Core.Contracts.UserInterface.Style;
    using Ralranor.App.Core.Utilities;
    using Ralranor.Api.Core.Contracts;

    public interface IListSelectionDialogViewModel : IViewModel
    {
        /// <summary>
        /// Untyped source; the generic interface below reads the same items as
        /// IDataSource&lt;TItemType&gt;.
        /// </summary>
        IDataSource Items { get; set; }

        IImage CloseImage { get; }

        ITextResource CloseImageHint { get; }

        ICommand SelectItemCommand { get; set; }

        ICommand CloseDialogCommand { get; }

        string SubTitle { get; set; }

        string CloseDialogButtonTestAutomationId { get; }

        /// <summary>
        /// A settable index into Items, so a selection can be preset as well as read back.
        /// </summary>
        int SelectedValueIndex { get; set; }

        ITextResource CloseButtonText { get; }

        VisibilityState CloseButtonVisibility { get; }

        bool IsPickerView { get; }
    }

    /// <summary>
    /// The same dialog over items of one type.
    /// </summary>
    public interface IListSelectionDialogViewModel<TItemType> : IListSelectionDialogViewModel
    {
        /// <summary>
        /// Null when Items holds a different item type.
        /// </summary>
        IDataSource<TItemType> TypedItems { get; }
    }
}
