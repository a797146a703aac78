/*
 * Shared base for the enquiry and station monitor screens. It holds one RequestParams object that
 * starts from a subclass-supplied default. When the SaveEnquiryRequestParams flag is set, stored
 * parameters from the request-params storage replace that default. Two commands open dialogs that
 * edit the parameters, one for filters and one for departure or arrival, and save them after the
 * dialog returns. A presentation-changed handler reloads the stored parameters whenever the main
 * view model comes to the top with an enquiry or station monitor tab current.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Common.Enquiry.Contracts;
using Ralranor.App.Core.Storage.DataSources;
using Ralranor.App.UITest.Shared;
using Ralranor.TravelEnquiry.Definitions;
using Ralranor.TravelEnquiry.Models;
using text = Ralranor.App.Module.Ticketing.Text;

namespace Ralranor.App.Common.Enquiry.ViewModels
{
    public abstract class BaseEnquiryAndStationMonitorViewModel : ViewModel
    {
        /// <summary>
        /// Gives day.month.year, a spaced dash, then zero-padded 24-hour hours and minutes.
        /// </summary>
        protected const string SelectedDateTimeFormat = "dd.MM.yyyy - HH:mm";

        private readonly IRequestParamsStorage _requestParamsStorage;
        protected readonly IFeatureFlags FeatureFlags;

        /// <summary>
        /// Set to true only in the constructor, when stored parameters were loaded; the
        /// presentation handler never changes it.
        /// </summary>
        protected bool RequestParamsFromDatabase = false;

        public BaseEnquiryAndStationMonitorViewModel(ICoreApp coreApp, IFeatureFlags featureFlags, IRequestParamsStorage requestParamsStorage) : base(coreApp)
        {
            _requestParamsStorage = requestParamsStorage;
            FeatureFlags = featureFlags;
            SelectedDateTime = null;
            // The default is assigned first, so RequestParameters is never null even if the flag
            // is off, the storage is null or it returns no saved parameters.
            RequestParameters = CreateDefaultRequestParameters();

            if (FeatureFlags.SaveEnquiryRequestParams)
            {
                var requestParams = _requestParamsStorage?.GetRequestParams();
                if (requestParams != null)
                {
                    // The value returned by SetSavedRequestParams becomes RequestParameters, not
                    // the raw stored object.
                    RequestParameters = _requestParamsStorage.SetSavedRequestParams(requestParams);
                    RequestParamsFromDatabase = true;
                }
            }

            FilterCommand = new AsyncCommand(async () =>
            {
                var selectionViewModel = CoreApp.GetService<IBaseRequestParamSelectionViewModel>();
                // The dialog is given the current RequestParameters object, and they are saved
                // once the dialog's await completes.
                selectionViewModel.RequestParams = RequestParameters;
                selectionViewModel.TestAutomationId = UITestAutomation.SelectEnquiryFilterView.View;
                await Presenter.PresentDialogAsync(selectionViewModel, null);
                SaveRequestParams();
            });

            ChangeStopEventTypeCommand = new AsyncCommand(async () =>
            {
                var departureString = GetResString(text.ENQUIRY_DEPARTURE);
                var arrivalString = GetResString(text.ENQUIRY_ARRIVAL);
                var items = new List<string>() {departureString, arrivalString};
                var listSelectionViewModel = CoreApp.GetService<IListSelectionDialogViewModel>();
                listSelectionViewModel.Items = new InMemoryDataSource<string>(items);
                listSelectionViewModel.TestAutomationId = UITestAutomation.SelectStopEventTypeView.View;
                listSelectionViewModel.Title = departureString + " / " + arrivalString;
                // The choice is matched by comparing the picked string with the localized
                // departure text, so any other non-null string sets Arrival. A null or non-string
                // selection returns early and leaves both the parameters and the dialog unchanged.
                listSelectionViewModel.SelectItemCommand = new AsyncCommand(async (sender, e) =>
                {
                    // Index 0 = Departure; Index 1 = Arrival
                    var item = e.FirstOrDefault() as string;
                    if (item == null) return;
                    if (item == departureString)
                    {
                        RequestParameters.StopEventType = StopEventTypeEnum.Departure;
                    }
                    else
                    {
                        RequestParameters.StopEventType = StopEventTypeEnum.Arrival;
                    }
                    await Presenter.DismissDialogAsync(listSelectionViewModel);
                });

                // After the dialog closes, StopType is refreshed and the parameters saved whether
                // or not an item was picked.
                await Presenter.PresentDialogAsync(listSelectionViewModel, null);
                OnPropertyChanged(nameof(StopType));
                SaveRequestParams();
            });

            // Presentations whose new top view model is not an IMainViewModel are ignored; both
            // tab branches reload the same stored parameters.
            Presenter.PresentationChanged += (s, e) =>
            {
                if (!(e.NewTopPresentation?.ViewModel is IMainViewModel mainViewModel))
                    return;

                if (mainViewModel.CurrentTabViewModel is IBaseEnquiryViewModel)
                {
                    if (FeatureFlags.SaveEnquiryRequestParams)
                    {
                        var requestParams = _requestParamsStorage?.GetRequestParams();
                        if (requestParams != null)
                        {
                            RequestParameters = _requestParamsStorage.SetSavedRequestParams(requestParams);
                        }
                    }
                }
                else if (mainViewModel.CurrentTabViewModel is IBaseStationMonitorViewModel)
                {
                    if (FeatureFlags.SaveEnquiryRequestParams)
                    {
                        var requestParams = _requestParamsStorage?.GetRequestParams();
                        if (requestParams != null)
                        {
                            RequestParameters = _requestParamsStorage.SetSavedRequestParams(requestParams);
                        }
                    }
                }
            };
        }

        protected abstract RequestParams CreateDefaultRequestParameters();

        protected DateTime? SelectedDateTime { get; set; }
        public RequestParams RequestParameters { get; private set; }
        public ICommand FilterCommand { get; protected set; }
        public ICommand ChangeStopEventTypeCommand { get; }

        /// <summary>
        /// Any StopEventType other than Departure shows the arrival text.
        /// </summary>
        public string StopType => RequestParameters.StopEventType == StopEventTypeEnum.Departure
            ? GetResString(text.ENQUIRY_DEPARTURE)
            : GetResString(text.ENQUIRY_ARRIVAL);

        public string SelectedTime
        {
            get
            {
                // With no selected time the lower-cased localized "now" text is shown.
                if (!SelectedDateTime.HasValue)
                    return GetResString(text.NOW).ToLower();

                // even at the station monitor we want to display the full
                // date including the day
                return SelectedDateTime.Value.ToString(SelectedDateTimeFormat);

            }
        }

        /// <summary>
        /// Does nothing when the flag is off or no storage was supplied.
        /// </summary>
        protected void SaveRequestParams()
        {
            if (FeatureFlags.SaveEnquiryRequestParams)
            {
                _requestParamsStorage?.SaveRequestParams(RequestParameters);
            }
        }
    }
}
