/*
 * Shows one ticket full screen with an analog clock, refreshed every second while the screen is
 * presented and the app is active. A System.Timers.Timer raises Elapsed on a thread-pool thread,
 * so OnTimerElapsed hands the work to the UI thread. There UpdateClockModel pauses the timer,
 * updates the ticket and clock colours, restarts the timer and starts an expiry check. That check
 * dismisses the screen once the ticket is expired and the screen is on top. App state changes
 * switch the timer on or off. TicketModel must be set before the first tick, since each tick
 * dereferences it.
 */
using Ralranor.Api.Core.Extensions;
using Ralranor.App.Common.Theme;
using Ralranor.App.Common.Wallet;
using Ralranor.App.Common.Wallet.TicketSecurityFeatures;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.BaseTypes;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Module.TicketingApp;
using Ralranor.App.Module.TicketingApp.ProductService;
using Ralranor.App.UITest.Shared;
using System.Threading.Tasks;
using System.Timers;

namespace Ralranor.App.Common.ViewModels
{
    public class FullScreenTicketViewModel : ViewModel, IFullScreenTicketViewModel
    {
        #region fields

        private readonly Timer _timer;
        private TicketItemModel _ticketModel;

        #endregion

        public IImage BackImage { get; set; } = CommonImageRessource.ICON_NAV_BACK;

        public FullScreenTicketViewModel(ICoreApp coreApp)
            : base(coreApp)
        {
            // Ticks every 1000 ms. It is not started here; OnNotifyPresentationCompletedAsync
            // enables it.
            _timer = new Timer(1000) { AutoReset = true };

            BackCommand = new AsyncCommand(async () =>
            {
                await Presenter.DismissDialogAsync(this);
            });

            _timer.Elapsed += (sender, args) =>
            {
                OnTimerElapsed();
            };

            // The handler is attached to the lifecycle service and is detached on dismissal.
            CoreApp.GetService<IAppLifecycleService>().AppStateChanged += OnAppStateChanged;
        }

        private void OnAppStateChanged(object sender, AppStateChangedEventArgs args)
        {
            AppStateChangedHandler(args);
        }

        public AnalogClockModel ModelClock { get; private set; }

        public TicketItemModel TicketModel
        {
            get => _ticketModel;
            set
            {
                _ticketModel = value;
                // The value must be non-null; the title comes from its layout data.
                Title = CoreApp.GetService<ITicketItemHelper>().GetProductNameString(value.WalletItem.LayoutData);
                // Without a CreatedOn date no clock is created. UpdateClockModel then skips
                // the clock update.
                if (TicketModel.WalletItem.LayoutData.CreatedOn != null)
                {
                    // The cast is valid because CreatedOn was checked for null just above. The
                    // clock is configured from the ticket's creation time.
                    ModelClock = new AnalogClockModel(CoreApp, new AnalogClockConfig(CoreApp, (System.DateTime)TicketModel.WalletItem.LayoutData.CreatedOn));
                }
            }
        }

        public ICommand BackCommand { get; }

        public bool BackImageHidden { get; set; }

        protected override Task OnNotifyPresentationCompletedAsync()
        {
            var lifecycleService = CoreApp.GetService<IAppLifecycleService>();
            // Removing before adding keeps a single subscription. The constructor has already
            // attached the handler, and a repeated presentation would otherwise attach it again.
            lifecycleService.AppStateChanged -= OnAppStateChanged;
            lifecycleService.AppStateChanged += OnAppStateChanged;
            _timer.Enabled = true;
            return Task.FromResult(true);
        }

        protected override Task<bool> OnNotifyDismissAsync()
        {
            CoreApp.GetService<IAppLifecycleService>().AppStateChanged -= OnAppStateChanged;
            // Stops ticks once the screen is dismissed.
            _timer.Enabled = false;
            return Task.FromResult(true);
        }

        #region Private Methods

        private void OnTimerElapsed()
        {
            var mainThreadInvoker = CoreApp.GetService<IUIThreadInvoker>();
            // Without an invoker, or when already on the UI thread, the update runs directly.
            if (mainThreadInvoker != null && !mainThreadInvoker.IsUIThread)
            {
                // Blocking keeps the timer thread waiting until the update has finished.
                mainThreadInvoker.RunOnUIThreadBlocking(UpdateClockModel);
                return;
            }

            UpdateClockModel();
        }

        private void UpdateClockModel()
        {
            // Disabling during the update keeps a slow update from overlapping the next tick.
            // Re-enabling restarts the 1000 ms interval.
            _timer.Enabled = false;
            TicketModel.Update();
            ModelClock?.Config.UpdateColors();
            _timer.Enabled = true;
            // CheckState is started without being awaited; its task is passed to DoNotWait with
            // the app log.
            CheckState().DoNotWait(CoreApp.AppLog);
        }

        #endregion

        public async Task CheckState()
        {
            // An expired ticket covered by another dialog stays open; the check repeats on each
            // tick until this screen is on top.
            if (TicketModel.State == TicketState.Expired && Presenter.TopViewModel == this)
            {
                await Presenter.DismissDialogAsync(this);
            }
        }

        public void UpdateTicket(WalletItem walletItem)
        {
            TicketModel.UpdateValidity(walletItem);
        }

        private void AppStateChangedHandler(AppStateChangedEventArgs appStateChangedEvent)
        {
            if (appStateChangedEvent != null)
            {
                // The timer runs only in the Foreground, NotRunning and Initializing states; any
                // other state stops it. Null event args leave the timer unchanged.
                _timer.Enabled = appStateChangedEvent.CurrentAppState == AppState.Foreground || 
                                 appStateChangedEvent.CurrentAppState == AppState.NotRunning || 
                                 appStateChangedEvent.CurrentAppState == AppState.Initializing;
            }
        }
    }
}
