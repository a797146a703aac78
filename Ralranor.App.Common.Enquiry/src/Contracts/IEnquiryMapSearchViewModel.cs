using Ralranor.App.Common.ProductPresentation;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Utilities;
using Ralranor.TravelEnquiry.Models;
using System.Runtime.CompilerServices;
using Ralranor.App.Common.Enquiry.ViewModels;
using System.Threading.Tasks;
using System.ComponentModel;
using Ralranor.Api.Core.Contracts;
using Ralranor.Api.Core.Utilities;
using Ralranor.App.Common.Models;
using Ralranor.App.Core.Contracts.UserInterface.Style;

namespace Ralranor.App.Common.Enquiry.Contracts
{
    /// <summary>
    /// View model to show the card with location and favourite selection on the map. Is only for the Ticket- and StationMonitor enquiry and
    /// is not included in the enquiry menu structure.
    /// </summary>
    public interface IEnquiryMapSearchViewModel : IViewModel, INotifyPropertyChanged, IBackableViewModel
    {
        /// <summary>
        /// Gets the currently selected point.
        /// </summary>
        /// <value>The currently selected point.</value>
        TypedLocation SelectedPoint { get; }
        /// <summary>
        /// Sets the current user location.
        /// </summary>
        LatLngLocation CurrentUserLocation { get; set; }
        /// <summary>
        /// Sets the flag to indicate, that only stations are selectable.
        /// </summary>
        /// <value><c>true</c> if only stations are selectable; otherwise, <c>false</c>.</value>
        bool OnlyStationsSelectable { get; set; }
        /// <summary>
        /// Gets the name of the address.
        /// </summary>
        /// <value>The name of the address.</value>
        string AddressName { get; }
        /// <summary>
        /// Gets or sets the visibility of the loading indicator.
        /// </summary>
        /// <value>The visibility for the loading indicator.</value>
        VisibilityState LoadingIndicatorVisibility { get; set; }
        /// <summary>
        /// Gets the visibility of no stations text.
        /// </summary>
        /// <value>The visibility of no stations text.</value>
        VisibilityState NoStationsTextVisibility { get; }
        /// <summary>
        /// Gets the visibility of the select button.
        /// </summary>
        /// <value>The visibility of the select button.</value>
        VisibilityState SelectButtonVisibility { get; }
        /// <summary>
        /// Gets the google maps consent visibility.
        /// </summary>
        /// <value>The google maps consent visibility.</value>
        VisibilityState GoogleMapsConsentVisibility { get; }
        /// <summary>
        /// Gets the text describing no station was found.
        /// </summary>
        /// <value>The no stations visible.</value>
	    ITextResource NoStationsVisible { get; }
        /// <summary>
        /// Gets the text on the select button.
        /// </summary>
        /// <value>The select button text.</value>
        ITextResource SelectButtonText { get; }
        /// <summary>
        /// Gets the google maps consent text.
        /// </summary>
        /// <value>The google maps consent text.</value>
        ITextResource GoogleMapsConsentText { get; }
        /// <summary>
        /// Gets the google maps consent link.
        /// </summary>
        /// <value>The google maps consent link.</value>
        ITextResource GoogleMapsConsentLink { get; }
        /// <summary>
        /// Gets the google maps consent button.
        /// </summary>
        /// <value>The google maps consent button.</value>
        ITextResource GoogleMapsConsentButton { get; }
        /// <summary>
        /// Gets the google maps consent button command.
        /// </summary>
        /// <value>The google maps consent button command.</value>
        ICommand GoogleMapsConsentButtonCommand { get; }
        /// <summary>
        /// Gets the google maps consent link command.
        /// </summary>
        /// <value>The google maps consent link command.</value>
        ICommand GoogleMapsConsentLinkCommand { get; }
        /// <summary>
        /// Gets the color of the google maps link.
        /// </summary>
        /// <value>The color of the google maps link.</value>
        IColor GoogleMapsLinkColor { get; }
        /// <summary>
        /// Gets the google maps consent button colors.
        /// </summary>
        /// <value>The google maps consent button colors.</value>
        ButtonColorsModel GoogleMapsConsentButtonColors { get; }
        /// <summary>
        /// Gets the colors of the select button.
        /// </summary>
        /// <value>The select button colors.</value>
        ButtonColorsModel SelectButtonColors { get; }
        /// <summary>
        /// Gets the select command.
        /// </summary>
        /// <value>The select command.</value>
        ICommand SelectCommand { get; }
        /// <summary>
        /// Gets the delegate.
        /// </summary>
        /// <value>The delegate.</value>
        BaseEnquiryMapSearchViewModel.SetMarkerDelegate SetMarker { get; set; }

        /// <summary>
        /// This method is called when a coordinate on the map is tapped.
        /// </summary>
        /// <returns>The on map tapped.</returns>
        /// <param name="latitude">The latitude of the coordinate.</param>
        /// <param name="longtitude">The longitude of the coordinate.</param>
        Task CoordinateOnMapTapped(double latitude, double longtitude);

        /// <summary>
        /// Load the stations.
        /// </summary>
        /// <returns>The stations.</returns>
        /// <param name="latitude">The latitude of the reference point for loading the stations.</param>
        /// <param name="longtitude">The longitude of the reference point for loading the stations.</param>
        /// <param name="radius">The radius around the reference point.</param>
        /// <param name="cameraZoom">The current map zoom.</param>
        Task LoadStations(double latitude, double longtitude, double radius, float cameraZoom);

        /// <summary>
        /// Sets the marker.
        /// </summary>
        /// <param name="latitude">The latitude.</param>
        /// <param name="longtitude">The longitude.</param>
        void SelectMarker(double latitude, double longtitude);
    }
}
