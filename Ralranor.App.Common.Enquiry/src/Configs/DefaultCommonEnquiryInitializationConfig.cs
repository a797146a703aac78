/*
 * Default settings for the common enquiry screens. Its texts come from the resource cache and its
 * icons from CommonImageRessource. Virtual members return null or defaults so that subclasses can
 * supply locations, images and data sources. The filter screen data comes from a
 * DefaultRequestParamsSelectionHelper that is tied to the filter config made in the constructor.
 */
using Ralranor.App.Common.Enquiry.Contracts;
using Ralranor.App.Common.Enquiry.Utilities;
using Ralranor.App.Common.Theme;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Extensions;
using Ralranor.App.Module.Ticketing;
using Ralranor.Api.Core.Contracts;
using Ralranor.TravelEnquiry.Definitions;
using Ralranor.TravelEnquiry.Models;

namespace Ralranor.App.Common.Enquiry.Configs
{
    public class DefaultCommonEnquiryInitializationConfig : ICommonEnquiryInitializationConfig
    {
        protected readonly IResourcesCacheService _resourcesCacheService;
        /// <summary>
        /// Builds the rows of the filter screen from RequestParameterFilterConfig.
        /// </summary>
        private readonly DefaultRequestParamsSelectionHelper _requestParameterHelper;

        /// <summary>
        /// Texts come from the app's resource cache; the filter screen offers every value of the
        /// default <see cref="CommonEnquiryRequestParameterFilterConfig"/>.
        /// </summary>
        public DefaultCommonEnquiryInitializationConfig(IAppContext app)
        {
            _resourcesCacheService = app.Resolve<IResourcesCacheService>();
            // This must run before the helper is created, because the helper receives the
            // instance. A later assignment to the property by a subclass leaves the helper holding
            // the old list object.
            RequestParameterFilterConfig = new CommonEnquiryRequestParameterFilterConfig();
            _requestParameterHelper = new DefaultRequestParamsSelectionHelper(app.Resolve<ICoreApp>(), app.Resolve<IPresenter>(), _resourcesCacheService, RequestParameterFilterConfig);
        }

        public CommonEnquiryRequestParameterFilterConfig RequestParameterFilterConfig { get; protected set; }

        public string TravelEnquiryUrlPostfix { get; protected set; }

        public virtual TravelPoint DefaultLocation { get; } = null;

        public virtual byte[] GetImageForTypedLocationType(TypedLocationTypeEnum type)
        {
            // No image for any location type; a subclass overrides this to supply bytes.
            return null;
        }

        public virtual IDataSource<object> GetRequestParamSelectionViewModelDataSource(RequestParams parameters)
        {
            // Builds a new data source from the helper each call, using the given parameters.
            return _requestParameterHelper.GetDefaultRequestParamSelectionViewModelDataSource(parameters);
        }

        /// <summary>
        /// This and the other get-only properties of the class are never assigned here, so they
        /// stay false or null unless a subclass sets them.
        /// </summary>
        public bool ShowInfoMessageProductGroupVm { get; protected set; }

        public IImage FavouriteActiveImage { get; protected set; }
        public IImage FavouriteInactiveImage { get; protected set; }

        public ITextResource FavouriteActiveImageHint { get; protected set; }
        public ITextResource FavouriteInactiveImageHint { get; protected set; }

        public virtual ConnectionModelConfig GetConnectionModelConfig()
        {
            // Creates a new object on every call and reads the texts from the cache each time.
            // ShowInfoIfNoProductsAvailable keeps the constructor's false.
            return new ConnectionModelConfig
            {
                NoTicketsAvailableText = _resourcesCacheService.GetResString(Text.NO_TICKETS_AVAILABLE),
                BuyTicketsString = _resourcesCacheService.GetResString(Text.BUY_TICKETS),
                ShoppingCartImage = CommonImageRessource.ICON_NAV_CART,
                InfoImage = CommonImageRessource.ICON_TICKETINFO_OPEN
            };
        }

        public bool ShowShadowSearchButtons { get; protected set; }
    }
}
