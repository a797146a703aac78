/*
 * A test menu screen lists headers, spacers and buttons, and each button runs a private method
 * through an AsyncCommand. Most of these methods build a dialog view model or overlay from
 * hard-coded values and show it through App.Presenter.PresentDialogAsync. The notification button
 * hands a fixed notification to the PeldaVia service delegate. DordalioCheckedInDataSource is a
 * List<MenuItem> that Setup fills from a check-in and a ticket. Reset empties it again, and
 * Dispose releases its trip counter model, so Reset has to run between two Setup calls or the
 * items are appended twice.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Ralranor.App.Common.Extensions;
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Common.Models;
using Ralranor.App.Common.Theme;
using Ralranor.App.Core;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Collections;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.Storage.DataSources;
using Ralranor.App.PeldaVia.Contracts;
using Ralranor.App.PeldaVia.Models;
using Ralranor.App.Module.Ticketing.Contracts;
using Ralranor.App.Module.Ticketing.Models;
using Ralranor.App.Dordalio.Models.CiboModels;
using Ralranor.App.Dordalio.Utilities;
using Ralranor.App.Dordalio.ViewModels.CiboViewModels.Overlays;
using System;

namespace Ralranor.App.Dordalio.ViewModels.CiboViewModels
{
    /// <summary>
    /// Menu view model whose base class is built from the ICoreApp resolved from the app context
    /// passed in. The base shows the MenuItems data source and uses BackImage and BackCommand for
    /// navigation.
    /// </summary>
    public class TestViewModel : MenuViewModel
    {
        /// <summary>
        /// Reads CoreApp.Current on each access instead of keeping the constructor's app argument.
        /// Every opener method and BackCommand present and dismiss through this property.
        /// </summary>
        protected IAppContext App => CoreApp.Current;
        private readonly IPeldaViaService _ciboService;
        /// <summary>
        /// Not readonly, but the only assignment is in the constructor. SendNotification uses it to
        /// grant the notification permission before raising the notification.
        /// </summary>
        private IPermissionHelper _permissionHelper;

        public TestViewModel(IAppContext app)
            : base(app.Resolve<ICoreApp>())
        {
            // The permission helper comes from a CoreApp service lookup, while the PeldaVia
            // service is resolved from the app context parameter two lines below.
            _permissionHelper = CoreApp.GetService<IPermissionHelper>();
            Title = "Test View";
            _ciboService = app.Resolve<IPeldaViaService>();

            // The data source below is created from this list. Items stay in the order shown: each
            // header is followed by the buttons that belong to it.
            ObservableList<MenuItem> items = new ObservableList<MenuItem>()
            {
                new StyledHeaderMenuItem{Title="Check Out Complete Test", TextSize = 12},
                new CiboCheckOutCompleteModel(),
                new CiboPriceListingModel(CiboCheckOutData.DoCopy(string.Empty, 0, null, null, string.Empty, string.Empty, 2.4, 0, 0)),
                new CiboContactModel(),
                new StyledHeaderMenuItem{Title="Notification Test", TextSize = 12},
                new StyledButtonMenuItem(CoreApp){Title="Send test notification", ButtonCommand = new AsyncCommand(()=>SendNotification())},
                new StyledPlaceholderMenuItem(CoreApp){Spacing = 5.0f},
                new StyledHeaderMenuItem{Title="View Test", TextSize = 12},
                new StyledPlaceholderMenuItem(CoreApp){Spacing = 5.0f},
                new StyledButtonMenuItem(CoreApp){Title = "CheckIn View", ButtonCommand = new AsyncCommand(()=>OpenCheckInView())},
                new StyledButtonMenuItem(CoreApp){Title = "Check Out View", ButtonCommand = new AsyncCommand(()=>OpenCheckOutVm())},
                new StyledButtonMenuItem(CoreApp){Title = "CheckOut Result View", ButtonCommand = new AsyncCommand(()=>OpenCheckOutResultVm())},
                new StyledPlaceholderMenuItem(CoreApp){Spacing = 5.0f},
                new StyledHeaderMenuItem{Title="Overlay Test", TextSize = 12},
                new StyledPlaceholderMenuItem(CoreApp){Spacing = 5.0f},
                new StyledButtonMenuItem(CoreApp){Title = "Location Overlay", ButtonCommand = new AsyncCommand(()=>OpenSettingsOverlay(PermissionOverlayType.Location))},
                new StyledButtonMenuItem(CoreApp){Title = "Bluetooth Overlay", ButtonCommand = new AsyncCommand(()=>OpenSettingsOverlay(PermissionOverlayType.Bluetooth))},
                new StyledButtonMenuItem(CoreApp){Title = "Notifications Overlay", ButtonCommand = new AsyncCommand(()=>OpenSettingsOverlay(PermissionOverlayType.Notification))},
                new StyledButtonMenuItem(CoreApp){Title = "Pseudonymous Overlay", ButtonCommand = new AsyncCommand(()=>OpenPseudonymousOverlay())},
                new StyledButtonMenuItem(CoreApp){Title = "Enquiry Overlay", ButtonCommand = new AsyncCommand(()=>OpenEnquiryOverlay())},
                new StyledButtonMenuItem(CoreApp){Title = "Empty Overlay", ButtonCommand = new AsyncCommand(()=>OpenTestOverlay(TestOverlayType.Empty))},
                new StyledButtonMenuItem(CoreApp){Title = "Large Header Text Overlay", ButtonCommand = new AsyncCommand(()=>OpenTestOverlay( TestOverlayType.LargeHeaderText))},
                new StyledButtonMenuItem(CoreApp){Title = "Large Detail Text Overlay", ButtonCommand = new AsyncCommand(()=>OpenTestOverlay(TestOverlayType.LargeDetailText))},
                new StyledButtonMenuItem(CoreApp){Title = "Large Header And Detail Text Overlay", ButtonCommand = new AsyncCommand(()=>OpenTestOverlay(TestOverlayType.LargeHeaderAndDetailText))},
                new StyledButtonMenuItem(CoreApp){Title = "No Datasource Overlay", ButtonCommand = new AsyncCommand(()=>OpenTestOverlay(TestOverlayType.NoDatasource))},
                new StyledButtonMenuItem(CoreApp){Title = "Large Header, Detail, Datasource Overlay", ButtonCommand = new AsyncCommand(()=>OpenTestOverlay(TestOverlayType.LargeHeaderDetailAndDatasource))},
            };
            // Wraps the list in an in-memory data source. The items keep the order in which they
            // were listed, so the headers and spacers stay in place around their buttons.
            MenuItems = new InMemoryDataSource<MenuItem>(items);
            BackImage = CommonImageRessource.ICON_NAV_BACK;
            // Dismisses this instance as a dialog. ConfigureAwait(true) resumes on the captured
            // context, the same as in the opener methods.
            BackCommand = new AsyncCommand(async () => await App.Presenter.DismissDialogAsync(this).ConfigureAwait(true));
        }
        private async Task SendNotification()
        {
            // The permission grant is awaited before the notification is built and passed on.
            await _permissionHelper.GrantPermission(Permission.Notification, RequestState.Granted);
            // Builds one notification with a single action through DoCopy and hands it to the
            // service delegate's OnDisplayNotification. That call is not awaited, so the method
            // completes right after it.
            _ciboService.Delegate.OnDisplayNotification(CiboNotification.DoCopy(16, "textete", false, null, 1000, 5, new List<CiboNotificationAction>{CiboNotificationAction.DoCopy("titltitlt", 0)}));
        }
        private async Task OpenEnquiryOverlay()
        {
            // The overlay is built with null as its second constructor argument.
            CiboEnquiryDecisionOverlay overlay = new CiboEnquiryDecisionOverlay(App, null);
            await App.Presenter.PresentDialogAsync(overlay).ConfigureAwait(true);
        }
        private async Task OpenPseudonymousOverlay()
        {
            CiboPseudonymousUserOverlay overlay = new CiboPseudonymousUserOverlay(App);
            await App.Presenter.PresentDialogAsync(overlay).ConfigureAwait(true);
        }
        /// <summary>
        /// Shared by three buttons. The PermissionOverlayType each button passes (Location,
        /// Bluetooth or Notification) is forwarded unchanged to the overlay.
        /// </summary>
        private async Task OpenSettingsOverlay(PermissionOverlayType type)
        {
            CiboSystemPermissionOverlay overlay = new CiboSystemPermissionOverlay(App, type);
            await App.Presenter.PresentDialogAsync(overlay).ConfigureAwait(true);
        }
        /// <summary>
        /// Shared by six buttons. Each passes a different TestOverlayType, which the overlay
        /// receives as is.
        /// </summary>
        private async Task OpenTestOverlay(TestOverlayType type)
        {
            CiboTestOverlay viewModel = new CiboTestOverlay(App, type);
            await App.Presenter.PresentDialogAsync(viewModel).ConfigureAwait(true);
        }
        private async Task OpenCheckInView()
        {
            // Passes false as the second constructor argument.
            DordalioCheckInAndCheckedInViewModel vm = new DordalioCheckInAndCheckedInViewModel(App, false);
            await App.Presenter.PresentDialogAsync(vm).ConfigureAwait(true);
        }
        private async Task OpenCheckOutResultVm()
        {
            // This single stop serves as the check-in stop and as both stops of the check-out data
            // below.
            CiboStop startStop = CiboStop.DoCopy("Test", "de:123", 100, null, null);
            CiboCheckInData checkIn = CiboCheckInData.DoCopy(startStop, 1, 2, 3, 4, true, null, null);
            // Check-out data with an id string, two equal stops, empty strings and the numbers 12,
            // 1 and 0 as the last three arguments.
            CiboCheckOutData checkOutData = CiboCheckOutData.DoCopy("12345", 0, startStop, startStop, "", "", 12, 1, 0);
            // The fixed string in png becomes the first argument of the ticket on the next line.
            // OpenCheckOutVm passes the same literal inline.
            string png = "iVBORw0KGgoAAAANSUhEUgAAAEcAAABHAQMAAABvfshcAAAAAXNSR0IArs4c6QAAAARnQU1BAACxjwv8YQUAAAAGUExURQAAAP///6XZn90AAAAJcEhZcwAADsMAAA7DAcdvqGQAAAK9SURBVCjPTc77MxMAAAfwr0cqXOi8cp6pXZNX4pJXUYkK8zpa5JFLibWQS02Haod0NPPKI6eU1jqP6Wrk2d2Oku6MbF6j5Zw8pk2snOmn7nz+gg/MmMOkI236dmHQSn0UcV+ihhgEsvTiN4a0HQzA+g9DNhx+557BdD76uwmfvljWi05hMj8lufDheKI9vKw0khNJfu3duMFMi46wqX5JwtKFzJfsFo3y7xg5KhQ1mUjfOmL/cgGR3uRZ8RNy3t/zkWuknCGYe+4izAmVeGfgeC909wiFkWqMuvWEvhqP/DIeBCYOo+HiwvFVSEyvvRjY2d3LxnCGg5lU21VI2/Iz1Csq06Fx/b9hlm4ums+0DY7Giiqf474kzzDFdIml248Zn4m9UNRSve3jMyrdYLHN4jfB2SeZAjePpud6yuVRNNTOnJTRVbw8lyBgmXllDI7JVpHo1FUII97FfjjHPz272RHMY+JAyAMGcuMuLaFF0EhWFI/XMPBqu21zdpZ1uCrWA1vUWxvSY8hbfvrE5dutre8DgsBTPeiQzYmNvAKO9l2y4kMIlYp8yyQGsqemdoDbEei6yW30vwWitaQM2+v+XMahokjNx2mcczRMBbGTiGJvcQ0O25rUpAm4ZCYWhDNTfS2+inxQme0sUbSwqhL0q/dtFuiURWUIZArdpsowmRxsakP0nLFSRQ/WPuu0RWmSFqhbfp0mxsc6963wqlFQ9MYA5CSyP8ZiVh2rHsvjnCH+KNbuOTstzAH5uK51eTNt0g0nJPPEbKXrFRQYWj2xay+vnjUDhV5v6jsw507HemZ6rCy8wtIQtn6v5Q++nk7swh11qWSCEc6fhCTmdB5BmvssD6sbxa3SqpHSQWSOqHC7jReV2Aittle+OdqR9W7LL6VLl85J479wglpAvBahJCGPBZfeqoDSX0Yil380A03U3PSyUQAAAABJRU5ErkJggg==";
            CiboTicket ticket = CiboTicket.DoCopy(png, "12345678", string.Empty, string.Empty, "Jane Doe", string.Empty, string.Empty, string.Empty, new string[0]);
            // The view model takes the check-in, check-out data and ticket built above, with null
            // as its last argument.
            var vm = new DordalioCiboCheckOutResultViewModel(App, checkIn, checkOutData, ticket, null);
            await App.Presenter.PresentDialogAsync(vm).ConfigureAwait(true);
        }
        private async Task OpenCheckOutVm()
        {
            // Builds the same stop and check-in as OpenCheckOutResultVm, but no check-out data,
            // because this view model receives only the check-in and ticket.
            CiboStop startStop = CiboStop.DoCopy("Test", "de:123", 100, null, null);
            CiboCheckInData checkIn = CiboCheckInData.DoCopy(startStop, 1, 2, 3, 4, true, null, null);
            CiboTicket ticket = CiboTicket.DoCopy("iVBORw0KGgoAAAANSUhEUgAAAEcAAABHAQMAAABvfshcAAAAAXNSR0IArs4c6QAAAARnQU1BAACxjwv8YQUAAAAGUExURQAAAP///6XZn90AAAAJcEhZcwAADsMAAA7DAcdvqGQAAAK9SURBVCjPTc77MxMAAAfwr0cqXOi8cp6pXZNX4pJXUYkK8zpa5JFLibWQS02Haod0NPPKI6eU1jqP6Wrk2d2Oku6MbF6j5Zw8pk2snOmn7nz+gg/MmMOkI236dmHQSn0UcV+ihhgEsvTiN4a0HQzA+g9DNhx+557BdD76uwmfvljWi05hMj8lufDheKI9vKw0khNJfu3duMFMi46wqX5JwtKFzJfsFo3y7xg5KhQ1mUjfOmL/cgGR3uRZ8RNy3t/zkWuknCGYe+4izAmVeGfgeC909wiFkWqMuvWEvhqP/DIeBCYOo+HiwvFVSEyvvRjY2d3LxnCGg5lU21VI2/Iz1Csq06Fx/b9hlm4ums+0DY7Giiqf474kzzDFdIml248Zn4m9UNRSve3jMyrdYLHN4jfB2SeZAjePpud6yuVRNNTOnJTRVbw8lyBgmXllDI7JVpHo1FUII97FfjjHPz272RHMY+JAyAMGcuMuLaFF0EhWFI/XMPBqu21zdpZ1uCrWA1vUWxvSY8hbfvrE5dutre8DgsBTPeiQzYmNvAKO9l2y4kMIlYp8yyQGsqemdoDbEei6yW30vwWitaQM2+v+XMahokjNx2mcczRMBbGTiGJvcQ0O25rUpAm4ZCYWhDNTfS2+inxQme0sUbSwqhL0q/dtFuiURWUIZArdpsowmRxsakP0nLFSRQ/WPuu0RWmSFqhbfp0mxsc6963wqlFQ9MYA5CSyP8ZiVh2rHsvjnCH+KNbuOTstzAH5uK51eTNt0g0nJPPEbKXrFRQYWj2xay+vnjUDhV5v6jsw507HemZ6rCy8wtIQtn6v5Q++nk7swh11qWSCEc6fhCTmdB5BmvssD6sbxa3SqpHSQWSOqHC7jReV2Aittle+OdqR9W7LL6VLl85J479wglpAvBahJCGPBZfeqoDSX0Yil380A03U3PSyUQAAAABJRU5ErkJggg==", "12345678", string.Empty, string.Empty, "Jane Doe", string.Empty, string.Empty, string.Empty, new string[0]);
            DordalioCiboCheckOutViewModel vm = new DordalioCiboCheckOutViewModel(App, null);
            // Runs before PresentDialogAsync, so the view model's data is set before the dialog is
            // shown.
            vm.SetupDatasource(checkIn, ticket);
            await App.Presenter.PresentDialogAsync(vm).ConfigureAwait(true);
        }
        protected override async Task OnNotifyPresentationCompletedAsync()
        {
            // Forwards to the base implementation only and adds no behaviour of its own.
            await base.OnNotifyPresentationCompletedAsync().ConfigureAwait(continueOnCapturedContext: true);
        }
    }
    /// <summary>
    /// The menu list for a checked-in trip. The list itself holds the items, and the class adds the
    /// header groups, the current ticket and disposal of the counter model.
    /// </summary>
    public sealed class DordalioCheckedInDataSource : List<MenuItem>, IDisposable
    {
        /// <summary>
        /// Both header lists are built once in the constructor, and every Setup adds these same
        /// item instances again after a Reset.
        /// </summary>
        private readonly List<MenuItem> _travelHeader;
        private readonly List<MenuItem> _ticketHeader;
        /// <summary>
        /// Kept as a field because it is the only item this class disposes, in both Reset and
        /// Dispose.
        /// </summary>
        private CiboTripCounterModel _counter;

        private bool _isDisposed;
        public DordalioCheckedInDataSource()
        {
            // Each header text is a resource string looked up through the IAppContext resolved
            // from CoreApp. CiboUiHelper.CreateHeaderWithPlaceholder turns it into a list of
            // items.
            _travelHeader = CiboUiHelper.CreateHeaderWithPlaceholder(CoreApp.Resolve<IAppContext>().GetResString(DordalioText.CIBO_TRAVEL_INFORMATIONS_DESCRIPTION));
            _ticketHeader = CiboUiHelper.CreateHeaderWithPlaceholder(CoreApp.Resolve<IAppContext>().GetResString(DordalioText.CIBO_TICKET_DESCRIPTION));
        }
        public CiboTicket CurrentTicket { get; private set; }
        /// <summary>
        /// Appends in a fixed order: travel header items, counter, trip data, ticket header items,
        /// ticket model, then a 25-point spacer. It does not clear first, so calling it on a filled
        /// list appends a second copy.
        /// </summary>
        public void Setup(CiboCheckInData checkInData, CiboTicket ticket)
        {
            CiboTripDataModel tripDataModel = new CiboTripDataModel(checkInData, ticket);
            CiboTicketModel ticketModel = new CiboTicketModel(ticket);
            // Assigning here replaces any earlier counter reference. Reset is where the earlier
            // counter is disposed.
            _counter = new CiboTripCounterModel(ticket);
            CurrentTicket = ticket;
            AddRange(_travelHeader);
            Add(_counter);
            Add(tripDataModel);
            AddRange(_ticketHeader);
            Add(ticketModel);
            Add(new StyledPlaceholderMenuItem(CoreApp.Resolve<ICoreApp>()) { Spacing = 25 });
        }
        /// <summary>
        /// Returns the data source to the state it had before Setup. The header lists are kept, so
        /// Setup can run again afterwards.
        /// </summary>
        public void Reset()
        {
            // The null-conditional call lets Reset run before any Setup, or twice in a row,
            // without error.
            _counter?.Dispose();
            _counter = null;
            CurrentTicket = null;
            Clear();
        }

        /// <summary>
        /// Passes true into the private overload, which is its only caller.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }
        /// <summary>
        /// Disposes managed ressources
        /// </summary>
        /// <param name="isDisposing"></param>
        private void Dispose(bool isDisposing)
        {
            // The flag makes a second Dispose call do nothing, so the counter is disposed at most
            // once through this path.
            if (!_isDisposed)
            {
                // Always true here, because the public Dispose is the only caller.
                if (isDisposing)
                {
                    _counter?.Dispose();
                    _counter = null;
                }
                // Set even when isDisposing is false, so the guard above still blocks later calls.
                _isDisposed = true;
            }
        }
    }

}
