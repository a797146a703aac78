/*
 * Backs a connection detail dialog. It supplies text properties for start, via, destination and
 * times, a list of journey sections, and commands for going back and for opening travel
 * information about a section. The constructor wires the commands and the observable section list.
 * Setup must then supply the connection, via point and request parameters that the text properties
 * and commands read. Derived classes can override Setup, the ticket precondition and the
 * information dialog, and can call SelectTicketTask to route into product group selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralranor.App.Common.Enquiry.Configs;
using Ralranor.App.Common.Enquiry.Models;
using Ralranor.App.Common.ProductPresentation.ProductPresentation;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Collections;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Storage.DataSources;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Common.Enquiry.Contracts;
using Ralranor.App.Common.Enquiry.ViewModels;
using Ralranor.App.Common.Theme;
using Ralranor.TravelEnquiry.Models;

namespace Ralranor.App.Common.Enquiry.ViewModels
{
    public class BaseConnectionDetailViewModel : ViewModel, IBaseConnectionDetailViewModel
    {
        /// <summary>
        /// .NET custom format for the via time: 24-hour hours and minutes, for example 07:05.
        /// </summary>
        const string DefaultTimeFormat = "HH:mm";

        /// <summary>
        /// Never null after construction, because a default ConnectionsConfig replaces a missing
        /// argument. Its flags steer SelectTicketTask.
        /// </summary>
        readonly ConnectionsConfig _connectionsConfig;

        /// <summary>
        /// Backing list of the Sections data source. Its ListChanged handler raises a change
        /// notification for Sections, so replacing its contents refreshes bound views.
        /// </summary>
        protected ObservableList<object> SectionsObservableList;

        protected ConnectionModel ConnectionModel { get; private set; }
        protected TravelPoint ViaPoint { get; private set; }
        protected RequestParams ReqParams { get; private set; }
        protected TypedLocation StartLocation => ConnectionModel?.Connection?.Start;
        protected TypedLocation DestinationLocation => ConnectionModel?.Connection?.Destination;
        protected ITravelEnquiryHelper TravelEnquiryHelper { get; }

        public Ralranor.App.Core.Contracts.UserInterface.Style.IImage BackImage { get; set; } = CommonImageRessource.ICON_NAV_BACK;

        public BaseConnectionDetailViewModel(ICoreApp coreApp,
                                             ITravelEnquiryHelper travelEnquiryHelper,
                                             ConnectionsConfig connectionsConfig = null) : base(coreApp)
        {
            Title = GetResString(Text.ENQUIRY_CONNECTION_DETAIL_TITLE);
            TravelEnquiryHelper = travelEnquiryHelper;
            _connectionsConfig = connectionsConfig ?? new ConnectionsConfig();
                       
            BackCommand = new AsyncCommand(async () => await Presenter.DismissDialogAsync(this));
            // Acts only on a SectionModel parameter whose section has at least one information
            // entry. Each entry is wrapped in a TravelInformationModel before the dialog opens.
            OpenSectionInfo = new AsyncCommand(async (s, param) =>
            {
                if (param.FirstOrDefault() is SectionModel section)
                {
                    var trainInformations = TravelEnquiryHelper.InformationHelper.GetAllInformationForSection(section.Section);
                    if (trainInformations != null && trainInformations.Count > 0)
                    {
                        var commonInformations = trainInformations.Select(information => new TravelInformationModel(CoreApp, information)).ToList();
                        await OpenTravelInformationVmAsync(commonInformations);
                    }
                }
            });

            SectionsObservableList = new ObservableList<object>();
            Sections = new InMemoryDataSource<object>(SectionsObservableList);

            SectionsObservableList.ListChanged += (sender, args) => {
                OnPropertyChangedExplicit(nameof(Sections));
            };
        }

        /// <summary>
        /// Passing false for shouldUseDefaultDataSource leaves the section list untouched, so an
        /// override can fill SectionsObservableList itself. Otherwise the list's contents are
        /// replaced with the converter's sections for the connection.
        /// </summary>
        public virtual void Setup(ConnectionModel connectionModel, TravelPoint viaPoint, RequestParams reqParams, bool shouldUseDefaultDataSource = true)
        {
            ConnectionModel = connectionModel;
            ViaPoint = viaPoint;
            ReqParams = reqParams;

            if (shouldUseDefaultDataSource) {
                SectionsObservableList.ReplaceAll(
                    TravelEnquiryHelper.Converter.ConnectionToSectionModelListWithTransitionTime(connectionModel?.Connection)
                );
            }
        }

        /// <summary>
        /// These text properties fall back to an empty string when the connection or via point is
        /// missing, so bindings never receive null.
        /// </summary>
        public string StartPointText => ConnectionModel?.StartString ?? "";
        public string ViaPointText => ViaPoint?.Name ?? "";
        public string DestinationPointText => ConnectionModel?.DestinationString ?? "";
        public string DepartureTime => ConnectionModel?.DepartureTime ?? "";
        public string ViaPointTime => ViaPoint?.Departure?.Scheduled != null ? ViaPoint?.Departure?.Scheduled?.ToString(DefaultTimeFormat) : "";
        public string ArrivalTime => ConnectionModel?.ArrivalTime ?? "";
        public string Duration => ConnectionModel?.EstimatedDuration ?? "";
        public ICommand BackCommand { get; }
        public bool BackImageHidden { get; set; }
        public ICommand OpenSectionInfo { get; protected set; }
        /// <summary>
        /// The via row collapses when the via point has no name, which includes the case where
        /// ViaPoint is null.
        /// </summary>
        public VisibilityState ViaVisibility => string.IsNullOrWhiteSpace(ViaPointText) ? VisibilityState.Collapsed : VisibilityState.Visible;
        public IDataSource<object> Sections { get; }
        
        /// <summary>
        /// Recomputed on every read from the current connection and request parameters.
        /// SelectTicketTask passes it to the product selection view model.
        /// </summary>
        public string RequestDateTimeString => TravelEnquiryHelper.Naming.GetConnectionRequestDateTimeStringWithdDay(ConnectionModel, ReqParams, true);


        /// <summary>
        /// Once the precondition passes, picks one of three routes by config flags and group count.
        /// Example: with one RelationalGroupModel and both flags false, that group is selected
        /// directly and no dialog appears. Two groups show the dialog. With no groups, nothing
        /// happens unless the skip flag is set.
        /// </summary>
        protected virtual async Task SelectTicketTask()
        {
            var shouldContinue = await SelectTicketPreCondition();

            if (shouldContinue)
            {
                var productSelectionVm = CoreApp.GetService<IDefaultProductGroupsViewModel>();

                productSelectionVm.Setup(ConnectionModel, ViaPoint, RequestDateTimeString);

                var groupList = productSelectionVm.ProductGroups?.OfType<RelationalGroupModel>().ToList();

                if (_connectionsConfig.SkipProductGroupsViewModel)
                {
                    // With the skip flag set, the whole group list is passed as the single command
                    // argument, whatever its count and even when it is null or empty.
                    await productSelectionVm.SelectProductGroup.Execute(new object[] { groupList });
                }
                else if (groupList?.Count > 1 || (groupList?.Count == 1 && _connectionsConfig.ShowProductGroupsViewModelIfJustOneGroupExists))
                {
                    await Presenter.PresentDialogAsync(productSelectionVm);
                }
                else if (groupList?.Count == 1)
                {
                    await productSelectionVm.SelectProductGroup.Execute(new object[] { groupList.FirstOrDefault() });
                }
            }
        }

        protected virtual async Task OpenTravelInformationVmAsync(List<TravelInformationModel> infoList)
        {
            var enquiryTravelInformationsViewModel = CoreApp.GetService<IBaseEnquiryTravelInformationsViewModel>();
            enquiryTravelInformationsViewModel.Setup(infoList,
                                                     new TravelPoint(StartLocation),
                                                     ReqParams,
                                                     ViaPoint,
                                                     new TravelPoint(DestinationLocation));
            await Presenter.PresentDialogAsync(enquiryTravelInformationsViewModel);
        }

        /// <summary>
        /// Override hook. Returning false stops SelectTicketTask before any product selection view
        /// model is requested.
        /// </summary>
        protected virtual Task<bool> SelectTicketPreCondition()
        {
            return Task.FromResult(true);
        }
    }
}
