/*
 * Drives the checkout screen. It shows the current trip and lets the user pick a destination
 * station, either from the nearest stations loaded once the view is presented or by choosing one
 * manually. The checkout button is enabled only while a station is selected. Pressing it runs the
 * checkout under a progress command: after the service call, the code waits up to 60 seconds for a
 * success or failure event from the PeldaVia delegate. The outcome either dismisses all dialogs or
 * shows an error. The station-selection handler is attached in the constructor and detached on
 * dismiss, when the token source is also cancelled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ralranor.App.Common;
using Ralranor.App.Common.Commands;
using Ralranor.App.Common.Extensions;
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Core;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Collections;
using Ralranor.App.Core.Extensions;
using Ralranor.App.Core.Logging;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.Storage.DataSources;
using Ralranor.App.PeldaVia.Contracts;
using Ralranor.App.PeldaVia.Delegates;
using Ralranor.App.PeldaVia.Models;
using Ralranor.App.PeldaVia.Models.EventArguments;
using Ralranor.App.PeldaVia.Utilities;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Dordalio.Models;
using Ralranor.App.Dordalio.Models.CiboModels;
using Ralranor.App.Dordalio.Models.ColorsModel;
using Ralranor.App.Dordalio.Theme;
using Ralranor.App.Dordalio.Utilities;
using Ralranor.App.UITest.Shared.Dordalio;
using Ralranor.Api.Core.Extensions;

namespace Ralranor.App.Dordalio.ViewModels.CiboViewModels
{
    public class DordalioCiboCheckOutViewModel : MenuViewModel
    {
        protected IAppContext App => CoreApp.Current;
        private readonly IPeldaViaService _peldaViaService;
        private readonly IRalranorCiboService _dordalioCiboService;
        private readonly ObservableList<MenuItem> _menuItems = new ObservableList<MenuItem>();
        private readonly DordalioCiboSelectStationModel _selectStationModel = new DordalioCiboSelectStationModel(false);
        /// <summary>
        /// A single button instance kept as a field, so SetupDatasource can configure it and
        /// SelectedStationChanged and CheckOutAction can read or toggle its IsEnabled.
        /// </summary>
        private readonly StyledButtonMenuItem _checkOutButton = new StyledButtonMenuItem(Core.CoreApp.Resolve<ICoreApp>());
        /// <summary>
        /// Cancelled in OnNotifyDismissAsync so the awaited station reload stops waiting once the
        /// view is dismissed.
        /// </summary>
        private CancellationTokenSource _cts = new CancellationTokenSource();

        public DordalioCiboCheckOutViewModel(IAppContext app, List<MenuItem>? items = null)
            : base(app.Resolve<ICoreApp>())
        {
            Title = App.GetResString(DordalioText.CIBO_CHECKOUT_VIEW_TITLE);
            _peldaViaService = App.Resolve<IPeldaViaService>();
            _dordalioCiboService = App.Resolve<IRalranorCiboService>();
            // Detached again in OnNotifyDismissAsync, so the station data source stops calling
            // into this view model after it is dismissed.
            _selectStationModel.StationDatasource.SelectedItemChanged += SelectedStationChanged;
            BackImage = Common.Theme.CommonImageRessource.ICON_NAV_BACK;
            BackCommand = new AsyncCommand(async () => await App.Presenter.DismissDialogAsync(this));

            // The initial content comes from the check-in data and ticket that the PeldaVia
            // service holds at construction time.
            SetupDatasource(_peldaViaService.CurrentCheckInData, _peldaViaService.CurrentTicket);
            MenuItems = new InMemoryDataSource<MenuItem>(_menuItems);
        }

        /// <summary>
        /// Builds the whole item list in a local list and hands it to ReplaceAll on _menuItems, so
        /// a repeated call rebuilds the screen rather than appending to it.
        /// </summary>
        public void SetupDatasource(CiboCheckInData checkInData, CiboTicket? currentTicket)
        {
            var dataSourceItems = new List<MenuItem>();
            var tripData = new CiboTripDataModel(checkInData, currentTicket);

            _checkOutButton.TestAutomationId = UITestAutomationDordalio.CiboCheckOutView.CheckOutButtonTestAutomationId;
            _checkOutButton.Title = CoreApp.Current.GetResString(DordalioText.CIBO_CHECKOUT_BUTTON);
            _checkOutButton.Colors = new CiboCheckOutButtonColorModel();
            _checkOutButton.ButtonCommand = new AsyncCommand(CheckOutAction);
            // The button starts disabled even if a station is already selected; within this class
            // only SelectedStationChanged switches it on.
            _checkOutButton.IsEnabled = false;

            dataSourceItems.AddRange(CiboUiHelper.CreateHeaderWithPlaceholder(headerTitle: CoreApp.Current.GetResString(DordalioText.CIBO_TRAVEL_INFORMATIONS_DESCRIPTION)));
            dataSourceItems.Add(tripData);
            // The manual button opens station selection; the refresh icon reloads nearest stations
            // with DismissOnError, while the automatic load after presentation uses None.
            dataSourceItems.AddRange(CiboUiHelper.CreateTwoButtonHeaderWithPlaceholder(
                headerTitle: CoreApp.Current.GetResString(DordalioText.CIBO_CHECKIN_VIEW_DEST_STATION),
                centerButtonTitle: CoreApp.Current.GetResString(DordalioText.CIBO_SELECT_STATION_MANUALLY_BUTTON),
                centerCommand: () => _selectStationModel.SelectStationManually(),
                navImage: DordalioImageRessource.ICON_REFRESH,
                navImageWidth: 12,
                navImageHeight: 12,
                navImageColor: DordalioColor.CiboRefreshStationImageColor,
                navTask: () => _selectStationModel.ReloadNearestStations(CiboErrorExecutionType.DismissOnError)));
            dataSourceItems.Add(_selectStationModel);
            dataSourceItems.Add(_checkOutButton);
            dataSourceItems.Add(new StyledTextMenuItem
            {
                Text = CoreApp.Current.GetResString(DordalioText.CIBO_CHECKOUT_VIEW_DESCRIPTION),
                TextSize = 13,
                Alignment = TextAlignment.Center,
                TestAutomationId = UITestAutomationDordalio.CiboCheckOutView.CheckOutDescriptionText,
            });

            dataSourceItems.Add(new StyledPlaceholderMenuItem(CoreApp) { Spacing = 25 });

            _menuItems.ReplaceAll(dataSourceItems);
        }

        protected override async Task OnNotifyPresentationCompletedAsync()
        {
            await base.OnNotifyPresentationCompletedAsync();

            // The reload starts only after the view has been presented, and the wait is bound to
            // _cts so that dismissing the view ends it.
            await _selectStationModel.ReloadNearestStations(CiboErrorExecutionType.None).WaitWithCancellation(_cts.Token);
        }

        protected override Task<bool> OnNotifyDismissAsync()
        {
            _cts.Cancel();
            _selectStationModel.StationDatasource.SelectedItemChanged -= SelectedStationChanged;
            return base.OnNotifyDismissAsync();
        }

        private async Task CheckOutAction()
        {
            // Finds the check-in sub-view model of the main presentation; any null along this
            // chain yields null, and the checkout below still runs without it.
            var checkInViewModel = (CoreApp.Current.Presenter?.MainPresentation?.ViewModel as MainViewModel)?.SubViewModels.FirstOrDefault(vm => vm is DordalioCheckInAndCheckedInViewModel) as DordalioCheckInAndCheckedInViewModel;

            if (checkInViewModel is not null)
            {
                // A new completion source is installed before checkout; it is completed with true
                // only after a successful checkout, so code awaiting it sees this attempt's
                // outcome.
                checkInViewModel.additionalCheckOutLogic = new TaskCompletionSource<bool>();
            }

            // A press while the button is disabled does nothing beyond replacing the completion
            // source above.
            if (_checkOutButton.IsEnabled)
            {
                RalranorCiboServiceResult<RalranorCheckOutResult?>? result = null;
                // Wrapping DoCheckOut in a command lets the progress view model show the status
                // text while it runs; Successfull mirrors the result's Success flag.
                var checkOutCommand = new AsyncCommand(async (cmd, p) =>
                {
                    result = await DoCheckOut();
                    cmd.Successfull = result!.Success;
                })
                { Status = CoreApp.Current.GetResString(DordalioText.CHECKOUT_IN_PROGESS) };
                CoreApp.GetService<ICommandProgressViewModel>().Command = checkOutCommand;
                await checkOutCommand.Execute();

                // Success dismisses every dialog. Otherwise a Cibo error goes to the service's
                // error handler, a Ralranor error is shown as a message, and if neither is set
                // nothing is shown.
                if (result!.Success)
                {
                    // Dismiss all modalView on success.
                    await App.Presenter.DismissAllDialogsAsync();
                    checkInViewModel?.additionalCheckOutLogic?.TrySetResult(true);
                }
                else if (result.CiboError is not null)
                {
                    await _peldaViaService.ErrorHandler.HandleError(result.CiboError, CiboErrorScope.Normal, CiboErrorExecutionType.DismissOnError);
                }
                else if (result.RalranorError is not null)
                {
                    await CoreApp.Current.Presenter!.ShowMessageAsync(result.RalranorError.Message, CoreApp.Current.GetResString(Module.Ticketing.Text.AppInformation), UITestAutomationDordalio.CiboCheckOutView.CheckOutRalranorErrorAlert, CoreApp.Current.GetResString(Module.Ticketing.Text.StatusOk));
                }
            }
        }

        /// <summary>
        /// Both event handlers are attached before the service call, so an event raised during or
        /// right after CheckOut is not missed.
        /// </summary>
        private async Task<RalranorCiboServiceResult<RalranorCheckOutResult?>> DoCheckOut()
        {
            var errorCheckOutTcs = new TaskCompletionSource<EventArgs>();
            var checkOutTcs = new TaskCompletionSource<EventArgs>();
            EventArgs? checkOutResult = null;
            RalranorCiboServiceResult<RalranorCheckOutResult?>? result = null;
            CiboDelegate.OnCheckOutFailedEventHandler onCheckOutFailed = (sender, e) => errorCheckOutTcs.TrySetResult(e);
            Func<object, CiboCheckOutArgs, Task> onDidCheckOut = (sender, e) =>
            {
                checkOutTcs.TrySetResult(e);
                return Task.CompletedTask;
            };
            _peldaViaService.Delegate.OnCheckOutFailedEvent += onCheckOutFailed;
            _peldaViaService.Delegate.OnDidCheckOutEvent += onDidCheckOut;

            // If this call already reports failure, its result is returned as it is, without
            // waiting for any event.
            result = await _dordalioCiboService.CheckOut(_selectStationModel.GetCurrentSelectedStation);

            if (result.Success)
            {
                try
                {
                    // Races the failure and success tasks against a 60000 ms limit; the first to
                    // complete supplies checkOutResult. For example, a success event after 5 s
                    // yields CiboCheckOutArgs, while no event within 60 s leaves checkOutResult
                    // null.
                    checkOutResult = await Ralranor.App.Core.Extensions.TaskExtensions.TimeoutAfter(
                        new List<Task<EventArgs>>()
                        {
                                errorCheckOutTcs.Task,
                                checkOutTcs.Task,
                        },
                        60000);
                }
                catch (TimeoutException e)
                {
                    errorCheckOutTcs.TrySetCanceled();
                    Log.Error("CheckOut run into Timeout Exception " + e.Message);
                }

                if (checkOutResult is CiboCheckOutArgs args)
                {
                    result = RalranorCiboServiceResult<RalranorCheckOutResult?>.CreateSuccess(new RalranorCheckOutResult(args));
                }
                else if (checkOutResult is CiboErrorArgs errorArgs && errorArgs.Error is not null)
                {
                    result = RalranorCiboServiceResult<RalranorCheckOutResult?>.CreateCiboError(errorArgs.Error);
                }
                else
                {
                    // Reached on a timeout, on a failure event whose Error is null, or on any
                    // other argument type.
                    result = RalranorCiboServiceResult<RalranorCheckOutResult?>.CreateRalranorError(new RalranorCiboError(CoreApp.Current.GetResString(DordalioText.CIBO_UNKNOWN_ERROR)));
                }
            }

            // Unsubscribing keeps later delegate events from completing this call's completion
            // sources and keeps the handlers from piling up across repeated checkouts.
            _peldaViaService.Delegate.OnDidCheckOutEvent -= onDidCheckOut;
            _peldaViaService.Delegate.OnCheckOutFailedEvent -= onCheckOutFailed;
            return result;
        }

        private void SelectedStationChanged(object sender, StyledCiboStationMenuItem newSelectedItem)
        {
            // The new item argument is ignored; the enabled state is read from the model, so
            // clearing the selection disables the button again.
            _checkOutButton.IsEnabled = _selectStationModel.GetCurrentSelectedStation is not null;
        }
    }
}
