/*
 * Declares a fixed catalogue of image handles as public static fields. Each handle is an
 * ImageRessource built from a string key equal to the field's own name and exposed through the
 * IImage contract. Callers read a field instead of building a handle from a literal string, so
 * each key's text lives in one place. Entries split into ICON_ and IMG_ groups; only ICON_ entries
 * ever set IsTintable to true, and not all of them do. The class holds no instance state, no field
 * reads another, and nothing here loads or checks the underlying asset.
 */
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Theme;

namespace Ralranor.App.Norravia.Theme
{
    /// <summary>
    /// Acts only as a container: every member apart from the constructor is a static field, so an
    /// instance gives access to nothing that the type name alone does not.
    /// </summary>
    public class NorraviaImageRessource
    {
        /// <summary>
        /// Empty public constructor that initialises nothing, because all data sits in static
        /// fields that belong to the type rather than to an instance.
        /// </summary>
        public NorraviaImageRessource()
        {
        }

        /// <summary>
        /// Static initialisers run once, before the fields are first used, so every read of a given
        /// field returns the same ImageRessource object rather than a new one. The fields are not
        /// readonly, so an assignment anywhere replaces the handle for all later readers. The
        /// object initializer sets IsTintable right after the constructor runs; entries that omit
        /// it keep whatever value ImageRessource gives by default.
        /// </summary>
        public static IImage ICON_3DTOUCH_TICKET_DAY = new ImageRessource("ICON_3DTOUCH_TICKET_DAY") { IsTintable = true };
        public static IImage ICON_3DTOUCH_TICKET_SINGLE = new ImageRessource("ICON_3DTOUCH_TICKET_SINGLE") { IsTintable = true };
        public static IImage ICON_3DTOUCH_WALLET = new ImageRessource("ICON_3DTOUCH_WALLET") { IsTintable = true };
        public static IImage ICON_ADDRESS = new ImageRessource("ICON_ADDRESS") { IsTintable = true };
        /// <summary>
        /// These area icons are ICON_ entries created without IsTintable, like the inactive area
        /// variants, the checkout icons, the help background and the ticket logos. They keep the
        /// ImageRessource default instead of being flagged.
        /// </summary>
        public static IImage ICON_AREA_BERLIN_AB = new ImageRessource("ICON_AREA_BERLIN_AB");
        public static IImage ICON_AREA_BERLIN_ABC = new ImageRessource("ICON_AREA_BERLIN_ABC");
        public static IImage ICON_AREA_BERLIN_BC = new ImageRessource("ICON_AREA_BERLIN_BC");
        /// <summary>
        /// To flag either checkout icon, add the same object initializer the tintable entries use;
        /// the key string stays as it is.
        /// </summary>
        public static IImage ICON_CHECKOUT_AMAZON_PAY = new ImageRessource("ICON_CHECKOUT_AMAZON_PAY");
        public static IImage ICON_CHECKOUT_PAYPAL = new ImageRessource("ICON_CHECKOUT_PAYPAL");
        public static IImage ICON_COORDINATE = new ImageRessource("ICON_COORDINATE") { IsTintable = true };
        public static IImage ICON_HELP_BACKGROUND = new ImageRessource("ICON_HELP_BACKGROUND");
        public static IImage ICON_HELP_MAIL_ARROW = new ImageRessource("ICON_HELP_MAIL_ARROW") { IsTintable = true };
        /// <summary>
        /// The inactive area entries are declared BC, AB, ABC rather than in the order of their
        /// active counterparts. No initialiser here reads another field, so declaration order has
        /// no effect on the values created.
        /// </summary>
        public static IImage ICON_INACTIVE_AREA_BERLIN_BC = new ImageRessource("ICON_INACTIVE_AREA_BERLIN_BC");
        public static IImage ICON_INACTIVE_AREA_BERLIN_AB = new ImageRessource("ICON_INACTIVE_AREA_BERLIN_AB");
        public static IImage ICON_INACTIVE_AREA_BERLIN_ABC = new ImageRessource("ICON_INACTIVE_AREA_BERLIN_ABC");
        /// <summary>
        /// Every ICON_MOT_ entry from here down to the underground icon sets IsTintable to true, so
        /// the whole group shares one flag value.
        /// </summary>
        public static IImage ICON_MOT_AIRPORTSHUTTLE = new ImageRessource("ICON_MOT_AIRPORTSHUTTLE") { IsTintable = true };
        public static IImage ICON_MOT_BUS = new ImageRessource("ICON_MOT_BUS") { IsTintable = true };
        public static IImage ICON_MOT_FERRY = new ImageRessource("ICON_MOT_FERRY") { IsTintable = true };
        public static IImage ICON_MOT_FUNICULARSERVICE = new ImageRessource("ICON_MOT_FUNICULARSERVICE") { IsTintable = true };
        public static IImage ICON_MOT_HIGHSPEEDTRAIN = new ImageRessource("ICON_MOT_HIGHSPEEDTRAIN") { IsTintable = true };
        public static IImage ICON_MOT_ONDEMAND = new ImageRessource("ICON_MOT_ONDEMAND") { IsTintable = true };
        public static IImage ICON_MOT_ROPEWAY = new ImageRessource("ICON_MOT_ROPEWAY") { IsTintable = true };
        public static IImage ICON_MOT_TRAIN = new ImageRessource("ICON_MOT_TRAIN") { IsTintable = true };
        public static IImage ICON_MOT_TRAM = new ImageRessource("ICON_MOT_TRAM") { IsTintable = true };
        public static IImage ICON_MOT_TROLLEYBUS = new ImageRessource("ICON_MOT_TROLLEYBUS") { IsTintable = true };
        public static IImage ICON_MOT_UNDERGROUND = new ImageRessource("ICON_MOT_UNDERGROUND") { IsTintable = true };
        /// <summary>
        /// The plain and _ACTIVE navbar entries are separate handles with separate keys, both
        /// flagged tintable; choosing between them is left to the caller.
        /// </summary>
        public static IImage ICON_NAVBAR_MYBVG = new ImageRessource("ICON_NAVBAR_MYBVG") { IsTintable = true };
        public static IImage ICON_NAVBAR_MYBVG_ACTIVE = new ImageRessource("ICON_NAVBAR_MYBVG_ACTIVE") { IsTintable = true };
        /// <summary>
        /// ICON_PARAMTYPE_ entries follow the same pattern: one key per parameter type, each with
        /// IsTintable set.
        /// </summary>
        public static IImage ICON_PARAMTYPE_DATE_OF_BIRTH = new ImageRessource("ICON_PARAMTYPE_DATE_OF_BIRTH") { IsTintable = true };
        public static IImage ICON_PARAMTYPE_SOCIALPASS_ID = new ImageRessource("ICON_PARAMTYPE_SOCIALPASS_ID") { IsTintable = true };
        public static IImage ICON_PARAMTYPE_VBB_NO = new ImageRessource("ICON_PARAMTYPE_VBB_NO") { IsTintable = true };
        public static IImage ICON_POI = new ImageRessource("ICON_POI") { IsTintable = true };
        public static IImage ICON_STOP = new ImageRessource("ICON_STOP") { IsTintable = true };
        /// <summary>
        /// The two ticket logo icons differ from the neighbouring tintable icons only in leaving
        /// IsTintable unset.
        /// </summary>
        public static IImage ICON_TICKET_LOGOBVG = new ImageRessource("ICON_TICKET_LOGOBVG");
        public static IImage ICON_TICKET_LOGOVBB = new ImageRessource("ICON_TICKET_LOGOVBB");
        /// <summary>
        /// Time icons exist only for 48H, 4D, 5D, 6D and 72H. A caller needing any other duration
        /// must add a field here with a matching key.
        /// </summary>
        public static IImage ICON_TIME_48H = new ImageRessource("ICON_TIME_48H") { IsTintable = true };
        public static IImage ICON_TIME_4D = new ImageRessource("ICON_TIME_4D") { IsTintable = true };
        public static IImage ICON_TIME_5D = new ImageRessource("ICON_TIME_5D") { IsTintable = true };
        public static IImage ICON_TIME_6D = new ImageRessource("ICON_TIME_6D") { IsTintable = true };
        public static IImage ICON_TIME_72H = new ImageRessource("ICON_TIME_72H") { IsTintable = true };
        /// <summary>
        /// The user icons pair REGULAR and REDUCED with _INACTIVE variants, while BIKE and GROUP
        /// have a single entry each with no inactive form.
        /// </summary>
        public static IImage ICON_USER_BIKE = new ImageRessource("ICON_USER_BIKE") { IsTintable = true };
        public static IImage ICON_USER_GROUP = new ImageRessource("ICON_USER_GROUP") { IsTintable = true };
        public static IImage ICON_USER_REDUCED = new ImageRessource("ICON_USER_REDUCED") { IsTintable = true };
        /// <summary>
        /// Unlike the inactive area icons above, the _INACTIVE user icons do set IsTintable, so the
        /// inactive naming does not predict the flag in this class.
        /// </summary>
        public static IImage ICON_USER_REDUCED_INACTIVE = new ImageRessource("ICON_USER_REDUCED_INACTIVE") { IsTintable = true };
        public static IImage ICON_USER_REGULAR = new ImageRessource("ICON_USER_REGULAR") { IsTintable = true };
        public static IImage ICON_USER_REGULAR_INACTIVE = new ImageRessource("ICON_USER_REGULAR_INACTIVE") { IsTintable = true };
        public static IImage ICON_WALK = new ImageRessource("ICON_WALK") { IsTintable = true };
        /// <summary>
        /// From here to the end every entry is an IMG_ field created without IsTintable.
        /// </summary>
        public static IImage IMG_ASK_LOCATION = new ImageRessource("IMG_ASK_LOCATION");
        public static IImage IMG_ASK_NOTIFICATIONS = new ImageRessource("IMG_ASK_NOTIFICATIONS");
        public static IImage IMG_FORCE_APP_UPDATE = new ImageRessource("IMG_FORCE_APP_UPDATE");
        /// <summary>
        /// The onboarding keys are numbered 1 to 3, but nothing in this class ties those numbers to
        /// an order of display.
        /// </summary>
        public static IImage IMG_ONBOARDING_1 = new ImageRessource("IMG_ONBOARDING_1");
        public static IImage IMG_ONBOARDING_2 = new ImageRessource("IMG_ONBOARDING_2");
        public static IImage IMG_ONBOARDING_3 = new ImageRessource("IMG_ONBOARDING_3");
        /// <summary>
        /// The price level images use the same AB, ABC and BC suffixes as the area icons but are
        /// separate handles with their own keys, so changing one group leaves the other untouched.
        /// </summary>
        public static IImage IMG_PRICELEVEL_AB = new ImageRessource("IMG_PRICELEVEL_AB");
        public static IImage IMG_PRICELEVEL_ABC = new ImageRessource("IMG_PRICELEVEL_ABC");
        public static IImage IMG_PRICELEVEL_BC = new ImageRessource("IMG_PRICELEVEL_BC");
        public static IImage IMG_PROVIDE_LOCATION = new ImageRessource("IMG_PROVIDE_LOCATION");
        public static IImage IMG_TICKET_VALIDITY = new ImageRessource("IMG_TICKET_VALIDITY");
        /// <summary>
        /// IMG_PG_ entries mostly come in _LARGE and _SMALL pairs that differ only in the suffix of
        /// both field name and key. For example, IMG_PG_7D_TIME_TICKETS_LARGE pairs with
        /// IMG_PG_7D_TIME_TICKETS_SMALL.
        /// </summary>
        public static IImage IMG_PG_7D_TIME_TICKETS_LARGE = new ImageRessource("IMG_PG_7D_TIME_TICKETS_LARGE");
        public static IImage IMG_PG_7D_TIME_TICKETS_SMALL = new ImageRessource("IMG_PG_7D_TIME_TICKETS_SMALL");
        /// <summary>
        /// Some groups add a _LARGE_SHOP variant and, for bundles, a _REDUCED_LARGE one, and
        /// neither has a _SMALL counterpart. Code that builds a field name from a size suffix
        /// therefore cannot assume every combination exists.
        /// </summary>
        public static IImage IMG_PG_BUNDLE_SHORT_TRIP_TICKETS_LARGE_SHOP = new ImageRessource("IMG_PG_BUNDLE_SHORT_TRIP_TICKETS_LARGE_SHOP");
        public static IImage IMG_PG_BUNDLE_SHORT_TRIP_TICKETS_LARGE = new ImageRessource("IMG_PG_BUNDLE_SHORT_TRIP_TICKETS_LARGE");
        public static IImage IMG_PG_BUNDLE_SHORT_TRIP_TICKETS_REDUCED_LARGE = new ImageRessource("IMG_PG_BUNDLE_SHORT_TRIP_TICKETS_REDUCED_LARGE");
        public static IImage IMG_PG_BUNDLE_SHORT_TRIP_TICKETS_SMALL = new ImageRessource("IMG_PG_BUNDLE_SHORT_TRIP_TICKETS_SMALL");
        public static IImage IMG_PG_BUNDLE_SINGLE_TRIP_TICKETS_LARGE_SHOP = new ImageRessource("IMG_PG_BUNDLE_SINGLE_TRIP_TICKETS_LARGE_SHOP");
        public static IImage IMG_PG_BUNDLE_SINGLE_TRIP_TICKETS_LARGE = new ImageRessource("IMG_PG_BUNDLE_SINGLE_TRIP_TICKETS_LARGE");
        public static IImage IMG_PG_BUNDLE_SINGLE_TRIP_TICKETS_REDUCED_LARGE = new ImageRessource("IMG_PG_BUNDLE_SINGLE_TRIP_TICKETS_REDUCED_LARGE");
        public static IImage IMG_PG_BUNDLE_SINGLE_TRIP_TICKETS_SMALL = new ImageRessource("IMG_PG_BUNDLE_SINGLE_TRIP_TICKETS_SMALL");

