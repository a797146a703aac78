/*
 * Contract for user tracking: an enabled flag with an async setter, plus async calls that record
 * crashes, errors, cart and product events, purchases, activated services, user, device and
 * session data, pages, input errors, the user ID and generic events.
 */
using System.Threading.Tasks;
using Ralranor.App.Core.Architecture;

namespace Ralranor.App.Core.UserTracking
{
    public partial interface IUserTracker
    {
        /// <summary>
        /// Read-only here, so changes go through the async SetIsEnabled.
        /// </summary>
        bool IsEnabled { get; }
        Task SetIsEnabled(bool newState);
        Task TrackCrashes(string crashMessage);
        Task TrackErrors(string errorMessage);
        Task TrackAddToShoppingCart(SingleProductDetails productDetails);
        Task TrackRemoveFromShoppingCart(SingleProductDetails productDetails);
        Task TrackProductPageVisit(SingleProductDetails productDetails);
        Task TrackProductPurchase(TrackingProductPurchaseDetails productPurchaseDetails);
        Task TrackActivatedServices(TrackingActivatedServices activatedServices);
        Task TrackUserData(TrackingUserData userData);
        Task TrackDeviceData(TrackingDeviceData deviceData);
        Task TrackPages(string pagePath);
        Task TrackSession(TrackingSession sessionTracking);
        /// <summary>
        /// Records one input error by the field's name, its message and its label.
        /// </summary>
        Task TrackUserInputErrorMessages(string fieldName, string errorMessage, string errorLabel);
        Task TrackUser(string userId);
        /// <summary>
        /// A generic event given as a category, action and label.
        /// </summary>
        Task TrackEvent(string category, string action, string label);
    }
}
