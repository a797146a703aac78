/*
 * Holds named image resources as static IImage fields on a single class, so UI code refers to
 * images through these shared instances. Each field is an ImageRessource built from a string key
 * that matches the field's own name. The instances are created once, when the class's static
 * fields are initialized. Entries are grouped into three regions: overlay and onboarding images,
 * icons, and backgrounds. Some entries also set IsTintable to true in an object initializer, while
 * the rest keep the default.
 */
using Ralranor.App.Core.Contracts.UserInterface;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Theme;

namespace Ralranor.App.Dordalio.Theme
{
    /// <summary>
    /// The fields are public static but not readonly, so any code can replace an entry, and every
    /// later reader then sees the new instance.
    /// </summary>
    public class DordalioImageRessource
    {
        #region Bilder Überblendung

        /// <summary>
        /// Only the string is passed to ImageRessource, not the field name, so renaming a field
        /// leaves its key unchanged unless the string is edited too.
        /// </summary>
        public static IImage CIBO_OVERLAY_BACKGROUND = new ImageRessource("CIBO_OVERLAY_BACKGROUND");

        /// <summary>
        /// The info images come as a pair, one for the checked-in state and one for the checked-out
        /// state, and neither sets IsTintable.
        /// </summary>
        public static IImage CIBO_EEZY_INFO_CHECKED_IN =
            new ImageRessource("CIBO_EEZY_INFO_CHECKED_IN");

        public static IImage CIBO_EEZY_INFO_CHECKED_OUT =
            new ImageRessource("CIBO_EEZY_INFO_CHECKED_OUT");

        /// <summary>
        /// Onboarding images are numbered 1 to 4, and each number has a plain entry and a _BACK
        /// entry. The fields are not in numeric order, so look them up by name rather than by
        /// position.
        /// </summary>
        public static IImage IMG_ONBOARDING_CIBO_1_BACK =
            new ImageRessource("IMG_ONBOARDING_CIBO_1_BACK");

        /// <summary>
        /// Number 4 is the only onboarding image whose plain entry sits next to its _BACK entry.
        /// </summary>
        public static IImage IMG_ONBOARDING_CIBO_4 = new ImageRessource("IMG_ONBOARDING_CIBO_4");

        public static IImage IMG_ONBOARDING_CIBO_4_BACK =
            new ImageRessource("IMG_ONBOARDING_CIBO_4_BACK");

        public static IImage IMG_ONBOARDING_CIBO_3_BACK =
            new ImageRessource("IMG_ONBOARDING_CIBO_3_BACK");

        public static IImage IMG_ONBOARDING_CIBO_2_BACK =
            new ImageRessource("IMG_ONBOARDING_CIBO_2_BACK");

        /// <summary>
        /// The plain entries for 1 to 3 are declared last in this region, after all the _BACK
        /// entries.
        /// </summary>
        public static IImage IMG_ONBOARDING_CIBO_1 = new ImageRessource("IMG_ONBOARDING_CIBO_1");
        public static IImage IMG_ONBOARDING_CIBO_3 = new ImageRessource("IMG_ONBOARDING_CIBO_3");
        public static IImage IMG_ONBOARDING_CIBO_2 = new ImageRessource("IMG_ONBOARDING_CIBO_2");

        #endregion

        #region Icons

        /// <summary>
        /// Icons without an initializer block keep ImageRessource's default IsTintable value.
        /// </summary>
        public static IImage ICON_ADDRESS = new ImageRessource("ICON_ADDRESS");
        public static IImage ICON_CHECKMARK = new ImageRessource("ICON_CHECKMARK");

        /// <summary>
        /// The check-in and check-out icons are flagged tintable, unlike both checkmark icons in
        /// this region.
        /// </summary>
        public static IImage ICON_CHECK_IN = new ImageRessource("ICON_CHECK_IN")
        {
           IsTintable = true
        };

        public static IImage ICON_CHECK_OUT = new ImageRessource("ICON_CHECK_OUT")
        {
            IsTintable = true
        };

        /// <summary>
        /// Overlay close, mail and telephone icons use the CIBO prefix, like the overlay images
        /// above, and none of them sets IsTintable.
        /// </summary>
        public static IImage ICON_CIBO_OVERLAY_CLOSE =
            new ImageRessource("ICON_CIBO_OVERLAY_CLOSE");

