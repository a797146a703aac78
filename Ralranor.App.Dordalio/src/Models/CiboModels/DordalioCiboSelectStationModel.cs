/*
 * Lets the user pick the start or end station of a trip from at most three candidates. Datasource
 * shows one status item while loading or after an error, and it is empty once stations are loaded;
 * StationDatasource holds the candidates with single selection. ReloadNearestStations fills the
 * candidates from nearby stops and selects the first one. SelectStationManually opens the tariff
 * point dialog and passes its result to SelectStation, which puts new stations in front and trims
 * the list. A change to either list raises a property change for its data source, so bound views
 * refresh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralranor.App.Common.Extensions;
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Common.Models;
using Ralranor.App.Common.ProductPresentation.ProductDialog.TariffPointSelection;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Collections;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.Storage.DataSources;
using Ralranor.App.PeldaVia.Contracts;
using Ralranor.App.PeldaVia.Models;
using Ralranor.App.PeldaVia.Utilities;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Dordalio.Theme;
using Ralranor.App.UITest.Shared.Dordalio;
using Ralranor.App.Core;
using Ralranor.App.Core.Architecture;

namespace Ralranor.App.Dordalio.Models.CiboModels
{
    public class DordalioCiboSelectStationModel : MenuItem
    {
        /// <summary>
        /// Upper limit that CheckAndReduceList applies to every list written to the candidates
        /// through ReplaceAll.
        /// </summary>
        private const int MaximumNumberOfStationsToBeDisplayed = 3;

        private readonly IPeldaViaService _ciboService;
        /// <summary>
        /// Chooses between the start and destination selection dialogs and between the TravelStart
        /// and TravelEnd error scopes.
        /// </summary>
        private readonly bool _isStartStation;
        /// <summary>
        /// Status list behind Datasource. It holds the loading indicator, the error item or
        /// nothing.
        /// </summary>
        private readonly ObservableList<MenuItem> _datasourceList = new ObservableList<MenuItem>();
        private readonly ObservableList<StyledCiboStationMenuItem> _stationDatasourceList = new ObservableList<StyledCiboStationMenuItem>();

        private readonly StyledLoadingIndicatorMenuItem _loadingIndicator = new StyledLoadingIndicatorMenuItem(null);
        private readonly StyledTextMenuItem _errorItem = new StyledTextMenuItem();
        private readonly StyledButtonMenuItem _selectStationManuallyButton = new StyledButtonMenuItem(CoreApp.Resolve<ICoreApp>());

        public DordalioCiboSelectStationModel(bool isStartStation = true)
        {
            _ciboService = CoreApp.Resolve<IPeldaViaService>();
            _isStartStation = isStartStation;
            // The command ignores any parameters whose first argument is not a station item.
            SelectStationCommand = new ActionCommand((s, param) =>
            {
                if (param.FirstOrDefault() is StyledCiboStationMenuItem station)
                {
                    SelectStation(station);
                }
            });
            // The status items are styled before the data sources that show them are created.
            SetupDatasourceItems();
            Datasource = new InMemoryDataSource<MenuItem>(_datasourceList);
            _datasourceList.ListChanged += (sender, args) => { OnPropertyChanged(nameof(Datasource)); };

            StationDatasource = new SingleSelectableItemInMemoryDataSource<StyledCiboStationMenuItem, IImage>(_stationDatasourceList);
            _stationDatasourceList.ListChanged += (sender, args) => { OnPropertyChanged(nameof(StationDatasource)); };
        }

        /// <summary>
        /// Null when no station is selected, for example while a reload is in progress or after a
        /// failed one.
        /// </summary>
        public CiboStop GetCurrentSelectedStation => StationDatasource.GetCurrentSelectedItem()?.Stop;

        public SingleSelectableItemInMemoryDataSource<StyledCiboStationMenuItem, IImage> StationDatasource { get; }

        public InMemoryDataSource<MenuItem> Datasource { get; }

        public ICommand SelectStationCommand { get; }
        
        /// <summary>
        /// Deselects and empties the candidates and shows the loading indicator before the lookup.
        /// Stations added to the candidate list while the lookup is awaited, for example by
        /// SelectStation, are kept in front of the nearby stops. Example: one manually selected
        /// station plus four nearby stops gives five items, which are trimmed to the manual station
        /// and the first two stops, and the manual station is selected.
        /// </summary>
        public async Task ReloadNearestStations(CiboErrorExecutionType errorExecutionType = CiboErrorExecutionType.Popup)
        {
            StationDatasource.DeSelectAll();
            _stationDatasourceList.Clear();
            _datasourceList.ReplaceAll(new List<MenuItem> { _loadingIndicator });
            
            var nearbyStopsResult = await _ciboService.GetNearbyStops();
            if (nearbyStopsResult.IsSuccessful)
            {
                var dataToAdd = new List<StyledCiboStationMenuItem>();

                if (_stationDatasourceList.Any())
                    dataToAdd.AddRange(_stationDatasourceList);

                dataToAdd.AddRange(nearbyStopsResult.NearbyStops.Select(station => new StyledCiboStationMenuItem(station)));
                
                CheckAndReduceList(dataToAdd);
                
                // The emptied status list removes the loading indicator.
                _datasourceList.ReplaceAll(new List<MenuItem>());
                _stationDatasourceList.ReplaceAll(dataToAdd);
                
                var firstStation = StationDatasource.FirstOrDefault();
                if (firstStation != null)
                    StationDatasource.SelectItem(firstStation);
            }
            else
            {
                var error = nearbyStopsResult.Error;
                
                // If the result fails without an error object, the loading indicator stays
                // visible. Otherwise the message returned by the error handler for this scope
                // replaces the indicator.
                if (error != null)
                {
                    var errorScope = _isStartStation ? CiboErrorScope.TravelStart : CiboErrorScope.TravelEnd;
                    var errorMessage = await _ciboService.ErrorHandler.HandleError(error, errorScope, errorExecutionType);
                    _errorItem.Text = errorMessage;
        
                    _datasourceList.ReplaceAll(new List<MenuItem> { _errorItem });
                }
            }
        }

        /// <summary>
        /// The dialog is awaited, so its selection is read after it closes, and a null selection
        /// changes nothing. A station without a non-blank Ifopt is not turned into a stop; an info
        /// dialog is shown instead.
        /// </summary>
        public async Task SelectStationManually()
        {
            ITariffPointSelectionViewModel tariffPointVm = _isStartStation 
                ? CoreApp.Resolve<IStartTariffPointSelectionViewModel>() 
                : CoreApp.Resolve<IDestinationTariffPointSelectionViewModel>();
            
            await CoreApp.Resolve<IAppContext>().Presenter.PresentDialogAsync(tariffPointVm);

            if (tariffPointVm.SelectedStation != null)
            {
                var selectedStation = tariffPointVm.SelectedStation.Station;

                if (selectedStation != null && !string.IsNullOrWhiteSpace(selectedStation.Ifopt))
                {
                    // The distance comes from the selection result rather than from the station
                    // itself.
                    var ciboStation = CiboStop.DoCopy(
                        selectedStation.Name, 
                        selectedStation.Ifopt, 
                        tariffPointVm.SelectedStation.DistanceInMeter, 
                        selectedStation.Latitude,
                        selectedStation.Longitude);
                    
                    SelectStation(new StyledCiboStationMenuItem(ciboStation), true);
                }
                else
                {
                    var error = CoreApp.Resolve<IInfoDialogViewModel>();
                    error.Setup("", CoreApp.Resolve<IAppContext>().GetResString(DordalioText.CIBO_SELECT_STATION_MANUALLY_ERROR), UITestAutomationDordalio.CiboSelectStationModel.SelectStationManuallyErrorTestAutomationId);
                    await CoreApp.Resolve<IAppContext>().Presenter.PresentDialogAsync(error);
                }
            }
        }

        /// <summary>
        /// Stations chosen from the list are matched by Id, and manually selected ones by the
        /// GlobalId of their stop. A match is selected in place. Otherwise the station is put first
        /// and the list trimmed, so the last item drops out. Example: candidates A, B, C and a new
        /// manual station D give D, A, B, with D selected.
        /// </summary>
        public void SelectStation(StyledCiboStationMenuItem station, bool isManuallySelectedStation = false)
        {
            var stationInList = _stationDatasourceList.FirstOrDefault(s => (!isManuallySelectedStation && s.Id == station.Id)
                                                          || (isManuallySelectedStation && s.Stop?.GlobalId == station.Stop?.GlobalId));
            
            var stationToDeal = stationInList ?? station;
            
            if (stationInList == null)
            {
                var dataToAdd = new List<StyledCiboStationMenuItem>{stationToDeal};
                dataToAdd.AddRange(_stationDatasourceList);
                CheckAndReduceList(dataToAdd);
                
                _stationDatasourceList.ReplaceAll(dataToAdd);
            }
            StationDatasource.SelectItem(stationToDeal);
        }

        /// <summary>
        /// Keeps the first three items in their order. Example: with five items, the range starting
        /// at index 3 with count 2 is removed.
        /// </summary>
        private void CheckAndReduceList(List<StyledCiboStationMenuItem> listToReduce)
        {
            if (listToReduce.Count() > MaximumNumberOfStationsToBeDisplayed)
            {
                listToReduce.RemoveRange(MaximumNumberOfStationsToBeDisplayed, listToReduce.Count() - MaximumNumberOfStationsToBeDisplayed);
            }
        }

        /// <summary>
        /// Sets the texts, colors and automation ids of the status items and of the manual
        /// selection button. The button runs SelectStationManually as an async command.
        /// </summary>
        private void SetupDatasourceItems()
        {
            var loadingIndicatorColors = new LoadingIndicatorItemColorsModel
            {
                BackgroundColor = DordalioColor.CiboLoadingIndicatorBackgroundColor,
                ContentColor = DordalioColor.CiboLoadingIndicatorContentColor
            };    
            
            var addStationManuallyButtonColors = new ButtonColors(DordalioColor.CiboButtonAddStationManuallyBackground, DordalioColor.CiboButtonAddStationManuallyContent, DordalioColor.CiboButtonAddStationManuallyBorder);

            _loadingIndicator.Title = CoreApp.Resolve<IAppContext>().GetResString(Text._CM_EV_SEARCHING); 
            _loadingIndicator.TestAutomationId = UITestAutomationDordalio.CiboSelectStationModel.LoadingIndicatorTestAutomationId;
            _loadingIndicator.Colors = loadingIndicatorColors;
            
            _errorItem.TestAutomationId = UITestAutomationDordalio.CiboSelectStationModel.ErrorTextItemTestAutomationId;
            _errorItem.TextSize = 12f;
            
            _selectStationManuallyButton.TestAutomationId = UITestAutomationDordalio.CiboSelectStationModel.SelectStationManuallyButtonTestAutomationId;
            _selectStationManuallyButton.Title = CoreApp.Resolve<IAppContext>().GetResString(DordalioText.CIBO_SELECT_STATION_MANUALLY_BUTTON);
            _selectStationManuallyButton.Colors = new ButtonColorsModel(addStationManuallyButtonColors);
            _selectStationManuallyButton.ButtonCommand = new AsyncCommand(SelectStationManually); 
            _selectStationManuallyButton.FitContent = true; 
        }
    }
}
