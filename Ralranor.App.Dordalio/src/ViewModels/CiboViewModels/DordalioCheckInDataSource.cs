/*
 * Builds the check-in form as a flat list of menu items: a passengers header, passenger steppers,
 * a first-class switch, the start station with its select and refresh header, the check-in button,
 * terms and privacy texts, and the pay method. The constructor resolves its services, subscribes
 * to pay-method and station changes, and builds the items once. Those two handlers keep the
 * check-in button enabled only while both a pay method and a station are set. The button runs
 * `CheckInAction`, which either shows a pseudonymous-user overlay or sends the form's values
 * through a progress command and then handles success or error. `Reset` readies the form for
 * reuse, and `Dispose` cancels a pending station reload and removes the handlers.
 */
namespace Ralranor.App.Dordalio.ViewModels.CiboViewModels
{
    using Ralranor.Api.Core.Extensions;
    using Ralranor.App.Core.Architecture;
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;
    using Ralranor.App.Common.Commands;
    using Ralranor.App.Common.Extensions;
    using Ralranor.App.Common.MenuItems;
    using Ralranor.App.Common.ViewModels;
    using Ralranor.App.Core;
    using Ralranor.App.Core.Architecture.Commands;
    using Ralranor.App.Core.Contracts;
    using Ralranor.App.Core.Extensions;
    using Ralranor.App.Core.Menus;
    using Ralranor.App.Core.Utilities;
    using Ralranor.App.PeldaVia.Contracts;
    using Ralranor.App.PeldaVia.Models;
    using Ralranor.App.PeldaVia.Utilities;
    using Ralranor.App.Module.Ticketing;
    using Ralranor.App.Module.Ticketing.Contracts;
    using Ralranor.App.Dordalio.Models.CiboModels;
    using Ralranor.App.Dordalio.Theme;
    using Ralranor.App.Dordalio.Utilities;
    using Ralranor.App.Dordalio.ViewModels.CiboViewModels.Overlays;
    using Ralranor.App.UITest.Shared.Dordalio;
    using Ralranor.TravelEnquiry.Models;
    using TicketingText = Ralranor.App.Module.Ticketing.Text;

    /// <summary>
    /// Provides the CiboCheck in DataSource.
    /// </summary>
    public sealed class DordalioCheckInDataSource : List<MenuItem>, IDisposable
    {
        #region Members

        /// <summary>
        /// All four services are resolved once, in the constructor.
        /// </summary>
        private readonly IRalranorCiboService _dordalioCiboService;
        private readonly IPeldaViaService _peldaViaService;
        private readonly ITicketingService _ticketingService;
        private readonly IPermissionHelper _permissionHelper;

        /// <summary>
        /// Replaced on each `ReloadStations` call, so `Dispose` cancels only the most recent
        /// reload.
        /// </summary>
        private CancellationTokenSource _cts;
        /// <summary>
        /// Makes a second `Dispose` call do nothing.
        /// </summary>
        private bool _isDisposed;

        /// <summary>
        /// Each of these items is created with the instance, added to the list by
        /// `SetupDatasource`, and read back by `CheckInAction` when building the check-in data.
        /// </summary>
        private readonly StyledFellowPassengersModel _fellowPassengersModel = new StyledFellowPassengersModel();
        private readonly StyledSwitchMenuItem _firstClassSwitch = new StyledSwitchMenuItem();
        private readonly StyledButtonMenuItem _checkInButton = new StyledButtonMenuItem(CoreApp.Resolve<ICoreApp>());
        private readonly DordalioCiboSelectStationModel _selectStationModel = new DordalioCiboSelectStationModel(true);
        private readonly CiboCheckInSelectPayMethodModel _selectPayMethodModel = new CiboCheckInSelectPayMethodModel();

        #endregion

        #region C'tors

