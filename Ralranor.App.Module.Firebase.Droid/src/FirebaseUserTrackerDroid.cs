using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Firebase.Analytics;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.UserTracking;
using Ralranor.App.Module.FirebaseBase;

namespace Ralranor.App.Module.Firebase.Droid
{
    /// <summary>
    /// The user tracker on Android: pages, events, errors, cart and purchases go to Firebase
    /// Analytics as events, the session's state as user properties, under FirebaseBase's names.
    /// While disabled it sends nothing.
    /// </summary>
    public class FirebaseUserTrackerDroid : IUserTracker
    {
        private readonly FirebaseAnalytics _analytics;

        public FirebaseUserTrackerDroid(Context context)
        {
            _analytics = FirebaseAnalytics.GetInstance(context);
        }

        public bool IsEnabled { get; private set; }

        public Task SetIsEnabled(bool newState)
        {
            IsEnabled = newState;
            _analytics.SetAnalyticsCollectionEnabled(newState);
            return Task.CompletedTask;
        }

        public Task TrackCrashes(string crashMessage) => TrackErrors(crashMessage);

        public Task TrackErrors(string errorMessage) =>
            LogEvent(FirebaseCustomEvents.Errors, Params(FirebaseCustomDimensionsKeys.ErrorMessages, errorMessage));

        /// <summary>
        /// The error names field and message; errorLabel is the page path on which it was shown.
        /// </summary>
        public Task TrackUserInputErrorMessages(string fieldName, string errorMessage, string errorLabel)
        {
            var parameters = Params(FirebaseCustomDimensionsKeys.ErrorMessages, FirebaseHelper.ConvertInputError(fieldName, errorMessage));
            parameters.PutString(FirebaseCustomDimensionsKeys.ScreenName, errorLabel);
            return LogEvent(FirebaseCustomEvents.Errors, parameters);
        }

        public Task TrackPages(string pagePath) =>
            LogEvent(FirebaseCustomEvents.ScreenViewEvent, Params(FirebaseCustomDimensionsKeys.ScreenName, pagePath));

        public Task TrackEvent(string category, string action, string label)
        {
            var parameters = Params(FirebaseCustomDimensionsKeys.EventCategory, category);
            parameters.PutString(FirebaseCustomDimensionsKeys.EventAction, action);
            parameters.PutString(FirebaseCustomDimensionsKeys.EventLabel, label);
            return LogEvent(FirebaseCustomEvents.CustomEventTracking, parameters);
        }

        public Task TrackAddToShoppingCart(SingleProductDetails productDetails) =>
            LogEvent(FirebaseAnalytics.Event.AddToCart, Items(FirebaseCustomDimensionsKeys.ShoppingCartItems, productDetails.Currency, productDetails.Price, productDetails));

        public Task TrackRemoveFromShoppingCart(SingleProductDetails productDetails) =>
            LogEvent(FirebaseAnalytics.Event.RemoveFromCart, Items(FirebaseCustomDimensionsKeys.ShoppingCartItems, productDetails.Currency, productDetails.Price, productDetails));

        public Task TrackProductPurchase(TrackingProductPurchaseDetails productPurchaseDetails)
        {
            var products = productPurchaseDetails.Products?.ToArray() ?? new SingleProductDetails[0];
            var parameters = Items(FirebaseCustomDimensionsKeys.PurchaseItems, productPurchaseDetails.Currency, productPurchaseDetails.TotalAmount, products);
            parameters.PutString(FirebaseAnalytics.Param.TransactionId, productPurchaseDetails.TransactionId);
            parameters.PutString(FirebaseCustomDimensionsKeys.PayMethod, productPurchaseDetails.PayMethod);
            parameters.PutString(FirebaseCustomDimensionsKeys.ModeOfShipment, FirebaseCustomDimensionsValues.ModeOfShipment);
            return LogEvent(FirebaseAnalytics.Event.Purchase, parameters);
        }

        /// <summary>
        /// Only the services given a value change their user property.
        /// </summary>
        public Task TrackActivatedServices(TrackingActivatedServices activatedServices)
        {
            if (!IsEnabled)
                return Task.CompletedTask;

            if (activatedServices.IsTrackingLocationActive.HasValue)
                _analytics.SetUserProperty(FirebaseCustomDimensionsKeys.Locating, activatedServices.IsTrackingLocationActive.Value
                    ? FirebaseCustomDimensionsValues.LocatingActive : FirebaseCustomDimensionsValues.LocatingInactive);
            if (activatedServices.IsTouchIdActive.HasValue)
                _analytics.SetUserProperty(FirebaseCustomDimensionsKeys.Biometric, activatedServices.IsTouchIdActive.Value
                    ? FirebaseCustomDimensionsValues.BiometricAuthorizationActive : FirebaseCustomDimensionsValues.BiometricAuthorizationInactive);
            if (activatedServices.IsNotificationActive.HasValue)
                _analytics.SetUserProperty(FirebaseCustomDimensionsKeys.Notifications, activatedServices.IsNotificationActive.Value
                    ? FirebaseCustomDimensionsValues.NotificationsActive : FirebaseCustomDimensionsValues.NotificationsInactive);
            if (activatedServices.IsUserLoggedin.HasValue)
                _analytics.SetUserProperty(FirebaseCustomDimensionsKeys.LoginStatus, activatedServices.IsUserLoggedin.Value
                    ? FirebaseCustomDimensionsValues.LoginStatusLoggedIn : FirebaseCustomDimensionsValues.LoginStatusLoggedOut);
            return Task.CompletedTask;
        }

