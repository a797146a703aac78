/*
 * Backs a dialog that lists selectable items from an IDataSource and switches to a picker layout
 * when there are more than five. The close button is shown only in picker mode. The generic
 * subclass exposes the same items cast to a typed data source.
 */
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Common.Theme;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.UITest.Shared;

namespace Ralranor.App.Common.ViewModels
{
    public class ListSelectionDialogViewModel : ViewModel, IListSelectionDialogViewModel
    {
        /// <summary>
        /// Example: 5 items give a plain list with the close button invisible, while 6 give the
        /// picker with a visible close button.
        /// </summary>
        private const int MaxItemsCountForNonPickerRepresentation = 5;

        public ListSelectionDialogViewModel(ICoreApp coreApp) : base(coreApp)
        {
            CloseDialogCommand = new AsyncCommand(() => Presenter.DismissDialogAsync(this));
        }
        
        public ITextResource CloseImageHint => Text.ICON_NAV_CLOSE_HINT;
        public IImage CloseImage => CommonImageRessource.ICON_NAV_CLOSE;
        public ICommand CloseDialogCommand { get; }
        public string CloseDialogButtonTestAutomationId =>
            UITestAutomation.ListSelectionView.ListSelectionDialogCloseButtonAutomationId;

        public override bool IsUserDismissable { get; } = false;

        public IDataSource Items
        {
            get => Get<IDataSource>();
            set => Set(value);
        }

        /// <summary>
        /// Assigned by the caller; this class does not set it.
        /// </summary>
        public ICommand SelectItemCommand { get; set; }
        public string SubTitle
        {
            get => Get<string>(); 
            set => Set(value);
        }

        public int SelectedValueIndex { get; set; }

        public ITextResource CloseButtonText => Text.DONE;

        public VisibilityState CloseButtonVisibility => IsPickerView ? VisibilityState.Visible : VisibilityState.Invisible;

        /// <summary>
        /// A null Items counts as zero, so having no source means no picker. The property is
        /// virtual, so subclasses can replace this rule.
        /// </summary>
        public virtual bool IsPickerView => (Items?.Count ?? 0) > MaxItemsCountForNonPickerRepresentation;
    }

    public class ListSelectionDialogViewModel<TItemType> : ListSelectionDialogViewModel, IListSelectionDialogViewModel<TItemType>
    {
        public ListSelectionDialogViewModel(ICoreApp coreApp) : base(coreApp)
        {
        }
        
        /// <summary>
        /// Null when Items is null or is not an IDataSource of TItemType.
        /// </summary>
        public IDataSource<TItemType>? TypedItems => Items as IDataSource<TItemType>;
    }
}
