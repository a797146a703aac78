using Ralranor.Api.Core.Contracts;
using Ralranor.Api.Core.Utilities;
using Ralranor.App.Common.Commands;
using Ralranor.App.Common.Enquiry.Api.Contracts;
using Ralranor.App.Common.Enquiry.Contracts;
using Ralranor.App.Common.Enquiry.Contracts.HistoryService;
using Ralranor.App.Common.Enquiry.Models;
using Ralranor.App.Common.Enquiry.Utilities;
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Common.Models;
using Ralranor.App.Common.Theme;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Core;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Collections;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.GenericSearchViewModel;
using Ralranor.App.Core.Storage.DataSources;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.UITest.Shared;
using Ralranor.TravelEnquiry.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Ralranor.App.Common.Enquiry.ViewModels
{
	/// <summary>
	/// Implementation of the Departure and Destination LocationSearch for passengers, which searches stations and addresses
	/// </summary>
	public class DefaultEnquirySearchViewModel : GenericSearchViewModel < TypedLocation >, IDefaultEnquirySearchViewModel
	{
		/// <summary>
		/// Provides the location API used to resolve the user's coordinate into a stop or travel
		/// point and to verify saved searches before use.
		/// </summary>
		private readonly ITravelEnquiryApi _enquiryApi;

		private readonly ITravelEnquiryHelper _enquiryHelper;
		private readonly ObservableList < object > _visiblePoints;

		/// <summary>
		/// Only set in Setup, so Setup must run before the view is presented, before the map
		/// command runs and before any item is selected.
		/// </summary>
		private ITravelEnquiryTypedLocationSearchHistoryService _enquiryHistoryHelper;
		/// <summary>
		/// Starts empty so that ChangeDataSource can run before the history has been loaded.
		/// </summary>
		private List < TypedLocation > _lastSearches;
		private bool _onlyStationsSelectable;

		/// <summary>
		/// Create instance
		/// </summary>
		public DefaultEnquirySearchViewModel ( ICoreApp coreApp, ILocationProvider locationProvider, ITravelEnquiryApi travelEnquiryApi, ITravelEnquiryHelper travelEnquiryHelper, ICommonEnquiryInitializationConfig commonEnquiryInitializationConfig ) : base ( coreApp, coreApp.AppLog )
		{
			_enquiryApi = travelEnquiryApi;
			_enquiryHelper = travelEnquiryHelper;
			EnquiryInitializationConfig = commonEnquiryInitializationConfig;
			_lastSearches = new List < TypedLocation > ();
			// Locating resolves the current coordinate to the nearest stop when only stations are
			// allowed, otherwise to any travel point, then passes it to the selection handler and
			// closes this dialog.
			LocateCommand = new AsyncCommand ( async () =>
			{
				bool isGpsActivated = await locationProvider.GetGpsStatus ();
				var currentLocation = await _enquiryHelper.GetUserLocation ();
				// The GPS status is read first so that a missing point can be explained as missing
				// permission instead of a general error.
				TravelPoint isTravelPoint = _onlyStationsSelectable ? await _enquiryApi.LocationApi.GetStopPointForCoordinate ( currentLocation ) : await _enquiryApi.LocationApi.GetTravelPointForCoordinate ( currentLocation );

				if ( isTravelPoint != null )
				{
					_itemSelectedHandler ( isTravelPoint );
					await Presenter.DismissDialogAsync ( this );
				}
				else
				{
					var title = GetResString ( Text.WARNING );
					var errorMessage = GetResString ( Text.ALERT_UNKNOWN_ERROR );
					var errorId = UITestAutomation.UNKNOWN_ERROR;

					// Missing permission takes precedence over the no-stations message, and the
					// generic error remains only when GPS is on and any point type is allowed.
					if ( !isGpsActivated )
					{
						errorMessage = string.Format ( GetResString ( Text.LOCATION_ERROR ), GetResString ( Text.LOCATE_USER_NO_PERMISSION ) );
						errorId = UITestAutomation.LOCATE_USER_NO_PERMISSION;
					}
					else if ( _onlyStationsSelectable )
					{
						errorMessage = GetResString ( Text.STATION_MONITOR_NO_STATIONS_NEAR );
						errorId = UITestAutomation.STATION_MONITOR_NO_STATIONS_NEAR;
					}

					var infoDialog = CoreApp.GetService < IInfoDialogViewModel > ();
					infoDialog.Setup ( title, errorMessage, errorId );
					await Presenter.PresentDialogAsync ( infoDialog );
				}
			} );
			// The map opens centred on the configured default location rather than the device
			// position.
			OpenMapCommand = new AsyncCommand ( async () =>
			{
				IEnquiryMapSearchViewModel mapVm = CoreApp.GetService < IEnquiryMapSearchViewModel > ();
				mapVm.CurrentUserLocation = new LatLngLocation (
					EnquiryInitializationConfig.DefaultLocation.Geo.Latitude,
					EnquiryInitializationConfig.DefaultLocation.Geo.Longitude );
				mapVm.OnlyStationsSelectable = _onlyStationsSelectable;
				await Presenter.PresentDialogAsync ( mapVm );

				// A null SelectedPoint means the map was closed without a choice, so this dialog
				// stays open and nothing is added to the history.
				if ( mapVm.SelectedPoint != null )
				{
					_itemSelectedHandler ( mapVm.SelectedPoint );
					await _enquiryHistoryHelper.AddLastSearchTermAsync ( mapVm.SelectedPoint );
					await Presenter.DismissDialogAsync ( this );
				}
			} );

			_visiblePoints = new ObservableList < object > ();
			VisiblePoints = new InMemoryDataSource < object > ( _visiblePoints );
			// The data source wraps the same list, so every ReplaceAll on the list raises a change
			// notification for VisiblePoints.
			_visiblePoints.ListChanged += ( sender, args ) =>
			{
				OnPropertyChangedExplicit ( "VisiblePoints" );
			};
		}

		/// <summary>
		/// Setup view model
		/// </summary>
		public void Setup ( ISearchProvider < TypedLocation > searchProvider, Action < TypedLocation > itemSelectedHandler, ITravelEnquiryTypedLocationSearchHistoryService historyHelper, bool onlyStationsSelectable = false )
		{
			base.Setup ( searchProvider, itemSelectedHandler );
			_enquiryHistoryHelper = historyHelper;
			_onlyStationsSelectable = onlyStationsSelectable;
		}

		/// <summary>
		/// Config for initialization
		/// </summary>
		public ICommonEnquiryInitializationConfig EnquiryInitializationConfig { get; }

		#region IDefaultEnquirySearchViewModel implementation

		/// <summary>
		/// Back image hidden
		/// </summary>
		public bool BackImageHidden
		{
			get;
			set;
		}

		/// <summary>
		/// Back image
		/// </summary>
		public IImage BackImage { get; set; } = CommonImageRessource.ICON_NAV_BACK;

		/// <summary>
		/// Title of the locate button
		/// </summary>
		public ITextResource LocateButtonTitle => Text.TRAVEL_ENQUIRY_LOCATE;

		/// <summary>
		/// Callback when the locate user button is tapped.
		/// </summary>
		public ICommand LocateCommand { get; }

		/// <summary>
		/// Image of the locate user button
		/// </summary>
		public IImage LocateUserImage => CommonImageRessource.ICON_MAP_LOCATE;

		/// <summary>
		/// Gets the test automation ID for the locate button.
		/// </summary>
		public string LocateTestAutomationId => UITestAutomation.EnquirySearchView.LocateButtonTestAutomationId;

		/// <summary>
		/// Title of the map button
		/// </summary>
		public ITextResource MapButtonTitle => Text.TRAVEL_ENQUIRY_SEARCH_ON_MAP;

		/// <summary>
		/// Image of the map button
		/// </summary>
		public IImage MapImage => CommonImageRessource.ICON_NAV_MAP;

		/// <summary>
		/// Callback when the map button is tapped.
		/// </summary>
		public ICommand OpenMapCommand { get; }

		/// <summary>
		/// Gets the test automation ID for the search text input field.
		/// </summary>
		public string SearchFieldTestAutomationId => UITestAutomation.EnquirySearchView.SearchFieldTestAutomationId;

		/// <summary>
		/// Placeholder of the search text input field
		/// </summary>
		public ITextResource SearchFieldPlaceholder => Text.TRAVEL_ENQUIRY_SEARCH_PLACEHOLDER;

		/// <summary>
		/// Colors of the search text input field
		/// </summary>
		public SimpleTextInputColorsModel SearchFieldColors => SimpleTextInputColorsModel.ENQUIRY;

		/// <summary>
		/// Style of the search text input field
		/// </summary>
		public TextInputStyleModel SearchFieldStyle => TextInputStyleModel.DEFAULT;

		/// <summary>
		/// Image of the deletion button
		/// </summary>
		public IImage DeleteSearchTextImage => CommonImageRessource.ICON_CART_DELETE;

		/// <summary>
		/// Color of the images
		/// </summary>
		public virtual IColor ImagesColor => CommonColor.EnquirySearchImages;

		/// <summary>
		/// Color of the text next to images
		/// </summary>
		public IColor ImagesTextColor => CommonColor.EnquirySearchButtonLabel;

		/// <summary>
		/// Gets the test automation ID for the results list.
		/// </summary>
		public string VisiblePointsTestAutomationId => UITestAutomation.EnquirySearchView.VisiblePointsTestAutomationId;

		/// <summary>
		/// Visible points on which a user can search for a connection
		/// </summary>
		public IDataSource < object > VisiblePoints { get; }

		/// <inheritdoc/>
		protected override async Task OnNotifyPresentationCompletedAsync ()
		{
			await base.OnNotifyPresentationCompletedAsync ();

			// needs to be called before ChangeDataSource
			_lastSearches = await _enquiryHistoryHelper.LoadLastSearchesAsync ();

			ChangeDataSource ();
		}

		/// <inheritdoc/>
		protected override async Task < TypedLocation > OnSelectItemAsync ( object selectedItem )
		{
			// Only data models built in ChangeDataSource can be selected, and anything else yields
			// null.
			if ( selectedItem is TypedLocationDataModel model )
			{
				// Always save last search term even if search has been cancelled, because if its not a TP the user cannot verify it anymore
				await _enquiryHistoryHelper.AddLastSearchTermAsync ( model.Location );

				// Only verify last searches and not search results
				if ( ResultCount != 0 )
				{
					return model.Location;
				}

				// Stays null when verification fails, and the caller then receives null.
				TypedLocation verifiedLocation = null;
				AsyncCommand verifyTravelPointCommand = new AsyncCommand ( async ( cmd, parameters ) =>
				{
					verifiedLocation = await _enquiryApi.LocationApi.VerifyOrCompleteLocation ( model.Location );
					cmd.Successfull = verifiedLocation != null;
				} )
				{
					Status = GetResString ( Text.ENQUIRY_VERIFY_TRAVELPOINT )
				};

				// The progress view model is bound to the command so that the status text shows
				// while the command runs.
				var progressViewModel = CoreApp.GetService < ICommandProgressViewModel > ();
				progressViewModel.Command = verifyTravelPointCommand;
				await verifyTravelPointCommand.Execute ();

				// A history entry that can no longer be verified is removed. The list is reloaded
				// only if the deletion succeeded, and the error dialog is shown either way.
				if ( verifiedLocation == null )
				{
					// Item not verified, delete search term and show dialog
					bool wasDeletionSuccessful = await _enquiryHistoryHelper.DeleteSearchTerm ( model.Location );

					if ( wasDeletionSuccessful )
					{
						// UpdateUi
						_lastSearches = await _enquiryHistoryHelper.LoadLastSearchesAsync ();
						ChangeDataSource ();
					}

					var dialogViewModel = CoreApp.GetService < IInfoDialogViewModel > ();
					dialogViewModel.Setup (
						GetResString ( Text.ENQUIRY_TRAVELPOINT_INVALID_ERROR_MESSAGE ),
						GetResString ( Text.ENQUIRY_TRAVELPOINT_INVALID_ERROR_MESSAGE ),
						UITestAutomation.ENQUIRY_TRAVELPOINT_INVALID_ERROR_MESSAGE );

					await Presenter.PresentDialogAsync ( dialogViewModel );
				}

				return verifiedLocation;
			}

			return null;
		}

		/// <inheritdoc/>
		protected override void Results_DataSourceChanged ( object sender, EventArgs e )
		{
			// Runs after the base handler so that ResultCount already matches the new results when
			// the header and rows are rebuilt.
			base.Results_DataSourceChanged ( sender, e );
			ChangeDataSource ();
		}

		/// <summary>
		/// Rebuilds the visible list as a spacer, a header, and then either the search history
		/// (when ResultCount is 0) or the current results. The header title follows the same rule.
		/// </summary>
		private void ChangeDataSource ()
		{
			var source = new List < object > ();

			var lastSearchSectionMenuItem = new StyledHeaderMenuItem ( new HeaderItemColorsModel ()
			{
				HeaderColor = CommonColor.EnquiryLastSearches
			} )
			{
				Title = ResultCount == 0 ? GetResString ( Text.LAST_SEARCH ) : GetResString ( Text.SEARCH_RESULTS ),
				TextSize = 12
			};
			IDataSource < TypedLocation > resultDataSource = Results as IDataSource < TypedLocation >;

			// If Results is not a TypedLocation data source, the visible list is left unchanged.
			if ( resultDataSource != null )
			{
				source.Add ( new StyledPlaceholderMenuItem ( CoreApp, null )
				{
					Spacing = 13
				} );

				source.Add ( lastSearchSectionMenuItem );

				source.AddRange ( ResultCount == 0 ? _lastSearches.Select ( i => new TypedLocationDataModel ( CoreApp, i ) ).ToList () : resultDataSource.Select ( i => new TypedLocationDataModel ( CoreApp, i ) ).ToList () );
				// The whole list is replaced at once, which raises a single change notification.
				_visiblePoints.ReplaceAll ( source );
			}
		}

		#endregion
	}
}
