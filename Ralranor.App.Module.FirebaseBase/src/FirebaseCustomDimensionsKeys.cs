/*
 * String constants for analytics: parameter names (keys) and the fixed values some of those
 * parameters take. Keys and values pair by name, so PageVisitType is filled from the
 * PageVisitType* values picked by FirebaseHelper.ConvertPageVisitType. LoginStatus, Locating,
 * Biometric, Notifications and Orientation each have an active/inactive or two-way value pair.
 */
namespace Ralranor.App.Module.FirebaseBase
{
    public static class FirebaseCustomDimensionsKeys
    {
        /// <summary>
        /// These three keys share the same string, so purchase, cart and page-visit item lists all
        /// arrive under one parameter name and cannot be told apart by key.
        /// </summary>
        public const string PurchaseItems = "items";
        public const string ShoppingCartItems = "items";
        public const string PageVisitItems = "items";

        public const string PayMethod = "zahlungsmethode";
        public const string ModeOfShipment = "versandmethode";
        public const string PageVisitType = "weg_zum_produkt";
        /// <summary>
        /// Its value comes from FirebaseHelper.GetAppVersion, in a form like "android_2_3_1".
        /// </summary>
        public const string AppVersion = "app_version";
        public const string LoginStatus = "user_mit_login";

        public const string City = "stadt";
        public const string ZipCode = "plz";

        public const string Locating = "ortung";
        public const string Biometric = "biometrie";
        public const string Notifications = "mitteilungen";
        public const string Orientation = "orientation";
        public const string ErrorMessages = "fehlermeldung";


        /// <summary>
        /// These keys carry the category, action and label of generic events and the screen name,
        /// unlike the domain-specific keys above.
        /// </summary>
        public const string EventCategory = "eventCategory";
        public const string EventAction = "eventAction";
        public const string EventLabel = "eventLabel";
        public const string ScreenName = "screenName";
        public const string UserId = "norravia_user_id";
        public const string Language = "sprache";
    }

    /// <summary>
    /// Fixed values for the keys above. Each constant's name starts with the name of the key it
    /// belongs to.
    /// </summary>
    public static class FirebaseCustomDimensionsValues
    {
        /// <summary>
        /// The only value shown for the ModeOfShipment key.
        /// </summary>
        public const string ModeOfShipment = "ticketapp";

        public const string PageVisitTypeStandard = "buytickets";
        /// <summary>
        /// ConvertPageVisitType picks this or PageVisitTypeShortcut for the same visit type,
        /// depending on platform.
        /// </summary>
        public const string PageVisitType3DTouch = "3dtouch";
        public const string PageVisitTypeShortcut = "shortcut";
        public const string PageVisitTypeRecent = "recent";
        public const string PageVisitTypeBuyAgain = "buyagain";
        public const string PageVisitTypeFavorite = "favorite";

        public const string LoginStatusLoggedIn = "logged_in";
        public const string LoginStatusLoggedOut = "logged_out";

        public const string LocatingActive = "ortung_aktiv";
        public const string LocatingInactive = "ortung_inaktiv";

        public const string BiometricAuthorizationActive = "biometrische_authentifizierung_aktiv";
        public const string BiometricAuthorizationInactive = "biometrische_authentifizierung_inaktiv";

        public const string NotificationsActive = "mitteilungen_aktiv";
        public const string NotificationsInactive = "mitteilungen_inaktiv";

        public const string OrientationPortrait = "portrait";
        public const string OrientationLandscape = "landscape";
    }
}
