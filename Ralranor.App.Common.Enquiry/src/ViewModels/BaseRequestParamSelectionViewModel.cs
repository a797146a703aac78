/*
 * Backs a dialog for choosing request parameters: assigning RequestParams asks the enquiry
 * initialization config, resolved from CoreApp, for a data source built from those parameters and
 * stores it in Items. CloseDialogCommand dismisses the dialog through the presenter. Picker mode
 * is fixed on, so the close button is always shown.
 */
using System.Runtime.CompilerServices;
using Ralranor.App.Common.Enquiry.Database.KeyValueEntries;
using Ralranor.App.Common.Enquiry.Contracts;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Collections;
using Ralranor.App.Core.Storage.DataSources;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Core.Logging;
using Ralranor.TravelEnquiry.Models;
using Ralranor.TravelEnquiry.Api.Contracts;
using Ralranor.TravelEnquiry.Definitions;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Common.Models;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.UITest.Shared;
using Ralranor.App.Common.Theme;


namespace Ralranor.App.Common.Enquiry.ViewModels
{
    public class BaseRequestParamSelectionViewModel : ViewModel, IBaseRequestParamSelectionViewModel
    {
        private const int MaxItemsCountForNonPickerRepresentation = 5;

        public BaseRequestParamSelectionViewModel(ICoreApp coreApp) : base(coreApp)
        {
            Title                = GetResString(Text.ENQUIRY_FILTER_HEADER);
            CloseDialogCommand = new AsyncCommand(() =>
            {
                return Presenter.DismissDialogAsync(this);
            });
        }
        
        public virtual ButtonColorsModel CloseButtonColors => ButtonColorsModel.DEFAULT;

        private RequestParams _requestParams;
        public RequestParams RequestParams 
        { 
            get { return _requestParams; }
            // Each assignment replaces Items, so the list always matches the latest parameters;
            // the config service is looked up again on every set, and a null value is passed on to
            // it unchanged.
            set
            {
                _requestParams = value;
                Items = CoreApp.GetService<ICommonEnquiryInitializationConfig>().GetRequestParamSelectionViewModelDataSource(_requestParams);
            }
        }

        public bool IsPickerView => true;

        public ITextResource CloseImageHint => Text.ICON_NAV_CLOSE_HINT;
        public IImage CloseImage => CommonImageRessource.ICON_NAV_CLOSE;
        public ICommand CloseDialogCommand { get; }

        public string CloseDialogButtonTestAutomationId => UITestAutomation.ListSelectionView.ListSelectionDialogCloseButtonAutomationId;

        public override bool IsUserDismissable { get; }

        /// <summary>
        /// Items and SubTitle live in the base class Get/Set store rather than in fields, unlike
        /// SelectedValueIndex and SelectItemCommand, which are plain auto-properties.
        /// </summary>
        public IDataSource Items { get => Get<IDataSource>(); set => Set(value); }

        public ICommand SelectItemCommand { get; set; }

        public string SubTitle { get => Get<string>(); set => Set(value); }


        public int SelectedValueIndex { get; set; }

        public ITextResource CloseButtonText => Text.DONE;

        /// <summary>
        /// IsPickerView is constant true, so this always yields VISIBLE.
        /// </summary>
        public VisibilityState CloseButtonVisibility => IsPickerView ? VisibilityState.VISIBLE : VisibilityState.GONE;
    }
}
