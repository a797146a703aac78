/*
 * Holds one station, an optional via and destination, the request parameters and a list of travel
 * information entries for a dialog, and turns them into icons, names, visibility states and a
 * travel-day string for binding. Setup fills all of this in one call; before it runs, the location
 * getters return null images and empty names. Each icon comes from converting the location's
 * TypedLocationTypeEnum type to an IImage through the ITypeConverter service taken from CoreApp.
 * BackCommand closes the dialog through the Presenter.
 */
using System.Collections.Generic;
using Ralranor.App.Common.Enquiry.Models;
using Ralranor.App.Common.Theme;
using Ralranor.App.Core;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Storage.DataSources;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Module.Ticketing;
using Ralranor.TravelEnquiry.Models;
using Ralranor.TravelEnquiry.Definitions;

namespace Ralranor.App.Common.Enquiry.ViewModels {
    /// <summary>
    /// View model listing travel information for a station, with an optional via and destination,
    /// and the requested travel day.
    /// </summary>
    public class BaseEnquiryTravelInformationsViewModel : ViewModel, IBaseEnquiryTravelInformationsViewModel {

        #region Fields

        /// <summary>
        /// Station, Via and Destination are set only by Setup; the getters below cast them to
        /// TypedLocation, so any other kind of TravelPoint makes the image and text getters throw.
        /// </summary>
        protected TravelPoint Station { get; private set; }

        protected TravelPoint Via { get; private set; }

        protected TravelPoint Destination { get; private set; }

        protected RequestParams RequestParameters { get; private set; }

        #endregion

        public BaseEnquiryTravelInformationsViewModel (ICoreApp coreApp) :
            base (coreApp) {
            // The title is read from resources once, at construction.
            Title = GetResString (Text.ENQUIRY_TRAVEL_INFORMATIONS_TITLE);
            BackCommand = new AsyncCommand (async () => {
                // Dismisses this view model's dialog only; the data set by Setup is left in place.
                await Presenter.DismissDialogAsync (this);
            });
        }

        /// <summary>
        /// Must be called before the view binds: RequestDateTimeString reads RequestParameters and
        /// throws while it is null.
        /// </summary>
        public void Setup (List<TravelInformationModel> informations, TravelPoint station, RequestParams requestParameters, TravelPoint via = null, TravelPoint destination = null) {
            Station = station;
            Via = via;
            Destination = destination;
            RequestParameters = requestParameters;

            // Visibility is computed once here, so assigning Via or Destination later would not
            // update it.
            ViaVisibility = string.IsNullOrWhiteSpace (ViaText) ? VisibilityState.Hidden : VisibilityState.Visible;

            // For example, a null destination gives DestinationText "" and so Hidden, and a
            // destination named only with spaces is hidden as well.
            DestinationVisibility = string.IsNullOrWhiteSpace (DestinationText) ? VisibilityState.Hidden : VisibilityState.Visible;

            // Wraps the given list; an empty list gives an empty source.
            Informations = new InMemoryDataSource<TravelInformationModel> (informations);
        }

        public ICommand BackCommand { get; }
        public bool BackImageHidden { get; set; }

        public IImage BackImage { get; set; } = CommonImageRessource.ICON_NAV_BACK;
        public IImage CloseImage {
            get {
                return CommonImageRessource.ICON_NAV_CLOSE;
            }
        }

        public Ralranor.Api.Core.Contracts.ITextResource CloseImageHint {
            get {
                return Text.ICON_NAV_CLOSE_HINT;
            }
        }

        public IImage StartImage {
            get {
                // A null Station skips the converter and gives no icon.
                if (Station != null)
                    return (IImage) CoreApp.GetService<ITypeConverter> ().ConvertType (typeof (TypedLocationTypeEnum), typeof (IImage), ((TypedLocation) Station).Type);

                return null;
            }
        }

        public IImage ViaImage {
            get {
                if (Via != null)
                    return (IImage) CoreApp.GetService<ITypeConverter> ().ConvertType (typeof (TypedLocationTypeEnum), typeof (IImage), ((TypedLocation) Via).Type);

                return null;
            }
        }

        public IImage DestinationImage {
            get {
                if (Destination != null)
                    return (IImage) CoreApp.GetService<ITypeConverter> ().ConvertType (typeof (TypedLocationTypeEnum), typeof (IImage), ((TypedLocation) Destination).Type);

                return null;
            }
        }

        public string StationText {
            get {
                // The null-conditional access turns a null Station into the empty string instead
                // of throwing.
                return ((TypedLocation) Station)?.Name ?? "";
            }
        }

        public string ViaText {
            get {
                return ((TypedLocation) Via)?.Name ?? "";
            }
        }

        public string DestinationText {
            get {
                return ((TypedLocation) Destination)?.Name ?? "";
            }
        }
        public IColor TypedLocationImageColor {
            get {
                return CommonColor.EnquiryTicketShopTypedImage;
            }
        }

        public string RequestDateTimeString {
            get {
                // Formats the day only, for example "<travel day text> 05.03.2024"; the time of
                // day is dropped.
                return GetResString (Text.TRAVEL_DAY) + " " + RequestParameters.RequestedTime.ToString ("dd.MM.yyyy");
            }
        }

        /// <summary>
        /// Null until Setup runs; each later Setup call replaces it with a new source.
        /// </summary>
        public IDataSource<TravelInformationModel> Informations { get; private set; }

        /// <summary>
        /// Both visibility states stay at their default value until Setup assigns them.
        /// </summary>
        public VisibilityState ViaVisibility { get; private set; }

        public VisibilityState DestinationVisibility { get; private set; }
    }
}
