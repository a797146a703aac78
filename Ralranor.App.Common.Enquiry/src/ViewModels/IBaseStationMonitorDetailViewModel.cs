using System.Collections.Generic;
using System.ComponentModel;
using Ralranor.App.Common.Enquiry.Models;
using Ralranor.App.Common.ProductPresentation.ProductPresentation;
using Ralranor.App.Core;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Utilities;
using Ralranor.Api.Core.Contracts;
using Ralranor.TravelEnquiry;
using Ralranor.TravelEnquiry.Models;

namespace Ralranor.App.Common.Enquiry.ViewModels
{
    /// <summary>
    /// Departure and arrival board of one station. Setup hands over the loaded events, the station,
    /// the request parameters and the delegate for refreshing favourites, and must be called before
    /// the data is read. FavouriteImage, FavouriteImageColor and FavouriteImageVisibility are
    /// settable because they change when the station is added to or removed from the favourites,
    /// with the image switching between the add and remove states. ShowFavourites decides whether
    /// the favourite action is offered at all. IsRefreshInProgress is a visibility state so the
    /// view can bind the reload indicator directly. Adding a favourite should invoke the refresh
    /// delegate so the favourite list elsewhere stays current. FavouriteImageHint gives the image
    /// an accessible description.
    /// </summary>
    public interface IBaseStationMonitorDetailViewModel : IViewModel, INotifyPropertyChanged, IBackableViewModel
    {
        /// <summary>
        /// Setup the specified stationEvents, station, reqParams and refreshFavouriteStationsDelegate.
        /// </summary>
        /// <param name="stationEvents">Station events.</param>
        /// <param name="station">Station.</param>
        /// <param name="reqParams">Req parameters.</param>
        /// <param name="refreshFavouriteStationsDelegate">Refresh favourite stations delegate.</param>
        void Setup(IEnumerable<StationEventModel> stationEvents, TravelPoint station, RequestParams reqParams, RefreshFavouriteStationMonitorsDelegate refreshFavouriteStationsDelegate);

        /// <summary>
        /// Gets the refresh command.
        /// </summary>
        /// <value>The refresh command.</value>
        ICommand RefreshCommand { get; }

        /// <summary>
        /// Gets the show info command.
        /// </summary>
        /// <value>The show info command.</value>
        ICommand ShowInfoCommand { get; }

        /// <summary>
        /// Gets the add to favourite command.
        /// </summary>
        /// <value>The add to favourite command.</value>
        ICommand AddToFavouriteCommand { get; }

        /// <summary>
        /// Gets a value indicating whether favourites are shown.
        /// </summary>
        /// <value><c>true</c> if favourites are shown; otherwise, <c>false</c>.</value>
        bool ShowFavourites { get; }

        /// <summary>
        /// Gets the image for add or remove from favourite.
        /// </summary>
        /// <value>The image for add to favourite.</value>
        IImage FavouriteImage { get; set; }

        /// <summary>
        /// Gets the start image.
        /// </summary>
        /// <value>The start image.</value>
        IImage StartImage { get; }

        /// <summary>
        /// Gets the image color of the fav.
        /// </summary>
        /// <value>The image color of the fav.</value>
        IColor FavouriteImageColor { get; set; }

        /// <summary>
        /// Gets the color of the typed location image.
        /// </summary>
        /// <value>The color of the typed location image.</value>
        IColor TypedLocationImageColor { get; }

        /// <summary>
        /// Gets the divider color.
        /// </summary>
        /// <value>The color of the divider.</value>
        IColor DividerColor { get; }

        /// <summary>
        /// Gets the color of the text color.
        /// </summary>
        /// <value>The color of the text color.</value>
        IColor TextColor { get; }

        /// <summary>
        /// Gets the color of the text info.
        /// </summary>
        /// <value>The color of the text info.</value>
        IColor TextInfoColor { get; }

        /// <summary>
        /// Gets the color of the station shadow.
        /// </summary>
        /// <value>The color of the station shadow.</value>
        IColor StationShadowColor { get; }

        /// <summary>
        /// Gets the color of the station background.
        /// </summary>
        /// <value>The color of the station background.</value>
        IColor StationBackgroundColor { get; }

        /// <summary>
        /// Gets the color of the station info background.
        /// </summary>
        /// <value>The color of the station info background.</value>
        IColor StationInfoBackgroundColor { get; }

        /// <summary>
        /// Gets the color of the mo t image.
        /// </summary>
        /// <value>The color of the mo t image.</value>
        IColor MoTImageColor { get; }

        /// <summary>
        /// Gets the color of the indicator.
        /// </summary>
        /// <value>The color of the indicator.</value>
        IColor IndicatorColor { get; }

        /// <summary>
        /// Gets the favourite image hint.
        /// </summary>
        /// <value>The favourite image hint.</value>
        ITextResource FavouriteImageHint { get; }

        /// <summary>
        /// Gets the visibility of the fav.
        /// </summary>
        /// <value>The visibility of the fav.</value>
        VisibilityState FavouriteImageVisibility { get; set; }

        /// <summary>
        /// Gets the visibility of the reload indicator.
        /// </summary>
        /// <value>The visibility of the reload indicator.</value>
        VisibilityState IsRefreshInProgress { get; }

        /// <summary>
        /// The data source for the station events.
        /// </summary>
        /// <value>The sections.</value>
        IDataSource<StationEventModel> StationEvents { get; }

        /// <summary>
        /// Gets the name of the station.
        /// </summary>
        /// <value>The name of the station.</value>
        string StationText { get; }

        /// <summary>
        /// Gets the date time.
        /// </summary>
        /// <value>The date time.</value>
        string RequestDateTimeString { get; }
    }
}
