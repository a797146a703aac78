using System.Collections.Generic;
using System.ComponentModel;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Utilities;
using Ralranor.Api.Core.Contracts;
using Ralranor.TravelEnquiry.Models;
using Ralranor.App.Common.Enquiry.Models;

namespace Ralranor.App.Common.Enquiry.ViewModels
{
    /// <summary>
    /// Shows the travel information for one station or trip. Via and destination are optional in
    /// Setup; when they are left null, a station alone is described, and the via and destination
    /// visibilities are meant to hide those rows. Setup must run before the texts and the
    /// Informations source are read. CloseImageHint supplies the accessible text for the close
    /// image, which has no text of its own.
    /// </summary>
    public interface IBaseEnquiryTravelInformationsViewModel : IViewModel, INotifyPropertyChanged, IBackableViewModel
    {
        /// <summary>
        /// Setup the specified informations, station, requestParameters, via and destination.
        /// </summary>
        /// <param name="informations">Informations.</param>
        /// <param name="station">Station.</param>
        /// <param name="requestParameters">Request parameters.</param>
        /// <param name="via">Via.</param>
        /// <param name="destination">Destination.</param>
        void Setup(List<TravelInformationModel> informations, TravelPoint station, RequestParams requestParameters, TravelPoint via = null, TravelPoint destination = null);

        /// <summary>
        /// Gets the close image.
        /// </summary>
        /// <value>The close image.</value>
        IImage CloseImage { get; }

        /// <summary>
        /// Gets the start image.
        /// </summary>
        /// <value>The start image.</value>
        IImage StartImage { get; }

        /// <summary>
        /// Gets the via image.
        /// </summary>
        /// <value>The via image.</value>
        IImage ViaImage { get; }

        /// <summary>
        /// Gets the destination image.
        /// </summary>
        /// <value>The destination image.</value>
        IImage DestinationImage { get; }

        /// <summary>
        /// Gets the station text.
        /// </summary>
        /// <value>The station text.</value>
        string StationText { get; }

        /// <summary>
        /// Gets the via text.
        /// </summary>
        /// <value>The via text.</value>
        string ViaText { get; }

        /// <summary>
        /// Gets the destination text.
        /// </summary>
        /// <value>The destination text.</value>
        string DestinationText { get; }

        /// <summary>
        /// Gets the date time.
        /// </summary>
        /// <value>The date time.</value>
        string RequestDateTimeString { get; }

        /// <summary>
        /// Gets the close image hint.
        /// </summary>
        /// <value>The close image hint.</value>
        ITextResource CloseImageHint { get; }

        /// <summary>
        /// Gets the color of the typed location image.
        /// </summary>
        /// <value>The color of the typed location image.</value>
        IColor TypedLocationImageColor { get; }

        /// <summary>
        /// Gets the informations.
        /// </summary>
        /// <value>The informations.</value>
        IDataSource<TravelInformationModel> Informations { get; }

        /// <summary>
        /// Gets the via visibility.
        /// </summary>
        /// <value>The via visibility.</value>
        VisibilityState ViaVisibility { get; }

        /// <summary>
        /// Gets the destination visibility.
        /// </summary>
        /// <value>The destination visibility.</value>
        VisibilityState DestinationVisibility { get; }
    }
}