        public static IImage IMG_PG_CITYTOUR_CARDS_LARGE = new ImageRessource("IMG_PG_CITYTOUR_CARDS_LARGE");
        public static IImage IMG_PG_CITYTOUR_CARDS_SMALL = new ImageRessource("IMG_PG_CITYTOUR_CARDS_SMALL");
        public static IImage IMG_PG_DAY_TICKETS_BIKE_LARGE = new ImageRessource("IMG_PG_DAY_TICKETS_BIKE_LARGE");
        public static IImage IMG_PG_DAY_TICKETS_BIKE_SMALL = new ImageRessource("IMG_PG_DAY_TICKETS_BIKE_SMALL");
        public static IImage IMG_PG_DAY_TICKETS_EXTENSION_LARGE = new ImageRessource("IMG_PG_DAY_TICKETS_EXTENSION_LARGE");
        public static IImage IMG_PG_DAY_TICKETS_EXTENSION_SMALL = new ImageRessource("IMG_PG_DAY_TICKETS_EXTENSION_SMALL");
        public static IImage IMG_PG_DAY_TICKETS_LARGE = new ImageRessource("IMG_PG_DAY_TICKETS_LARGE");
        public static IImage IMG_PG_DAY_TICKETS_SMALL = new ImageRessource("IMG_PG_DAY_TICKETS_SMALL");
        /// <summary>
        /// The SMALL_GROUP pair puts the size suffix after the group word. That gives keys such as
        /// IMG_PG_DAY_TICKETS_SMALL_GROUP_SMALL, where SMALL appears twice with two roles.
        /// </summary>
        public static IImage IMG_PG_DAY_TICKETS_SMALL_GROUP_LARGE = new ImageRessource("IMG_PG_DAY_TICKETS_SMALL_GROUP_LARGE");
        public static IImage IMG_PG_DAY_TICKETS_SMALL_GROUP_SMALL = new ImageRessource("IMG_PG_DAY_TICKETS_SMALL_GROUP_SMALL");
        public static IImage IMG_PG_EASYCITYPASS_LARGE = new ImageRessource("IMG_PG_EASYCITYPASS_LARGE");
        public static IImage IMG_PG_EASYCITYPASS_SMALL = new ImageRessource("IMG_PG_EASYCITYPASS_SMALL");
        public static IImage IMG_PG_EXTENSION_TICKETS_LARGE = new ImageRessource("IMG_PG_EXTENSION_TICKETS_LARGE");
        public static IImage IMG_PG_EXTENSION_TICKETS_SMALL = new ImageRessource("IMG_PG_EXTENSION_TICKETS_SMALL");
        public static IImage IMG_PG_FLEX_TICKETS_LARGE_SHOP = new ImageRessource("IMG_PG_FLEX_TICKETS_LARGE_SHOP");
        public static IImage IMG_PG_FLEX_TICKETS_LARGE = new ImageRessource("IMG_PG_FLEX_TICKETS_LARGE");
        public static IImage IMG_PG_FLEX_TICKETS_SMALL = new ImageRessource("IMG_PG_FLEX_TICKETS_SMALL");
        /// <summary>
        /// The 9_EURO pair lists SMALL before LARGE, the reverse of the surrounding entries; this
        /// has no effect, since each field is initialised independently.
        /// </summary>
        public static IImage IMG_PG_MONTH_TIME_9_EURO_TICKET_SMALL = new ImageRessource("IMG_PG_MONTH_TIME_9_EURO_TICKET_SMALL");
        public static IImage IMG_PG_MONTH_TIME_9_EURO_TICKET_LARGE = new ImageRessource("IMG_PG_MONTH_TIME_9_EURO_TICKET_LARGE");
        public static IImage IMG_PG_MONTH_TIME_TICKETS_APPRENTICE_LARGE = new ImageRessource("IMG_PG_MONTH_TIME_TICKETS_APPRENTICE_LARGE");
        public static IImage IMG_PG_MONTH_TIME_TICKETS_APPRENTICE_SMALL = new ImageRessource("IMG_PG_MONTH_TIME_TICKETS_APPRENTICE_SMALL");
        public static IImage IMG_PG_MONTH_TIME_TICKETS_APPRENTICE_STUDENT_LARGE = new ImageRessource("IMG_PG_MONTH_TIME_TICKETS_APPRENTICE_STUDENT_LARGE");
        public static IImage IMG_PG_MONTH_TIME_TICKETS_APPRENTICE_STUDENT_SMALL = new ImageRessource("IMG_PG_MONTH_TIME_TICKETS_APPRENTICE_STUDENT_SMALL");
        public static IImage IMG_PG_MONTH_TIME_TICKETS_BIKE_LARGE = new ImageRessource("IMG_PG_MONTH_TIME_TICKETS_BIKE_LARGE");
        public static IImage IMG_PG_MONTH_TIME_TICKETS_BIKE_SMALL = new ImageRessource("IMG_PG_MONTH_TIME_TICKETS_BIKE_SMALL");
        public static IImage IMG_PG_MONTH_TIME_TICKETS_LARGE = new ImageRessource("IMG_PG_MONTH_TIME_TICKETS_LARGE");
        public static IImage IMG_PG_MONTH_TIME_TICKETS_SMALL = new ImageRessource("IMG_PG_MONTH_TIME_TICKETS_SMALL");
        public static IImage IMG_PG_MONTH_TIME_TICKETS_SOCIAL_LARGE = new ImageRessource("IMG_PG_MONTH_TIME_TICKETS_SOCIAL_LARGE");
        public static IImage IMG_PG_MONTH_TIME_TICKETS_SOCIAL_SMALL = new ImageRessource("IMG_PG_MONTH_TIME_TICKETS_SOCIAL_SMALL");
        public static IImage IMG_PG_MONTH_TIME_TICKETS_STUDENT_LARGE = new ImageRessource("IMG_PG_MONTH_TIME_TICKETS_STUDENT_LARGE");
        public static IImage IMG_PG_MONTH_TIME_TICKETS_STUDENT_SMALL = new ImageRessource("IMG_PG_MONTH_TIME_TICKETS_STUDENT_SMALL");
        public static IImage IMG_PG_QUEERCITYPASS_LARGE = new ImageRessource("IMG_PG_QUEERCITYPASS_LARGE");
        public static IImage IMG_PG_QUEERCITYPASS_SMALL = new ImageRessource("IMG_PG_QUEERCITYPASS_SMALL");
        public static IImage IMG_PG_SHORT_TRIP_TICKETS_BIKE_LARGE = new ImageRessource("IMG_PG_SHORT_TRIP_TICKETS_BIKE_LARGE");
        public static IImage IMG_PG_SHORT_TRIP_TICKETS_BIKE_SMALL = new ImageRessource("IMG_PG_SHORT_TRIP_TICKETS_BIKE_SMALL");
        public static IImage IMG_PG_SHORT_TRIP_TICKETS_LARGE = new ImageRessource("IMG_PG_SHORT_TRIP_TICKETS_LARGE");
        public static IImage IMG_PG_SHORT_TRIP_TICKETS_SMALL = new ImageRessource("IMG_PG_SHORT_TRIP_TICKETS_SMALL");
        public static IImage IMG_PG_SINGLE_TRIP_TICKETS_BIKE_LARGE = new ImageRessource("IMG_PG_SINGLE_TRIP_TICKETS_BIKE_LARGE");
        public static IImage IMG_PG_SINGLE_TRIP_TICKETS_BIKE_SMALL = new ImageRessource("IMG_PG_SINGLE_TRIP_TICKETS_BIKE_SMALL");
        public static IImage IMG_PG_SINGLE_TRIP_TICKETS_LARGE = new ImageRessource("IMG_PG_SINGLE_TRIP_TICKETS_LARGE");
        public static IImage IMG_PG_SINGLE_TRIP_TICKETS_SMALL = new ImageRessource("IMG_PG_SINGLE_TRIP_TICKETS_SMALL");
        public static IImage IMG_PG_WELCOME_CARDS_LARGE = new ImageRessource("IMG_PG_WELCOME_CARDS_LARGE");
        public static IImage IMG_PG_WELCOME_CARDS_MUSEUMINSEL_LARGE = new ImageRessource("IMG_PG_WELCOME_CARDS_MUSEUMINSEL_LARGE");
        public static IImage IMG_PG_WELCOME_CARDS_MUSEUMINSEL_SMALL = new ImageRessource("IMG_PG_WELCOME_CARDS_MUSEUMINSEL_SMALL");
        public static IImage IMG_PG_WELCOME_CARDS_SMALL = new ImageRessource("IMG_PG_WELCOME_CARDS_SMALL");
        /// <summary>
        /// IMG_PG_YEAR_TIME_TICKETS has no size suffix, so it is the only handle for that group
        /// whatever size is wanted.
        /// </summary>
        public static IImage IMG_PG_YEAR_TIME_TICKETS = new ImageRessource("IMG_PG_YEAR_TIME_TICKETS");

        /// <summary>
        /// Like the year entry, IMG_PG_DEUTSCHLAND_TICKET has a single unsized handle, and its key
        /// again equals the field name; the space before the argument list changes nothing.
        /// </summary>
        public static IImage IMG_PG_DEUTSCHLAND_TICKET = new ImageRessource ("IMG_PG_DEUTSCHLAND_TICKET");
    }
}