        public Task TrackUserData(TrackingUserData userData)
        {
            if (!IsEnabled)
                return Task.CompletedTask;

            _analytics.SetUserProperty(FirebaseCustomDimensionsKeys.City, userData.City);
            _analytics.SetUserProperty(FirebaseCustomDimensionsKeys.ZipCode, userData.PostalCode);
            return Task.CompletedTask;
        }

        public Task TrackSession(TrackingSession sessionTracking)
        {
            if (!IsEnabled)
                return Task.CompletedTask;

            _analytics.SetUserProperty(FirebaseCustomDimensionsKeys.AppVersion, FirebaseHelper.GetAppVersion(sessionTracking.Platform, sessionTracking.AppVersion));
            _analytics.SetUserProperty(FirebaseCustomDimensionsKeys.LoginStatus, sessionTracking.LoggedIn
                ? FirebaseCustomDimensionsValues.LoginStatusLoggedIn : FirebaseCustomDimensionsValues.LoginStatusLoggedOut);
            _analytics.SetUserProperty(FirebaseCustomDimensionsKeys.Locating, sessionTracking.LocatingActive
                ? FirebaseCustomDimensionsValues.LocatingActive : FirebaseCustomDimensionsValues.LocatingInactive);
            _analytics.SetUserProperty(FirebaseCustomDimensionsKeys.Biometric, sessionTracking.TouchIdActive
                ? FirebaseCustomDimensionsValues.BiometricAuthorizationActive : FirebaseCustomDimensionsValues.BiometricAuthorizationInactive);
            _analytics.SetUserProperty(FirebaseCustomDimensionsKeys.Notifications, sessionTracking.NotificationsActive
                ? FirebaseCustomDimensionsValues.NotificationsActive : FirebaseCustomDimensionsValues.NotificationsInactive);
            _analytics.SetUserProperty(FirebaseCustomDimensionsKeys.Orientation, sessionTracking.OrientationPortrait
                ? FirebaseCustomDimensionsValues.OrientationPortrait : FirebaseCustomDimensionsValues.OrientationLandscape);
            _analytics.SetUserProperty(FirebaseCustomDimensionsKeys.City, sessionTracking.City);
            _analytics.SetUserProperty(FirebaseCustomDimensionsKeys.ZipCode, sessionTracking.ZipCode);
            _analytics.SetUserProperty(FirebaseCustomDimensionsKeys.Language, sessionTracking.Language);
            _analytics.SetUserProperty(FirebaseCustomDimensionsKeys.UserId, sessionTracking.UserId);
            return Task.CompletedTask;
        }

        public Task TrackUser(string userId)
        {
            if (!IsEnabled)
                return Task.CompletedTask;

            _analytics.SetUserId(userId);
            _analytics.SetUserProperty(FirebaseCustomDimensionsKeys.UserId, userId);
            return Task.CompletedTask;
        }

        // Pages and commands reach this tracker through TrackPages and TrackEvent (the app's
        // presentation and command trackers); nothing in the app calls the members below, and
        // they send nothing.
        public Task TrackProductPageVisit(SingleProductDetails productDetails) => Task.CompletedTask;

        public Task TrackDeviceData(TrackingDeviceData deviceData) => Task.CompletedTask;

        public void StartTrackingForCurrentView()
        {
        }

        public void TrackCreatedViewModel(IViewModel model)
        {
        }

        public void TrackPresentedViewModel(IViewModel model)
        {
        }

        public void Track(TrackerAction action, IViewModel model)
        {
        }

        public void TrackCommand(ICommand command, ICommandTrackerInfo trackerInfo)
        {
        }

        private Task LogEvent(string name, Bundle parameters)
        {
            if (IsEnabled)
                _analytics.LogEvent(name, parameters);
            return Task.CompletedTask;
        }

        private static Bundle Params(string key, string value)
        {
            var parameters = new Bundle();
            parameters.PutString(key, value);
            return parameters;
        }

        private static Bundle Items(string itemsKey, string currency, double value, params SingleProductDetails[] products)
        {
            var parameters = new Bundle();
            parameters.PutString(FirebaseAnalytics.Param.Currency, currency);
            parameters.PutDouble(FirebaseAnalytics.Param.Value, value);
            parameters.PutParcelableArray(itemsKey, products.Select(product =>
            {
                var item = new Bundle();
                item.PutString(FirebaseAnalytics.Param.ItemId, product.ItemId);
                item.PutString(FirebaseAnalytics.Param.ItemName, product.ItemName);
                item.PutString(FirebaseAnalytics.Param.ItemCategory, product.ItemCategory);
                item.PutDouble(FirebaseAnalytics.Param.Price, product.Price);
                return (IParcelable)item;
            }).ToArray());
            return parameters;
        }
    }
}
