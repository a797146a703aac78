namespace Ralranor.App.Core.UserTracking
{
	using Ralranor.App.Core.Architecture;
	using Ralranor.App.Core.Contracts;

	/// <summary>
	/// Tracker actions.
	/// </summary>
	public enum TrackerAction
	{
		/// <summary>
		/// The no action.
		/// </summary>
		NoAction,
		/// <summary>
		/// The initial track.
		/// </summary>
		InitialTrack,
		/// <summary>
		/// The track screen.
		/// </summary>
		TrackScreen,
	}

	/// <summary>
	/// Interface for MVx specific tracker which tracks IViewModels
	/// </summary>
	public partial interface IUserTracker
	{
        /// <summary>
        /// Raise tracking start event for current view
        /// </summary>
        void StartTrackingForCurrentView();

        /// <summary>
        /// Must be called every time when an new IViewModel is created
		/// e.g. "OnCreate" or "ViewDidLoad"
        /// </summary>
        /// <param name="model">Model.</param>
        void TrackCreatedViewModel(IViewModel model);

		/// <summary>
		/// Must be called every time an viewmodel is presented
		/// (i.e. appears or is positioned into foreground)
		/// e.g. "WillAppear" or "Resume"
		/// </summary>
		/// <param name="model">Model.</param>
		void TrackPresentedViewModel(IViewModel model);

		/// <summary>
		/// Track the specified action.
		/// </summary>
		/// <param name="action">Action.</param>
		/// <param name="model">Model.</param>
		void Track(TrackerAction action, IViewModel model);

        /// <summary>
        /// Must be called every time when a new command is execute
        /// so that it can be rezogniézed by an command tracker
        /// </summary>
        /// <param name="command"></param>
        /// <param name="trackerInfo"></param>
        void TrackCommand(ICommand command, ICommandTrackerInfo trackerInfo);
	}
}
