/*
 * Shows how many whole seconds lie between the ticket's valid-from time and the current server
 * time, refreshed each second by a timer. Once that count reaches 200 it stops the timer, shows a
 * fixed "> 200" text and sets the animation flag. Timer ticks are posted to the UI thread and run
 * under the same lock as Dispose, so a queued tick does nothing after disposal. App lifecycle
 * events restart or stop the counter, and presentation changes set the animation flag from the top
 * view. The constructor subscribes to app-wide events, and only an explicit Dispose removes those
 * subscriptions.
 */
using System;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Core;
using Ralranor.App.Core.BaseTypes;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.PeldaVia.Models;
using Ralranor.App.PeldaVia.Services;
using Ralranor.App.Dordalio.Theme;
using System.Threading;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Menus;
using Ralranor.App.Dordalio.ViewModels.CiboViewModels;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Core.Architecture;

namespace Ralranor.App.Dordalio.Models.CiboModels
    {
        public class CiboTripCounterModel : MenuItem, IDisposable
        {
            /// <summary>
            /// Threshold in seconds: counts at or above it end the per-second updates.
            /// </summary>
            private const double MaximumTimerValue = 200.0;
            private const string MaximumTimerExceededString = "> 200";
            private readonly ITimeService _timeService;
            private readonly CiboTicket _ciboTicket;
            private bool _isDisposed;
            /// <summary>
            /// Interval is 1000 ms; the Elapsed event is raised on a pool thread, not the UI
            /// thread.
            /// </summary>
            private readonly System.Timers.Timer _timer = new System.Timers.Timer(1000.0);
            /// <summary>
            /// Shared by Dispose and the UI-thread tick handler so the disposed check and the
            /// update happen together.
            /// </summary>
            private readonly object _syncObject = new object();
            public ITextResource ActiveSinceText { get; } = DordalioText.CIBO_ACTIVE_SINCE;
            public string CounterText
            {
                get => Get<string>();
                private set => Set(value);
            }
            public ITextResource SecondsText { get; } = Text.UNDEFINED_TEXT;
            public IColor ActiveSinceTextColor { get; } = DordalioColor.CiboValidSinceTextColor;
            public IColor CounterTextColor { get; } = DordalioColor.CiboCounterTextColor;
            public IColor SecondsTextColor { get; } = DordalioColor.CiboSecondsTextColor;
            public IColor BackgroundColor { get; } = DordalioColor.CiboTripCounterBackgroundColor;
            public bool IsAnimating
            {
                get => Get<bool>();
                private set => Set(value);
            }
            /// <summary>
            /// SetupCounter runs last so a value is shown right away instead of after the first
            /// one-second tick.
            /// </summary>
            public CiboTripCounterModel(CiboTicket ciboTicket)
            {
                _timeService = CoreApp.Resolve<ITimeService>();
                _ciboTicket = ciboTicket;
                _timer.AutoReset = true;
                _timer.Elapsed += OnTimerElapsed;
                CoreApp.Resolve<IAppLifecycleService>().AppStateChanged += OnAppStateChanged;
                CoreApp.Resolve<IAppContext>().Presenter.PresentationChanged += PresentationChanged;
                SetupCounter();
            }
            ~CiboTripCounterModel()
            {
                Dispose(false);
            }
            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }
            /// <summary>
            /// Only the explicit Dispose path stops the timer and unsubscribes; from the finalizer
            /// it only marks the object disposed.
            /// </summary>
            protected virtual void Dispose(bool disposing)
            {
                lock (_syncObject)
                {
                    if (!_isDisposed)
                    {
                        if (disposing)
                        {
                            _timer.Stop();
                            _timer.Elapsed -= OnTimerElapsed;
                            _timer.Dispose();
                            CoreApp.Resolve<IAppLifecycleService>().AppStateChanged -= OnAppStateChanged;
                            CoreApp.Resolve<IAppContext>().Presenter.PresentationChanged -= PresentationChanged;
                        }
                        _isDisposed = true;
                    }
                }
            }
            private void SetupCounter()
            {
                // Below the threshold the timer drives further updates; otherwise the counter
                // jumps straight to the exceeded state.
                var difference = GetDifferenceInSeconds();
                if (difference < MaximumTimerValue)
                {
                    IsAnimating = false;
                    CounterText = difference.ToString();
                    _timer.Start();
                }
                else
                {
                    StartAnimation();
                }
            }
            private void OnTimerElapsed(object sender, System.Timers.ElapsedEventArgs e)
            {
                // The handler only queues work, and the disposed check inside the lock stops ticks
                // that were queued before Dispose ran.
                CoreApp.Resolve<IUIThreadInvoker>().RunOnUIThreadAsync(() =>
                    {
                        lock (_syncObject)
                        {
                            if (_isDisposed)
                            {
                                return;
                            }
                            var difference = GetDifferenceInSeconds();
                            if (difference < MaximumTimerValue)
                            {
                                CounterText = difference.ToString();
                            }
                            else
                            {
                                StartAnimation();
                            }
                        }
                    });
            }
            private void PresentationChanged(object sender, PresentationChangedEventArgs e)
            {
                // Only a MainViewModel whose current tab is exactly
                // DordalioCheckInAndCheckedInViewModel turns animation on, subclasses excluded; a
                // null event or any other view turns it off. This runs whatever the current
                // counter value is.
                if (e?.NewTopPresentation?.ViewModel is MainViewModel mainVm)
                {
                    if (mainVm.CurrentTabViewModel.GetType() == typeof(DordalioCheckInAndCheckedInViewModel))
                    {
                        IsAnimating = true;
                        return;
                    }
                }
                IsAnimating = false;
            }
            private void OnAppStateChanged(object sender, AppStateChangedEventArgs e)
            {
                // Ignores null arguments and events arriving after disposal.
                if (e == null || _isDisposed)
                {
                    return;
                }
                // These three states restart the counter from a fresh difference; every other
                // state stops the timer and clears the animation.
                if (e.CurrentAppState == AppState.AppEnteringForeground ||
                    e.CurrentAppState == AppState.AppEnteringBackground ||
                    e.CurrentAppState == AppState.AppReady)
                {
                    SetupCounter();
                }
                else
                {
                    IsAnimating = false;
                    _timer.Stop();
                }
            }
            private double GetDifferenceInSeconds()
            {
                // Without a valid-from time the result is the maximum, so callers go straight to
                // the exceeded state.
                var difference = MaximumTimerValue;
                if (_ciboTicket.ValidFromDateTime.HasValue)
                {
                    var fromDate = _ciboTicket.ValidFromDateTime.Value;
                    var currentServerTime = _timeService.CurrentServerTime;
                    // Ceiling is applied before Abs, so a ticket valid from 30.2 s ago gives -30.2
                    // → -30 → 30, while one valid 30.2 s from now gives 31. Past and future times
                    // count alike.
                    difference = Math.Abs(Math.Ceiling((fromDate - currentServerTime).TotalSeconds));
                }
                return difference;
            }
            private void StartAnimation()
            {
                // Stopping first keeps later ticks from overwriting the fixed text.
                _timer.Stop();
                CounterText = MaximumTimerExceededString;
                IsAnimating = true;
            }
        }
    }
