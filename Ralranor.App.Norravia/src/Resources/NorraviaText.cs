/*
 * Each field wraps one NorraviaTextEnum member in a TextResourceApp, so every use of a key shares
 * the same ITextResource instance and callers can pass the field wherever an ITextResource is
 * expected. Because the fields are static readonly, they are set before the class is first used
 * and can never be reassigned. A reference comparison against a field therefore always meets the
 * same object. No field holds display text itself; each only pairs a name with the enum member of
 * the same name.
 */
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Module.TicketingApp.Resources;

namespace Ralranor.App.Norravia
{
    /// <summary>
    /// The brand's text keys of NorraviaTextEnum that the app names, each created once in a static
    /// field; the resources cache resolves the key to the text of the current language.
    /// </summary>
    public static class NorraviaText
    {
        /// <summary>
        /// Field names match their enum member names one to one. Adding a key needs both a
        /// NorraviaTextEnum member and a field built the same way here, or the field will not
        /// compile.
        /// </summary>
        public static readonly ITextResource ACCESSIBILITY_STATEMENT_LINK = new TextResourceApp(NorraviaTextEnum.ACCESSIBILITY_STATEMENT_LINK);
        public static readonly ITextResource APPRENTICE_CARD_NUMBER_FORMAT = new TextResourceApp(NorraviaTextEnum.APPRENTICE_CARD_NUMBER_FORMAT);
        public static readonly ITextResource BILLING_AGREEMENT_DESCRIPTION = new TextResourceApp(NorraviaTextEnum.BILLING_AGREEMENT_DESCRIPTION);
        public static readonly ITextResource CONTINUE_WITH_NORRAVIA_ACCOUNT = new TextResourceApp(NorraviaTextEnum.CONTINUE_WITH_NORRAVIA_ACCOUNT);
        public static readonly ITextResource DELETE_PROFILE_BUTTON = new TextResourceApp(NorraviaTextEnum.DELETE_PROFILE_BUTTON);
        public static readonly ITextResource DELETE_PROFILE_DESCRIPTION = new TextResourceApp(NorraviaTextEnum.DELETE_PROFILE_DESCRIPTION);
        public static readonly ITextResource EMPLOYEE_IDENTIFICATION_CARD_NUMBER_FORMAT = new TextResourceApp(NorraviaTextEnum.EMPLOYEE_IDENTIFICATION_CARD_NUMBER_FORMAT);
        public static readonly ITextResource EMPLOYEE_TICKETS_NOTIFICATION_TEXT = new TextResourceApp(NorraviaTextEnum.EMPLOYEE_TICKETS_NOTIFICATION_TEXT);
        public static readonly ITextResource EMPLOYEE_TICKETS_NOTIFICATION_TITLE = new TextResourceApp(NorraviaTextEnum.EMPLOYEE_TICKETS_NOTIFICATION_TITLE);
        public static readonly ITextResource ERROR_SAVING_FINGERPRINT = new TextResourceApp(NorraviaTextEnum.ERROR_SAVING_FINGERPRINT);
        public static readonly ITextResource FLEX_TICKETS_NOTIFICATION_TITLE = new TextResourceApp(NorraviaTextEnum.FLEX_TICKETS_NOTIFICATION_TITLE);
        public static readonly ITextResource FLEX_TICKET_ALREADY_IN_WALLET = new TextResourceApp(NorraviaTextEnum.FLEX_TICKET_ALREADY_IN_WALLET);
        public static readonly ITextResource FLEX_TICKET_ALREADY_IN_WALLET_CONTINUE = new TextResourceApp(NorraviaTextEnum.FLEX_TICKET_ALREADY_IN_WALLET_CONTINUE);
        public static readonly ITextResource GOOGLE_PAY_MERCHANT_NAME = new TextResourceApp(NorraviaTextEnum.GOOGLE_PAY_MERCHANT_NAME);
        public static readonly ITextResource HELP_EMAIL_DESCRIPTION = new TextResourceApp(NorraviaTextEnum.HELP_EMAIL_DESCRIPTION);
        public static readonly ITextResource IMPRINT_NORRAVIA = new TextResourceApp(NorraviaTextEnum.IMPRINT_NORRAVIA);
        public static readonly ITextResource IMPRINT_PERSPECTIVE = new TextResourceApp(NorraviaTextEnum.IMPRINT_PERSPECTIVE);
        /// <summary>
        /// The four Berlin area labels are separate keys. Each zone combination (AB, ABC, BC) and
        /// the short form are resolved independently.
        /// </summary>
        public static readonly ITextResource LBL_AREA_BERLIN_AB = new TextResourceApp(NorraviaTextEnum.LBL_AREA_BERLIN_AB);
        public static readonly ITextResource LBL_AREA_BERLIN_ABC = new TextResourceApp(NorraviaTextEnum.LBL_AREA_BERLIN_ABC);
        public static readonly ITextResource LBL_AREA_BERLIN_BC = new TextResourceApp(NorraviaTextEnum.LBL_AREA_BERLIN_BC);
        public static readonly ITextResource LBL_AREA_BERLIN_SHORT = new TextResourceApp(NorraviaTextEnum.LBL_AREA_BERLIN_SHORT);
        public static readonly ITextResource LBL_GRP_LONGTERM_TICKETS = new TextResourceApp(NorraviaTextEnum.LBL_GRP_LONGTERM_TICKETS);
        public static readonly ITextResource LBL_PG_24H_KARTE = new TextResourceApp(NorraviaTextEnum.LBL_PG_24H_KARTE);
        public static readonly ITextResource LBL_PG_BRALAZA_APP = new TextResourceApp(NorraviaTextEnum.LBL_PG_BRALAZA_APP);
        public static readonly ITextResource LBL_PG_HVV_APP = new TextResourceApp(NorraviaTextEnum.LBL_PG_HVV_APP);
        public static readonly ITextResource LBL_PG_SINGLE_TRIP_TICKETS = new TextResourceApp(NorraviaTextEnum.LBL_PG_SINGLE_TRIP_TICKETS);
        public static readonly ITextResource LIST_STATION_A = new TextResourceApp(NorraviaTextEnum.LIST_STATION_A);
        public static readonly ITextResource LIST_STATION_B = new TextResourceApp(NorraviaTextEnum.LIST_STATION_B);
        public static readonly ITextResource LIST_STATION_C = new TextResourceApp(NorraviaTextEnum.LIST_STATION_C);
        public static readonly ITextResource LOGIN_OR_REGISTER = new TextResourceApp(NorraviaTextEnum.LOGIN_OR_REGISTER);
        public static readonly ITextResource MYBVG_SUBTITLE = new TextResourceApp(NorraviaTextEnum.MYBVG_SUBTITLE);
        public static readonly ITextResource MYBVG_TITLE = new TextResourceApp(NorraviaTextEnum.MYBVG_TITLE);
        public static readonly ITextResource NOTIFICATION_EMPLOYEE_TICKETS_CHANNEL_MESSAGE = new TextResourceApp(NorraviaTextEnum.NOTIFICATION_EMPLOYEE_TICKETS_CHANNEL_MESSAGE);
        public static readonly ITextResource NOTIFICATION_EMPLOYEE_TICKETS_CHANNEL_TITLE = new TextResourceApp(NorraviaTextEnum.NOTIFICATION_EMPLOYEE_TICKETS_CHANNEL_TITLE);
        /// <summary>
        /// The 2-day and 7-day flex ticket texts are distinct keys. Choosing between them is left
        /// to the caller; no field here picks one.
        /// </summary>
        public static readonly ITextResource NOTIFICATION_FLEX_TICKETS_2DAYS_TEXT = new TextResourceApp(NorraviaTextEnum.NOTIFICATION_FLEX_TICKETS_2DAYS_TEXT);
        public static readonly ITextResource NOTIFICATION_FLEX_TICKETS_7DAYS_TEXT = new TextResourceApp(NorraviaTextEnum.NOTIFICATION_FLEX_TICKETS_7DAYS_TEXT);
        public static readonly ITextResource NOTIFICATION_FLEX_TICKETS_CHANNEL_MESSAGE = new TextResourceApp(NorraviaTextEnum.NOTIFICATION_FLEX_TICKETS_CHANNEL_MESSAGE);
        public static readonly ITextResource NOTIFICATION_FLEX_TICKETS_CHANNEL_TITLE = new TextResourceApp(NorraviaTextEnum.NOTIFICATION_FLEX_TICKETS_CHANNEL_TITLE);
        public static readonly ITextResource NOTIFICATION_LONGTERM_TICKETS_MESSAGE = new TextResourceApp(NorraviaTextEnum.NOTIFICATION_LONGTERM_TICKETS_MESSAGE);
        public static readonly ITextResource OLDER_THAN_EIGHTTEEN_SWITCH = new TextResourceApp(NorraviaTextEnum.OLDER_THAN_EIGHTTEEN_SWITCH);
        public static readonly ITextResource ONBOARDING_1_DESCRIPTION = new TextResourceApp(NorraviaTextEnum.ONBOARDING_1_DESCRIPTION);
        public static readonly ITextResource ONBOARDING_1_TITLE = new TextResourceApp(NorraviaTextEnum.ONBOARDING_1_TITLE);
        public static readonly ITextResource ONBOARDING_2_DESCRIPTION = new TextResourceApp(NorraviaTextEnum.ONBOARDING_2_DESCRIPTION);
        public static readonly ITextResource ONBOARDING_2_TITLE = new TextResourceApp(NorraviaTextEnum.ONBOARDING_2_TITLE);
        public static readonly ITextResource ONBOARDING_3_DESCRIPTION = new TextResourceApp(NorraviaTextEnum.ONBOARDING_3_DESCRIPTION);
        public static readonly ITextResource OPTIONAL_BIRTHDATE = new TextResourceApp(NorraviaTextEnum.OPTIONAL_BIRTHDATE);
        public static readonly ITextResource SOCIAL_PASS_NUMBER_FORMAT = new TextResourceApp(NorraviaTextEnum.SOCIAL_PASS_NUMBER_FORMAT);
        public static readonly ITextResource SSO_ACCOUNT_ALREADY_EXISTS = new TextResourceApp(NorraviaTextEnum.SSO_ACCOUNT_ALREADY_EXISTS);
        public static readonly ITextResource SSO_ACCOUNT_ALREADY_EXISTS_FOR_APPCLIP_UPGRADE = new TextResourceApp(NorraviaTextEnum.SSO_ACCOUNT_ALREADY_EXISTS_FOR_APPCLIP_UPGRADE);
        public static readonly ITextResource TRACKING_CONSENT_VIEW_HEADER = new TextResourceApp(NorraviaTextEnum.TRACKING_CONSENT_VIEW_HEADER);
        public static readonly ITextResource TRACKING_CONSENT_VIEW_NODATA_TEXT = new TextResourceApp(NorraviaTextEnum.TRACKING_CONSENT_VIEW_NODATA_TEXT);
        /// <summary>
        /// The consent text is split over four keys, PART1 to PART4. Showing it whole means
        /// resolving all four and keeping their order.
        /// </summary>
        public static readonly ITextResource TRACKING_CONSENT_VIEW_TEXT_PART1 = new TextResourceApp(NorraviaTextEnum.TRACKING_CONSENT_VIEW_TEXT_PART1);
        public static readonly ITextResource TRACKING_CONSENT_VIEW_TEXT_PART2 = new TextResourceApp(NorraviaTextEnum.TRACKING_CONSENT_VIEW_TEXT_PART2);
        public static readonly ITextResource TRACKING_CONSENT_VIEW_TEXT_PART3 = new TextResourceApp(NorraviaTextEnum.TRACKING_CONSENT_VIEW_TEXT_PART3);
        public static readonly ITextResource TRACKING_CONSENT_VIEW_TEXT_PART4 = new TextResourceApp(NorraviaTextEnum.TRACKING_CONSENT_VIEW_TEXT_PART4);
        public static readonly ITextResource USE_OUR_WLAN_INFO = new TextResourceApp(NorraviaTextEnum.USE_OUR_WLAN_INFO);
        public static readonly ITextResource VALID_WITH_APPRENTICE_CARD = new TextResourceApp(NorraviaTextEnum.VALID_WITH_APPRENTICE_CARD);
        public static readonly ITextResource VALID_WITH_BERLINPASS = new TextResourceApp(NorraviaTextEnum.VALID_WITH_BERLINPASS);
        public static readonly ITextResource VALID_WITH_EMPLOYEE_IDENTIFICATION_CARD = new TextResourceApp(NorraviaTextEnum.VALID_WITH_EMPLOYEE_IDENTIFICATION_CARD);
        public static readonly ITextResource VALID_WITH_PUPILSCARD = new TextResourceApp(NorraviaTextEnum.VALID_WITH_PUPILSCARD);
    }
}
