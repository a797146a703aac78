using Ralranor.Api.Core.Contracts;
using Ralranor.App.Common.Enquiry.Api.Contracts;
using Ralranor.App.Common.Enquiry.Contracts;
using Ralranor.App.Common.Enquiry.Contracts.HistoryService;
using Ralranor.App.Common.Enquiry.Utilities;
using Ralranor.App.Common.Theme;
using Ralranor.App.Core;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Collections;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Storage.DataSources;
using Ralranor.App.Module.Ticketing;
using Ralranor.TravelEnquiry.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Ralranor.App.Common.Enquiry.ViewModels
{
	/// <summary>
	/// Default connection search view model for passenger app.
	/// </summary>
	public class DefaultEnquiryViewModel : BaseEnquiryViewModel , IDefaultEnquiryViewModel
	{
		/// Default map zoom level for stations search
		public const float StationZoom = 14f;

		/// <summary>
		/// Holds the points shown on the map, and the data source exposed as VisibleTravelPoints
		/// wraps this same list.
		/// </summary>
		private readonly ObservableList < TravelPoint > _visibleTravelPoints = new ObservableList < TravelPoint > ();

		/// <summary>
		/// Creates an instance of the connection search view model.
		/// </summary>
		/// <param name="coreApp">Application reference.</param>
		/// <param name="travelEnquiryConnectionHistoryService">Service for the connection search history.</param>
		/// <param name="requestParamsStorage">Data storage for the connection search request.</param>
		/// <param name="timeService">Service for getting the current UTC time.</param>
		/// <param name="commonEnquiryInitializationConfig">Config</param>
		/// <param name="travelEnquiryApi">Reference to the travel enquiry API</param>
		/// <param name="travelEnquiryHelper">Helper for the query of the current location from device</param>
		/// <param name="featureFlags">Reference to the feature flags</param>
		public DefaultEnquiryViewModel ( ICoreApp coreApp, ITravelEnquiryConnectionHistoryService travelEnquiryConnectionHistoryService, IRequestParamsStorage requestParamsStorage, ITimeService timeService, ICommonEnquiryInitializationConfig commonEnquiryInitializationConfig, ITravelEnquiryApi travelEnquiryApi, ITravelEnquiryHelper travelEnquiryHelper, IFeatureFlags featureFlags ) : base ( coreApp, travelEnquiryConnectionHistoryService, requestParamsStorage, timeService, commonEnquiryInitializationConfig, travelEnquiryApi, travelEnquiryHelper, featureFlags )
		{
			Title = GetResString ( Text.TRAVEL_ENQUIRY );

			VisibleTravelPoints = new InMemoryDataSource < TravelPoint > ( _visibleTravelPoints );
			// Each ReplaceAll on the list raises a change notification for VisibleTravelPoints.
			_visibleTravelPoints.ListChanged += ( sender, args ) =>
			{
				OnPropertyChangedExplicit ( "VisibleTravelPoints" );
			};
		}

		#region IDefaultEnquiryViewModel implementation

		/// <summary>
		/// Flag to indicate if the map should be shown or not
		/// </summary>
		public bool ShowMap { get; set; }

		/// <summary>
		/// Resource of the titles above the last trips section
		/// </summary>
		public ITextResource LastTripsHeader => Text.LAST_TRIPS;

		/// <summary>
		/// Resource of the search button's title
		/// </summary>
		public ITextResource SearchButtonTitle => Text.TRAVEL_ENQUIRY_SEARCH_CONNECTION;

		/// <summary>
		/// Image of the departure time
		/// </summary>
		public IImage DepartureTimeImage { get; protected set; }

		/// <summary>
		/// Image of the destination
		/// </summary>
		public IImage DestinationImage { get; protected set; }

		/// <summary>
		/// Image of the filter button
		/// </summary>
		public IImage FilterImage { get; protected set; }

		/// <summary>
		/// Image of the start location
		/// </summary>
		public IImage FromImage { get; protected set; }

		/// <summary>
		/// Image of the swap button
		/// </summary>
		public IImage SwapImage { get; protected set; }

		/// <summary>
		/// Image of the "Via" button in its activated state
		/// </summary>
		public IImage ViaActiveImage { get; protected set; }

		/// <summary>
		/// Image of the "Via" button in its deactivated state
		/// </summary>
		public IImage ViaInactiveImage { get; protected set; }

		/// <summary>
		/// Color of the user input's background
		/// </summary>
		public IColor UserInputBackgroundColor => CommonColor.EnquirySearchUserInputBackground;

		/// <summary>
		/// Colof of the images next to start and destination
		/// </summary>
		public IColor UserInputLocationImageColor => CommonColor.EnquirySearchUserInputLocationImage;

		/// <summary>
		/// Color of the user input's swap image
		/// </summary>
		public IColor UserInputSwapImageColor => CommonColor.EnquirySearchUserInputSwapImage;

		/// <summary>
		/// Color of the dissociated images
		/// </summary>
		public IColor TimeImageColor => CommonColor.EnquirySearchTimeImage;

		/// <summary>
		/// Color of the image in the filter button
		/// </summary>
		public IColor FilterImageColor => CommonColor.EnquirySearchFilterImage;

		/// <summary>
		/// Resource of the logo image.
		/// </summary>
		public IImage Logo { get; protected set; }

		/// <summary>
		/// List of travel points. Can be used for visible travel points
		/// on map.
		/// </summary>
		public IDataSource < TravelPoint > VisibleTravelPoints { get; }

		#endregion

		/// <inheritdoc/>
		protected override async Task OnNotifyPresentationCompletedAsync ()
		{
			// Only fills in the default when no start has been set, so a start set from outside
			// before presentation is kept.
			if ( StartingPoint == null )
			{
				// Runs before the base so that the base logic already sees a start point.
				await SetStartingPointAsync ( DefaultLocation );
			}

			await base.OnNotifyPresentationCompletedAsync ();
		}

		/// <inheritdoc/>
		protected override Task OnStartTimeSet ()
		{
			OnPropertyChangedExplicit ( nameof ( SelectedTime ) );
			return Task.FromResult ( true );
		}

		/// <inheritdoc/>
		protected override Task OnDestinationTimeSet ()
		{
			OnPropertyChangedExplicit ( nameof ( SelectedTime ) );
			return Task.FromResult ( true );
		}

		/// <inheritdoc/>
		protected override async Task < TravelPoint > SearchForTravelPoint ()
		{
			TravelPoint travelPoint = null;
			// Uses the plain travel-point search without restricting it to stations, because
			// onlyStationsSelectable keeps its default of false.
			var vm = CoreApp.GetService < IDefaultEnquirySearchViewModel > ();

			var provider = new DefaultEnquiryTravelPointSearchProvider ( EnquiryApi, null );
			vm.Setup ( provider, item =>
			{
				// The handler only records the choice. A null result means the dialog was closed
				// without a selection.
				travelPoint = new TravelPoint ( item );
			}, CoreApp.GetService < ITravelEnquirySearchHistoryService > () );

			await Presenter.PresentDialogAsync ( vm );
			return travelPoint;
		}

		/// <summary>
		/// Sets the starting travel point. Additionally it adds the routes to visible travel points.
		/// </summary>
		/// <param name="newStartPoint">New starting travel point</param>
		/// <returns>Task to await.</returns>
		public override async Task SetStartingPointAsync ( TravelPoint newStartPoint )
		{
			// Map points are updated only when ShowMap is true, and the start point itself is
			// still set either way.
			await base.SetStartingPointAsync ( newStartPoint );
			if ( ShowMap )
			{
				// The new start point is shown at once, and it is replaced by the nearby stops
				// once they arrive. The start marker is therefore not kept alongside the stops.
				_visibleTravelPoints.ReplaceAll ( newStartPoint != null ? new List < TravelPoint > () { newStartPoint } : new List < TravelPoint > () );
				// The radius passed here is 1000, and the stop query is made even when
				// newStartPoint is null.
				List < TypedLocation > stations = await EnquiryApi.LocationApi.GetStopPointsAround ( newStartPoint, 1000 );
				_visibleTravelPoints.ReplaceAll ( stations.Select ( station => new TravelPoint ( station ) ) );
			}
		}

		/// <summary>
		/// Sets start, destination and requested time from an external source.
		/// </summary>
		/// <param name="startPoint">Starting travel point</param>
		/// <param name="destinationPoint">Destination travel point</param>
		/// <param name="requestedDateTime">Requested date and time</param>
		/// <returns>Task to await.</returns>
		public async Task SetStationsFromExternal ( TravelPoint startPoint, TravelPoint destinationPoint, DateTime? requestedDateTime )
		{
			// Start and destination are set in this order, and SelectedTime is raised by hand
			// after the date changes so that bound views refresh the displayed time.
			await SetStartingPointAsync ( startPoint );
			await SetDestinationPointAsync ( destinationPoint );
			SelectedDateTime = requestedDateTime;
			OnPropertyChangedExplicit ( "SelectedTime" );
		}
	}
}
