/*
 * Holds shared image handles for the app's icons and illustrations as static fields on one class.
 * Each field is created once, when the type is first used, as an ImageRessource built from a key
 * string spelled exactly like the field name. The key string is the only per-image value passed
 * in, apart from one IsTintable flag. Only ICON_NAVBAR_SHOP turns on IsTintable; every other entry
 * keeps the ImageRessource default. The fields are public and not readonly, so any assignment
 * replaces the image for every later reader across the app.
 */
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Theme;

namespace Ralranor.App.Common.Theme
{
    /// <summary>
    /// Has no instance state. The public constructor exists, but an instance exposes nothing, since
    /// all members are static.
    /// </summary>
    public class CommonImageRessource
    {
        /// <summary>
        /// Field initializers run in declaration order, but none reads another, so entries can be
        /// reordered or inserted freely.
        /// </summary>
        public static IImage ICON_ACTIVATION = new ImageRessource("ICON_ACTIVATION");
        /// <summary>
        /// The active and inactive states are separate entries with their own keys.
        /// </summary>
        public static IImage ICON_ACTIVATION_INACTIVE = new ImageRessource("ICON_ACTIVATION_INACTIVE");
        public static IImage ICON_ADD_TO_CART = new ImageRessource("ICON_ADD_TO_CART");
        /// <summary>
        /// The four arrow directions are four separate keys; nothing here derives one direction
        /// from another.
        /// </summary>
        public static IImage ICON_ARROW_DOWN = new ImageRessource("ICON_ARROW_DOWN");
        public static IImage ICON_ARROW_UP = new ImageRessource("ICON_ARROW_UP");
        public static IImage ICON_ARROW_LEFT = new ImageRessource("ICON_ARROW_LEFT");
        public static IImage ICON_ARROW_RIGHT = new ImageRessource("ICON_ARROW_RIGHT");
        public static IImage ICON_CART_DELETE = new ImageRessource("ICON_CART_DELETE");
        public static IImage ICON_CHECKMARK_ACTIVE = new ImageRessource("ICON_CHECKMARK_ACTIVE");
        public static IImage ICON_CHECKMARK_BIG = new ImageRessource("ICON_CHECKMARK_BIG");
        public static IImage ICON_CHECKMARK_INACTIVE = new ImageRessource("ICON_CHECKMARK_INACTIVE");
        public static IImage ICON_INPUT_PASSWORD_NOVIEW = new ImageRessource("ICON_INPUT_PASSWORD_NOVIEW");
        public static IImage ICON_INPUT_PASSWORD_VIEW = new ImageRessource("ICON_INPUT_PASSWORD_VIEW");
        public static IImage ICON_MAP_FULLSCREEN = new ImageRessource("ICON_MAP_FULLSCREEN");
        public static IImage ICON_MAP_FULLSCREEN_CLOSE = new ImageRessource("ICON_MAP_FULLSCREEN_CLOSE");
        public static IImage ICON_MAP_LOCATE = new ImageRessource("ICON_MAP_LOCATE");
        public static IImage ICON_MAP_LOCATION = new ImageRessource("ICON_MAP_LOCATION");
        /// <summary>
        /// The only tintable entry. IsTintable is set through an object initializer after
        /// construction, while its _ACTIVE counterpart below stays at the default, so the two
        /// states are not configured the same way.
        /// </summary>
        public static IImage ICON_NAVBAR_SHOP = new ImageRessource("ICON_NAVBAR_SHOP") { IsTintable = true };
        /// <summary>
        /// Kept as a plain image, unlike ICON_NAVBAR_SHOP; the wallet pair below uses the default
        /// in both states.
        /// </summary>
        public static IImage ICON_NAVBAR_SHOP_ACTIVE = new ImageRessource("ICON_NAVBAR_SHOP_ACTIVE");
        public static IImage ICON_NAVBAR_WALLET = new ImageRessource("ICON_NAVBAR_WALLET");
        public static IImage ICON_NAVBAR_WALLET_ACTIVE = new ImageRessource("ICON_NAVBAR_WALLET_ACTIVE");
        /// <summary>
        /// Every read of one of these fields returns the same object, since the static initializer
        /// runs once per app domain.
        /// </summary>
        public static IImage ICON_NAV_BACK = new ImageRessource("ICON_NAV_BACK");
        public static IImage ICON_NAV_CART = new ImageRessource("ICON_NAV_CART");
        public static IImage ICON_NAV_CLOSE = new ImageRessource("ICON_NAV_CLOSE");
        public static IImage ICON_NAV_EDIT = new ImageRessource("ICON_NAV_EDIT");
        public static IImage ICON_NAV_MAP = new ImageRessource("ICON_NAV_MAP");
        public static IImage ICON_NAV_SEARCH = new ImageRessource("ICON_NAV_SEARCH");
        /// <summary>
        /// Parameter-type icons: START and STARTDATE each have an _INACTIVE variant, while LOCATE,
        /// DEST, TIME and USER have only one entry.
        /// </summary>
        public static IImage ICON_PARAMTYPE_LOCATE = new ImageRessource("ICON_PARAMTYPE_LOCATE");
        public static IImage ICON_PARAMTYPE_DEST = new ImageRessource("ICON_PARAMTYPE_DEST");
        public static IImage ICON_PARAMTYPE_START = new ImageRessource("ICON_PARAMTYPE_START");
        public static IImage ICON_PARAMTYPE_START_INACTIVE = new ImageRessource("ICON_PARAMTYPE_START_INACTIVE");
        public static IImage ICON_PARAMTYPE_STARTDATE = new ImageRessource("ICON_PARAMTYPE_STARTDATE");
        public static IImage ICON_PARAMTYPE_STARTDATE_INACTIVE = new ImageRessource("ICON_PARAMTYPE_STARTDATE_INACTIVE");
        public static IImage ICON_PARAMTYPE_TIME = new ImageRessource("ICON_PARAMTYPE_TIME");
        public static IImage ICON_PARAMTYPE_USER = new ImageRessource("ICON_PARAMTYPE_USER");
        /// <summary>
        /// Payment images, each with its own key; no entry here is shared between two payment
        /// methods.
        /// </summary>
        public static IImage ICON_PAYMENT_PROVIDER_LOGO = new ImageRessource("ICON_PAYMENT_PROVIDER_LOGO");
        public static IImage ICON_PAYMENTS_AMAZON_PAY = new ImageRessource("ICON_PAYMENTS_AMAZON_PAY");
        public static IImage ICON_PAYMENTS_AMEX = new ImageRessource("ICON_PAYMENTS_AMEX");
        public static IImage ICON_PAYMENTS_APPLEPAY = new ImageRessource("ICON_PAYMENTS_APPLEPAY");
        public static IImage ICON_PAYMENTS_CREDIT_CARD_OR_DEBIT = new ImageRessource("ICON_PAYMENTS_CREDIT_CARD_OR_DEBIT");
        public static IImage ICON_PAYMENTS_GOOGLE_PAY = new ImageRessource("ICON_PAYMENTS_GOOGLE_PAY");
        public static IImage ICON_PAYMENTS_CARD = new ImageRessource("ICON_PAYMENTS_CARD");
        public static IImage ICON_PAYMENTS_COMPANY = new ImageRessource("ICON_PAYMENTS_COMPANY");
        public static IImage ICON_PAYMENTS_HANDYRECHNUNG = new ImageRessource("ICON_PAYMENTS_HANDYRECHNUNG");
        public static IImage ICON_PAYMENTS_KLARNA = new ImageRessource("ICON_PAYMENTS_KLARNA");
        public static IImage ICON_PAYMENTS_MASTERCARD = new ImageRessource("ICON_PAYMENTS_MASTERCARD");
        public static IImage ICON_PAYMENTS_METHODS = new ImageRessource("ICON_PAYMENTS_METHODS");
        public static IImage ICON_PAYMENTS_NEW = new ImageRessource("ICON_PAYMENTS_NEW");
        public static IImage ICON_PAYMENTS_PAYPAL = new ImageRessource("ICON_PAYMENTS_PAYPAL");
        public static IImage ICON_PAYMENTS_PREPAY = new ImageRessource("ICON_PAYMENTS_PREPAY");
        public static IImage ICON_PAYMENTS_SEPA = new ImageRessource("ICON_PAYMENTS_SEPA");
        public static IImage ICON_PAYMENTS_TOP_UP = new ImageRessource("ICON_PAYMENTS_TOP_UP");
        public static IImage ICON_PAYMENTS_VISA = new ImageRessource("ICON_PAYMENTS_VISA");
        public static IImage ICON_RECENT_START = new ImageRessource("ICON_RECENT_START");
        public static IImage ICON_SETTINGS_ABOUT = new ImageRessource("ICON_SETTINGS_ABOUT");
        public static IImage ICON_SETTINGS_HELP = new ImageRessource("ICON_SETTINGS_HELP");
        public static IImage ICON_SETTINGS_NOTIFICATIONS = new ImageRessource("ICON_SETTINGS_NOTIFICATIONS");
        public static IImage ICON_SETTINGS_PROFILE = new ImageRessource("ICON_SETTINGS_PROFILE");
        public static IImage ICON_SETTINGS_SETTINGS = new ImageRessource("ICON_SETTINGS_SETTINGS");
        /// <summary>
        /// Station icons, one per transport mode named in the key.
        /// </summary>
        public static IImage ICON_STATION_BUS = new ImageRessource("ICON_STATION_BUS");
        public static IImage ICON_STATION_FERRY = new ImageRessource("ICON_STATION_FERRY");
        public static IImage ICON_STATION_LOCALTRAIN = new ImageRessource("ICON_STATION_LOCALTRAIN");
        public static IImage ICON_STATION_SBAHN = new ImageRessource("ICON_STATION_SBAHN");
        public static IImage ICON_STATION_TRAIN = new ImageRessource("ICON_STATION_TRAIN");
        public static IImage ICON_STATION_TRAM = new ImageRessource("ICON_STATION_TRAM");
        public static IImage ICON_STATION_UBAHN = new ImageRessource("ICON_STATION_UBAHN");
        /// <summary>
        /// Ticket card parts and controls; the top and bottom shape entries are separate images
        /// with their own keys.
        /// </summary>
        public static IImage ICON_TICKET_3DOTS = new ImageRessource("ICON_TICKET_3DOTS");
        public static IImage ICON_TICKET_AMOUNT_MINUS = new ImageRessource("ICON_TICKET_AMOUNT_MINUS");
        public static IImage ICON_TICKET_AMOUNT_PLUS = new ImageRessource("ICON_TICKET_AMOUNT_PLUS");
        public static IImage ICON_TICKET_HISTORY = new ImageRessource("ICON_TICKET_HISTORY");
        public static IImage ICON_TICKET_SHAPE_BOTTOM = new ImageRessource("ICON_TICKET_SHAPE_BOTTOM");
        public static IImage ICON_TICKET_SHAPE_TOP = new ImageRessource("ICON_TICKET_SHAPE_TOP");
        public static IImage ICON_TIME = new ImageRessource("ICON_TIME");
        public static IImage ICON_WARNING = new ImageRessource("ICON_WARNING");
        /// <summary>
        /// IMG_ entries use the same ImageRessource type as the ICON_ entries; the prefix appears
        /// only in the field name and key string.
        /// </summary>
        public static IImage IMG_WALLET_EMPTY = new ImageRessource("IMG_WALLET_EMPTY");
        public static IImage IMG_WATERMARK = new ImageRessource("IMG_WATERMARK");

        /// <summary>
        /// Placed after the IMG_ entries. Declaration position affects only initialization order,
        /// not which image a field holds.
        /// </summary>
        public static IImage ICON_TICKETINFO_OPEN = new ImageRessource("ICON_TICKETINFO_OPEN");
        public static IImage ICON_TICKETINFO_CLOSE = new ImageRessource("ICON_TICKETINFO_CLOSE");
        /// <summary>
        /// An instance is not needed to reach any image, since every field is static and accessed
        /// through the type name.
        /// </summary>
        public CommonImageRessource()
        {
        }
    }
}
