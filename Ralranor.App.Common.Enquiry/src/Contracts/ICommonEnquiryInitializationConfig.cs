using Ralranor.Api.Core.Contracts;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.TravelEnquiry.Definitions;
using Ralranor.TravelEnquiry.Models;
using Ralranor.App.Common.Enquiry.Configs;

namespace Ralranor.App.Common.Enquiry.Contracts
{
    /// <summary>
    /// Interface for initialization config.
    /// This configuration is used by the traveling enquiry configurations to avoid
    /// circular dependencies and to be independent of certain app platforms.
    /// </summary>
    public interface ICommonEnquiryInitializationConfig
    {
        /// <summary>
        /// Gets the request parameter filter configuration.
        /// </summary>
        /// <value>
        /// The request parameter filter configuration.
        /// </value>
        CommonEnquiryRequestParameterFilterConfig RequestParameterFilterConfig { get; }

        /// <summary>
        /// Gets the travel enquiry URL postfix.
        /// </summary>
        /// <value>
        /// The travel enquiry URL postfix.
        /// </value>
        string TravelEnquiryUrlPostfix { get; }

        /// <summary>
        /// Gets the default location, e.g. department store for TE
        /// </summary>
        /// <value>
        /// The default location, e.g. department store for TE.
        /// </value>
        TravelPoint DefaultLocation { get; }

        /// <summary>
        /// Gets the image (byte) for the typed location e.g. POI/TariffZone/Station.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns>Array of bytes for that location type (if available, otherwise null).</returns>
        byte[] GetImageForTypedLocationType(TypedLocationTypeEnum type);

        /// <summary>
        /// Gets the view model data source for request parameter selection.
        /// </summary>
        /// <param name="parameters">The parameters.</param>
        /// <returns>IDataSource for the request parameter view model.</returns>
        IDataSource<object> GetRequestParamSelectionViewModelDataSource(RequestParams parameters);

        /// <summary>
        /// Gets the connection model configuration.
        /// </summary>
        /// <returns>ConnectionModelConfig</returns>
        ConnectionModelConfig GetConnectionModelConfig();

        /// <summary>
        /// Flag that determines whether or not to show the message for missing prices in
        /// the route module. The flag ShowInfoMessage in the appProject.yaml has higher priority
        /// over this flag ShowInfoMessageProductGroupVm.
        /// </summary>
        /// <value>
        ///   <c>true</c> if [show information message route module products]; otherwise, <c>false</c>.
        /// </value>
        bool ShowInfoMessageProductGroupVm { get; }

        /// <summary>
        /// Gets the favourite active image.
        /// </summary>
        /// <value>
        /// The favourite active image.
        /// </value>
        IImage FavouriteActiveImage { get; }

        /// <summary>
        /// Gets the favourite inactive image.
        /// </summary>
        /// <value>
        /// The favourite inactive image.
        /// </value>
        IImage FavouriteInactiveImage { get; }

        /// <summary>
        /// The favourite Active image hint
        /// </summary>
        /// <value>
        /// The image hint
        /// </value>
        ITextResource FavouriteActiveImageHint { get; }

        /// <summary>
        /// The favourite inactive image hint
        /// </summary>
        /// <value>
        /// The image hint
        /// </value>
        ITextResource FavouriteInactiveImageHint { get; }
	
        /// <summary>
        /// Gets a value indicating whether to show shadows around search buttons.
        /// </summary>
        /// <value>
        /// true, if shadow search buttons should be shown, otherwise false.
        /// </value>
        bool ShowShadowSearchButtons { get; }
    }
}
