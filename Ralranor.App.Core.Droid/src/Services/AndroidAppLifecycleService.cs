/*
 * Turns Android lifecycle callbacks into the app's own app-state and view-state events.
 * Process-wide resume and pause arrive through the AndroidX lifecycle attributes and pass to
 * AppStateChange, which logs the state, stores it in CurrentAppState and raises AppStateChanged.
 * Per-activity callbacks raise ViewChanged. Created, started and resumed activities are also
 * stored as CrossCurrentActivity's current activity.
 */
using System;
using Android.App;
using Android.OS;
using AndroidX.Lifecycle;
using Java.Interop;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.BaseTypes;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Logging;

namespace Ralranor.App.Core.Droid.Services
{
	public class AndroidAppLifecycleService : Java.Lang.Object, IAppLifecycleService, IViewLifecycleService, Application.IActivityLifecycleCallbacks, ILifecycleObserver
	{
		private readonly IAppLog _appLog;
		/// <summary>
		/// Set on the first resume and never cleared, so Started is raised at most once for each
		/// instance.
		/// </summary>
		private bool _appStarted;
		public AndroidAppLifecycleService(IAppLog appLog)
		{

			_appLog = appLog;
		}

		[Lifecycle.Event.OnResume]
		[Export]
		public void AppInResumeState()
		{
			// The first resume is reported as Started, not Unpaused, and happens once per instance.
			if (!_appStarted)
			{
				AppStateChange(AppState.Started);
				_appStarted = true;
			}

			// On the first call CurrentAppState was just set to Started, so Unpaused fires only
			// after a Paused has been seen.
			if (CurrentAppState == AppState.Paused)
			{
				AppStateChange(AppState.Unpaused);
			}
		}

		[Lifecycle.Event.OnPause]
		[Export]
		public void AppInPauseState()
		{
			AppStateChange(AppState.Paused);
		}

		public void OnActivityCreated(Activity activity, Bundle savedInstanceState)
		{
			OnActivityChange(ViewState.Appear, activity);
			// Stores the new activity so code reading CrossCurrentActivity gets it even before the
			// activity resumes.
			Plugin.CurrentActivity.CrossCurrentActivity.Current.Activity = activity;
		}

		public void OnActivityDestroyed(Activity activity)
		{
			OnActivityChange(ViewState.Disappear, activity);
		}

		public void OnActivityPaused(Activity activity)
		{
			OnActivityChange(ViewState.Deactivated, activity);
		}

		public void OnActivityResumed(Activity activity)
		{
			OnActivityChange(ViewState.Activated, activity);
			Plugin.CurrentActivity.CrossCurrentActivity.Current.Activity = activity;
		}

		public void OnActivitySaveInstanceState(Activity activity, Bundle outState)
		{
		}

		public void OnActivityStarted(Activity activity)
		{
			Plugin.CurrentActivity.CrossCurrentActivity.Current.Activity = activity;
		}

		public void OnActivityStopped(Activity activity)
		{
		}

		public event AppStateChangedEvent AppStateChanged;
		public AppState CurrentAppState { get; private set; }

		private void AppStateChange(AppState newState)
		{
			
			_appLog.Info($"----------||||||||||||||||||| AppStateChanged {newState}");
			// The state is stored before the event is raised, so handlers that read
			// CurrentAppState already see the new value.
			CurrentAppState = newState;
			AppStateChanged?.Invoke(this, new AppStateChangedEventArgs(newState, null));
		}


		public event ViewStateChangedEvent ViewChanged;
		private void OnActivityChange(ViewState newState, IDisposable activity)
		{
			// The `as` cast gives null when the activity does not implement IPlatformView, so
			// handlers can receive a null view.
			ViewChanged?.Invoke(this, new ViewStateChangedEventArgs(newState, activity as IPlatformView));
		}
	}
}