        /// <summary>
        /// Initializes a new instance of the <see cref="DordalioCheckInDataSource"/> class.
        /// </summary>
        public DordalioCheckInDataSource()
        {
            _dordalioCiboService = CoreApp.Resolve<IRalranorCiboService>();
            _peldaViaService = CoreApp.Resolve<IPeldaViaService>();
            _ticketingService = CoreApp.Resolve<ITicketingService>();
            _permissionHelper = CoreApp.Resolve<IPermissionHelper>();

            // Both handlers recompute whether the check-in button is enabled; `Dispose` removes
            // them.
            _selectPayMethodModel.SelectedPayMethodChanged += SelectedPayMethodChanged;
            _selectStationModel.StationDatasource.SelectedItemChanged += SelectedStationChanged;

            // Adds the items to this list; the order of the calls inside is the top-to-bottom
            // order shown.
            SetupDatasource();
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Used to dispose this instance.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Resets this instance.
        /// </summary>
        public void Reset()
        {
            // Clears the passenger counts and the first-class switch and starts a nearest-station
            // reload without awaiting it.
            _fellowPassengersModel.Reset();
            ReloadStations().DoNotWait();
            _firstClassSwitch.State = false;
            // Disabled directly, not through `CheckForValidInputs`, so the button stays off until
            // the next pay-method or station change event.
            _checkInButton.IsEnabled = false;
        }

        /// <summary>
        /// Sets the start station.
        /// </summary>
        /// <param name="startLocation">The start location.</param>
        public void SetStartStation(TypedLocation startLocation)
        {
            // `startLocation` and its `Geo` are both dereferenced, so neither may be null; the
            // location's name, Ifopt and coordinates are copied into a stop, which is then
            // selected.
            var station = CiboStop.DoCopy(startLocation.Name, startLocation.Ifopt, 0, startLocation.Geo.Latitude, startLocation.Geo.Longitude);
            _selectStationModel.SelectStation(new StyledCiboStationMenuItem(station), true);
        }

        /// <summary>
        /// Reloads the stations.
        /// </summary>
        /// <returns>A task.</returns>
        public async Task ReloadStations()
        {
            // A fresh token source per call; only the latest one is kept for `Dispose` to cancel.
            _cts = new CancellationTokenSource();

            await _selectStationModel.ReloadNearestStations().WaitWithCancellation(_cts.Token);
        }
        #endregion

        #region Private methods

        /// <summary>
        /// `_isDisposed` is set even when `disposing` is false, but only the `disposing` branch
        /// cancels the reload, removes handlers and disposes the pay-method model.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!_isDisposed)
            {
                if (disposing)
                {
                    _cts?.Cancel();
                    _selectStationModel.StationDatasource.SelectedItemChanged -= SelectedStationChanged;
                    _selectPayMethodModel.SelectedPayMethodChanged -= SelectedPayMethodChanged;
                    _selectPayMethodModel.Dispose();
                }

                _isDisposed = true;
            }
        }