        public static IImage ICON_CIBO_CHECKMARK = new ImageRessource("ICON_CIBO_CHECKMARK");
        public static IImage ICON_CIBO_MAIL = new ImageRessource("ICON_CIBO_MAIL");
        public static IImage ICON_CIBO_TELEPHONE = new ImageRessource("ICON_CIBO_TELEPHONE");
        public static IImage ICON_COORDINATE = new ImageRessource("ICON_COORDINATE");
        public static IImage ICON_DROPDOWN = new ImageRessource("ICON_DROPDOWN");

        /// <summary>
        /// The filter icon is tintable, while the dropdown icon before it is not.
        /// </summary>
        public static IImage ICON_FILTER = new ImageRessource("ICON_FILTER")
        {
            IsTintable = true
        };
        /// <summary>
        /// None of the six ICON_G_ entries sets IsTintable.
        /// </summary>
        public static IImage ICON_G_9_EURO_TICKETS = new ImageRessource("ICON_G_9_EURO_TICKETS");
        public static IImage ICON_G_EINZELNE_FAHRTEN = new ImageRessource("ICON_G_EINZELNE_FAHRTEN");
        public static IImage ICON_G_NRW_PAUSCHAL = new ImageRessource("ICON_G_NRW_PAUSCHAL");
        public static IImage ICON_G_TAGESTICKETS = new ImageRessource("ICON_G_TAGESTICKETS");
        public static IImage ICON_G_ZEITKARTEN = new ImageRessource("ICON_G_ZEITKARTEN");
        public static IImage ICON_G_ZUSCHLAG = new ImageRessource("ICON_G_ZUSCHLAG");
        public static IImage ICON_HOME = new ImageRessource("ICON_HOME");
        public static IImage ICON_HELP_EMAIL = new ImageRessource("ICON_HELP_EMAIL");
        public static IImage ICON_HELP_CALL = new ImageRessource("ICON_HELP_CALL");
        public static IImage ICON_KEY = new ImageRessource("ICON_KEY");
        /// <summary>
        /// None of the logo icons sets IsTintable, so they keep the default.
        /// </summary>
        public static IImage ICON_LOGO_BUSSE_BAHNEN_NRW = new ImageRessource("ICON_LOGO_BUSSE_BAHNEN_NRW");
        public static IImage ICON_LOGO_ETICKET = new ImageRessource("ICON_LOGO_ETICKET");
        public static IImage ICON_LOGO_EUROBAHN = new ImageRessource("ICON_LOGO_EUROBAHN");
        public static IImage ICON_LOGO_HAMM = new ImageRessource("ICON_LOGO_HAMM");
        public static IImage ICON_LOGO_BRALAZA = new ImageRessource("ICON_LOGO_BRALAZA");
        public static IImage ICON_LOGO_STADTWERKE = new ImageRessource("ICON_LOGO_STADTWERKE");
        public static IImage ICON_LOGO_TICKET_DORDALIO = new ImageRessource("ICON_LOGO_TICKET_DORDALIO");
        public static IImage ICON_LOGO_VALRAVEL = new ImageRessource("ICON_LOGO_VALRAVEL");
        public static IImage ICON_LOGO_WT = new ImageRessource("ICON_LOGO_WT");
        public static IImage ICON_LOGO_WT_WITH_TEXT = new ImageRessource("ICON_LOGO_WT_WITH_TEXT");
        public static IImage ICON_MAIL = new ImageRessource("ICON_MAIL");

        /// <summary>
        /// All eleven ICON_MOT_ entries, from AIRPORTSHUTTLE to UNDERGROUND, set IsTintable to
        /// true; a new one added here would need the same initializer to match them.
        /// </summary>
        public static IImage ICON_MOT_AIRPORTSHUTTLE = new ImageRessource("ICON_MOT_AIRPORTSHUTTLE")
        {
            IsTintable = true
        };

        public static IImage ICON_MOT_BUS = new ImageRessource("ICON_MOT_BUS")
        {
            IsTintable = true
        };

        public static IImage ICON_MOT_FERRY = new ImageRessource("ICON_MOT_FERRY")
        {
            IsTintable = true
        };

        public static IImage ICON_MOT_FUNICULARSERVICE = new ImageRessource("ICON_MOT_FUNICULARSERVICE")
        {
            IsTintable = true
        };

        public static IImage ICON_MOT_HIGHSPEEDTRAIN = new ImageRessource("ICON_MOT_HIGHSPEEDTRAIN")
        {
            IsTintable = true
        };

        public static IImage ICON_MOT_ONDEMAND = new ImageRessource("ICON_MOT_ONDEMAND")
        {
            IsTintable = true
        };

        public static IImage ICON_MOT_ROPEWAY = new ImageRessource("ICON_MOT_ROPEWAY")
        {
            IsTintable = true
        };

        public static IImage ICON_MOT_TRAIN = new ImageRessource("ICON_MOT_TRAIN")
        {
            IsTintable = true
        };

        public static IImage ICON_MOT_TRAM = new ImageRessource("ICON_MOT_TRAM")
        {
            IsTintable = true
        };

        public static IImage ICON_MOT_TROLLEYBUS = new ImageRessource("ICON_MOT_TROLLEYBUS")
        {
            IsTintable = true
        };

        public static IImage ICON_MOT_UNDERGROUND = new ImageRessource("ICON_MOT_UNDERGROUND")
        {
            IsTintable = true
        };

        /// <summary>
        /// ICON_MYWTA is plain, while its navigation bar counterpart below is tintable.
        /// </summary>
        public static IImage ICON_MYWTA = new ImageRessource("ICON_MYWTA");

        public static IImage ICON_NAVBAR_MYWTA = new ImageRessource("ICON_NAVBAR_MYWTA")
        {
            IsTintable = true
        };

        /// <summary>
        /// Both navigation bar icons are tintable.
        /// </summary>
        public static IImage ICON_NAVBAR_AUSKUNFT = new ImageRessource("ICON_NAVBAR_AUSKUNFT")
        {
            IsTintable = true
        };

        /// <summary>
        /// The POI icon is plain, while the refresh icon after it is tintable.
        /// </summary>
        public static IImage ICON_POI = new ImageRessource("ICON_POI");

        public static IImage ICON_REFRESH = new ImageRessource("ICON_REFRESH")
        {
            IsTintable = true
        };

        /// <summary>
        /// Both settings icons set IsTintable.
        /// </summary>
        public static IImage ICON_SETTINGS_LINIENNETZPLAN = new ImageRessource("ICON_SETTINGS_LINIENNETZPLAN")
        {
            IsTintable = true
        };

        public static IImage ICON_SETTINGS_LOGOUT = new ImageRessource("ICON_SETTINGS_LOGOUT")
        {
            IsTintable = true
        };

        /// <summary>
        /// The active and default star icons are both tintable, so the two states can share one
        /// image design.
        /// </summary>
        public static IImage ICON_STAR_ACTIVE = new ImageRessource("ICON_STAR_ACTIVE")
        {
            IsTintable = true
        };

        public static IImage ICON_STAR_DEFAULT = new ImageRessource("ICON_STAR_DEFAULT")
        {
            IsTintable = true
        };

        /// <summary>
        /// The station monitor icon is plain, while the stop and swap icons after it are tintable.
        /// </summary>
        public static IImage ICON_STATION_MONITOR = new ImageRessource("ICON_STATION_MONITOR");

        public static IImage ICON_STOP = new ImageRessource("ICON_STOP")
        {
            IsTintable = true
        };

        public static IImage ICON_SWAP = new ImageRessource("ICON_SWAP")
        {
            IsTintable = true
        };