        private void SetupDatasource()
        {
            // First class switch
            _firstClassSwitch.TestAutomationId = UITestAutomationDordalio.CiboCheckInView.FirstClassSwitchTestAutomationId;
            _firstClassSwitch.SubTitle = CoreApp.Resolve<IAppContext>().GetResString(DordalioText.CIBO_CHECKIN_VIEW_FIRST_CLASS);
            _firstClassSwitch.Colors.BackgroundColor = DordalioColor.CiboFirstClassSwitchBackground;

            // Checkin button
            _checkInButton.TestAutomationId = UITestAutomationDordalio.CiboCheckInView.CheckInButtonTestAutomationId;
            _checkInButton.Title = CoreApp.Resolve<IAppContext>().GetResString(DordalioText.CIBO_CHECKIN_VIEW_CHECKIN_BUTTON);
            _checkInButton.ButtonCommand = new AsyncCommand(CheckInAction);
            // Starts disabled until `CheckForValidInputs` finds a pay method and a station.
            _checkInButton.IsEnabled = false;

            // Passengers & Subways
            AddRange(CiboUiHelper.CreateHeaderWithPlaceholder(
                CoreApp.Resolve<IAppContext>().GetResString(DordalioText.CIBO_CHECKIN_VIEW_PASSENGERS),
                null,
                null,
                null,
                null,
                null,
                true));
            Add(_fellowPassengersModel);
            Add(_firstClassSwitch);

            // StartStation
            AddRange(CiboUiHelper.CreateTwoButtonHeaderWithPlaceholder(
                CoreApp.Resolve<IAppContext>().GetResString(DordalioText.CIBO_CHECKIN_VIEW_START_STATION),
                CoreApp.Resolve<IAppContext>().GetResString(DordalioText.CIBO_SELECT_STATION_MANUALLY_BUTTON),
                () => { return _selectStationModel.SelectStationManually(); },
                DordalioImageRessource.ICON_REFRESH,
                12,
                12,
                DordalioColor.CiboRefreshStationImageColor,
                () => { return _selectStationModel.ReloadNearestStations(CiboErrorExecutionType.Silent); },
                false));
            Add(_selectStationModel);

            // Checkin button
            Add(_checkInButton);

            // Terms & Agb
            var termsAgbTextItem = new StyledTextMenuItem
            {
                TestAutomationId = UITestAutomationDordalio.CiboCheckInView.TermsTextTestAutomationId,
                Text = CoreApp.Resolve<IAppContext>().GetResString(DordalioText.CIBO_CHECKIN_VIEW_AGB_INFO),
                HasHtmlContent = true,
                TextSize = CoreApp.Resolve<IPlatformService>().GetPlatform() == Platform.IOS ? 15 : 12,
                Alignment = Ralranor.App.Core.Menus.TextAlignment.Center,
                ClickCommand = new Ralranor.App.Core.Architecture.Commands.AsyncCommand(OpenTermsAndConditions)
        };
            // HTML text, 15 points on iOS and 12 elsewhere; tapping it opens the terms through
            // `ITermsHelper`.
            Add(termsAgbTextItem);

            var privacyPolicyTextItem = new StyledTextMenuItem
            {
                TestAutomationId = UITestAutomationDordalio.CiboCheckInView.DataProtectionTextTestAutomationId,
                Text = CoreApp.Resolve<IAppContext>().GetResString(DordalioText.CIBO_CHECKIN_VIEW_PRIVACY_POLICY_INFO),
                HasHtmlContent = true,
                TextSize = CoreApp.Resolve<IPlatformService>().GetPlatform() == Platform.IOS ? 15 : 12,
                Alignment = Ralranor.App.Core.Menus.TextAlignment.Center,
                ClickCommand = new Ralranor.App.Core.Architecture.Commands.AsyncCommand(OpenPrivacyPolicy)
            };
            // Same layout as the terms text; tapping it opens the data-protection page.
            Add(privacyPolicyTextItem);


            // Placeholder
            Add(new StyledPlaceholderMenuItem(CoreApp.Resolve<ICoreApp>()) { Spacing = 10 });

            // PayMethod
            AddRange(CiboUiHelper.CreateHeaderWithPlaceholder(
                CoreApp.Resolve<IAppContext>().GetResString(DordalioText.CIBO_CHECKIN_VIEW_PAYMETHOD_HEADER),
                null,
                null,
                null,
                null,
                null,
                false));
            // Its selection changes feed `CheckForValidInputs` through `SelectedPayMethodChanged`.
            Add(_selectPayMethodModel);

            // Placeholder
            Add(new StyledPlaceholderMenuItem(CoreApp.Resolve<ICoreApp>()) { Spacing = 25 });
        }

        private async Task OpenPrivacyPolicy()
        {
            await CoreApp.Resolve<ITermsHelper>().OpenDataProtectionCommand();
        }

        private async Task OpenTermsAndConditions()
        {
            await CoreApp.Resolve<ITermsHelper>().OpenTermsCommand();
        }