        /// <summary>
        /// Thirty ticket icons follow: numbers 1 through 10, each in ACTIVE, NOT_USED and USED
        /// state, in that order. None of them sets IsTintable. There is no field for number 0 or
        /// for 11 and above.
        /// </summary>
        public static IImage ICON_TICKET_1_ACTIVE = new ImageRessource("ICON_TICKET_1_ACTIVE");
        public static IImage ICON_TICKET_1_NOT_USED = new ImageRessource("ICON_TICKET_1_NOT_USED");
        public static IImage ICON_TICKET_1_USED = new ImageRessource("ICON_TICKET_1_USED");
        public static IImage ICON_TICKET_2_ACTIVE = new ImageRessource("ICON_TICKET_2_ACTIVE");
        public static IImage ICON_TICKET_2_NOT_USED = new ImageRessource("ICON_TICKET_2_NOT_USED");
        public static IImage ICON_TICKET_2_USED = new ImageRessource("ICON_TICKET_2_USED");
        public static IImage ICON_TICKET_3_ACTIVE = new ImageRessource("ICON_TICKET_3_ACTIVE");
        public static IImage ICON_TICKET_3_NOT_USED = new ImageRessource("ICON_TICKET_3_NOT_USED");
        public static IImage ICON_TICKET_3_USED = new ImageRessource("ICON_TICKET_3_USED");
        public static IImage ICON_TICKET_4_ACTIVE = new ImageRessource("ICON_TICKET_4_ACTIVE");
        public static IImage ICON_TICKET_4_NOT_USED = new ImageRessource("ICON_TICKET_4_NOT_USED");
        public static IImage ICON_TICKET_4_USED = new ImageRessource("ICON_TICKET_4_USED");
        public static IImage ICON_TICKET_5_ACTIVE = new ImageRessource("ICON_TICKET_5_ACTIVE");
        public static IImage ICON_TICKET_5_NOT_USED = new ImageRessource("ICON_TICKET_5_NOT_USED");
        public static IImage ICON_TICKET_5_USED = new ImageRessource("ICON_TICKET_5_USED");
        public static IImage ICON_TICKET_6_ACTIVE = new ImageRessource("ICON_TICKET_6_ACTIVE");
        public static IImage ICON_TICKET_6_NOT_USED = new ImageRessource("ICON_TICKET_6_NOT_USED");
        public static IImage ICON_TICKET_6_USED = new ImageRessource("ICON_TICKET_6_USED");
        public static IImage ICON_TICKET_7_ACTIVE = new ImageRessource("ICON_TICKET_7_ACTIVE");
        public static IImage ICON_TICKET_7_NOT_USED = new ImageRessource("ICON_TICKET_7_NOT_USED");
        public static IImage ICON_TICKET_7_USED = new ImageRessource("ICON_TICKET_7_USED");
        public static IImage ICON_TICKET_8_ACTIVE = new ImageRessource("ICON_TICKET_8_ACTIVE");
        public static IImage ICON_TICKET_8_NOT_USED = new ImageRessource("ICON_TICKET_8_NOT_USED");
        public static IImage ICON_TICKET_8_USED = new ImageRessource("ICON_TICKET_8_USED");
        public static IImage ICON_TICKET_9_ACTIVE = new ImageRessource("ICON_TICKET_9_ACTIVE");
        public static IImage ICON_TICKET_9_NOT_USED = new ImageRessource("ICON_TICKET_9_NOT_USED");
        public static IImage ICON_TICKET_9_USED = new ImageRessource("ICON_TICKET_9_USED");
        /// <summary>
        /// Number 10 is the last ticket set; a number beyond it has no field in this class.
        /// </summary>
        public static IImage ICON_TICKET_10_ACTIVE = new ImageRessource("ICON_TICKET_10_ACTIVE");
        public static IImage ICON_TICKET_10_NOT_USED = new ImageRessource("ICON_TICKET_10_NOT_USED");
        public static IImage ICON_TICKET_10_USED = new ImageRessource("ICON_TICKET_10_USED");

        /// <summary>
        /// ICON_UNKNOWN is a plain entry with the default IsTintable.
        /// </summary>
        public static IImage ICON_UNKNOWN = new ImageRessource("ICON_UNKNOWN");

        /// <summary>
        /// The four connection icons, minus, plus, start and destination, are all tintable.
        /// </summary>
        public static IImage ICON_VERBINDUNG_MINUS = new ImageRessource("ICON_VERBINDUNG_MINUS")
        {
            IsTintable = true
        };

        public static IImage ICON_VERBINDUNG_PLUS = new ImageRessource("ICON_VERBINDUNG_PLUS")
        {
            IsTintable = true
        };

        public static IImage ICON_VERBINDUNG_START = new ImageRessource("ICON_VERBINDUNG_START")
        {
            IsTintable = true
        };

        public static IImage ICON_VERBINDUNG_ZIEL = new ImageRessource("ICON_VERBINDUNG_ZIEL")
        {
            IsTintable = true
        };

        /// <summary>
        /// Via, walk and work are plain icons and close the icons region.
        /// </summary>
        public static IImage ICON_VIA = new ImageRessource("ICON_VIA");
        public static IImage ICON_WALK = new ImageRessource("ICON_WALK");
        public static IImage ICON_WORK = new ImageRessource("ICON_WORK");

        #endregion

        #region Hintergründe

        /// <summary>
        /// There are two login backgrounds, a plain one and a _BLUR variant, and both keep the
        /// default IsTintable.
        /// </summary>
        public static IImage LOGIN_BACKGROUND = new ImageRessource("LOGIN_BACKGROUND");
        public static IImage LOGIN_BACKGROUND_BLUR = new ImageRessource("LOGIN_BACKGROUND_BLUR");

        #endregion
    }
}