        /// <summary>
        /// Runs as the button's command; the `IsEnabled` check keeps it from doing anything while
        /// the form is incomplete.
        /// </summary>
        private async Task CheckInAction()
        {
            if (_checkInButton.IsEnabled)
            {
                // A pseudonymous session gets an overlay and no check-in; a null session counts as
                // not pseudonymous.
                if (_ticketingService.Session?.IsPseudonymous ?? false)
                {
                    var overlay = new CiboPseudonymousUserOverlay(CoreApp.Resolve<IAppContext>());
                    await CoreApp.Resolve<IAppContext>().Presenter.PresentDialogAsync(overlay);
                }
                else
                {
                    // The result is assigned inside the command body. If that body returns early
                    // before the check-in call, the result is still null after Execute and nothing
                    // more is done.
                    RalranorCiboServiceResult<CiboCheckInData> result = null;

                    AsyncCommand command = new AsyncCommand(
                        async (cmd, p) =>
                        {
                            int adults;
                            int children;
                            int bikes;

                            try
                            {
                                // Stepper values are converted to `int`; a value too large for
                                // `int` ends the body, leaving `result` null.
                                adults = Convert.ToInt32(_fellowPassengersModel.AdultsStepper.Value);
                                children = Convert.ToInt32(_fellowPassengersModel.ChildrenStepper.Value);
                                bikes = Convert.ToInt32(_fellowPassengersModel.BicycleStepper.Value);
                            }
                            catch (OverflowException)
                            {
                                return;
                            }

                            // Built from the selected station, the passenger and bicycle counts
                            // and the first-class switch state.
                            var data = CiboCheckInData.DoCopy(
                                _selectStationModel.GetCurrentSelectedStation,
                                adults,
                                children, 0,
                                bikes,
                                _firstClassSwitch.State);

                            // `CurrentPayMethod` is dereferenced here; the button is only enabled
                            // while `HasPayMethod` is true.
                            data.PayMethod = _selectPayMethodModel.CurrentPayMethod.WebApiPayMethod;

                            // `cmd` is passed through to the service, and `Successfull` is set
                            // from the result on the same command.
                            result = await _dordalioCiboService.CheckIn(data, cmd);
                            cmd.Successfull = result.Success;
                        });

                    // The command gets a status text and is handed to the progress view model
                    // before it runs.
                    command.Status = CoreApp.Resolve<IAppContext>().GetResString(TicketingText.CIBO_CHECKIN_COMMAND_VM);
                    var cmdVm = CoreApp.Resolve<ICommandProgressViewModel>();
                    cmdVm.Command = command;
                    cmdVm.RedirectExternal = true;

                    await command.Execute();

                    if (result == null)
                    {
                        return;
                    }

                    // On success, notification permission is requested, and a refusal shows the
                    // permission decision overlay. On failure, a Cibo error takes precedence over
                    // a Ralranor error, and a failure with neither error shows nothing.
                    if (result.Success)
                    {
                        var hasPermission = await _permissionHelper.GrantPermission(Permission.Notification);

                        if (!hasPermission.PermissionGranted)
                        {
                            await CoreApp.Resolve<CiboSystemPermissionsHelper>()
                                .DisplayCiboPermissionDecisionOverlay(PermissionOverlayType.Notification);
                        }
                    }
                    else if (result.CiboError != null)
                    {
                        // Passed to the PeldaVia error handler with the check-in scope and silent
                        // execution.
                        await _peldaViaService.ErrorHandler.HandleError(
                            result.CiboError,
                            CiboErrorScope.CiboCheckIn,
                            CiboErrorExecutionType.Silent);
                    }
                    else if (result.RalranorError != null)
                    {
                        // Shows the error's message in an alert with a failure title and an OK
                        // button.
                        await CoreApp.Resolve<IAppContext>().Presenter.ShowMessageAsync(
                            result.RalranorError.Message,
                            CoreApp.Resolve<IAppContext>().GetResString(TicketingText.FAIL),
                            UITestAutomationDordalio.CiboCheckInView.CheckInRalranorErrorAlert,
                            CoreApp.Resolve<IAppContext>().GetResString(TicketingText.OK));
                    }
                }
            }
        }

        #endregion

        #region Notifications

        /// <summary>
        /// Both change handlers ignore their arguments and only recompute the button state.
        /// </summary>
        private void SelectedPayMethodChanged(object sender, EventArgs e)
        {
            CheckForValidInputs();
        }

        private void SelectedStationChanged(object sender, StyledCiboStationMenuItem newSelectedItem)
        {
            CheckForValidInputs();
        }

        private void CheckForValidInputs()
        {
            // A pay method with no station gives false; a pay method with a selected station gives
            // true.
            _checkInButton.IsEnabled = _selectPayMethodModel.HasPayMethod && (_selectStationModel.GetCurrentSelectedStation != null);
        }

        #endregion
    }
}
