/*
 * Turns fixed strings into typed automation ids that code on both sides can read from one place.
 * Each static field passes either a literal or a nameof result to the Id constructor, which stores
 * it in Name. ToString and the implicit string conversion hand that same text back wherever a
 * string is expected. The dialog action fields read ErrorDialogView and ImageDialogView entries,
 * pass them through that conversion and rewrap the text in narrower subclasses. Id does not
 * override Equals, so matching is done on the strings, not on the objects. The using directive
 * supplies IUITestAutomationId, which Id implements.
 */
using Ralranor.App.Core.Architecture;

namespace Ralranor.App.UITest.Shared
{
    /// <summary>
    /// Single catalogue of automation ids shared by every client, so a UI test and the app find an
    /// element by the same string. The nested structs hold no instance data and only group ids by
    /// screen. Most ids are built with nameof, so renaming a field also changes the string every
    /// client must emit.
    /// </summary>
    public class UITestAutomation
    {
        #region UI components common between clients

        /// <summary>
        /// The string is the field name, "APP_CRASH". Renaming the field without changing the
        /// clients breaks the lookup.
        /// </summary>
        public static Id APP_CRASH = new Id(nameof(APP_CRASH));

        #endregion

        #region Dialog/Box IDs

        /// <summary>
        /// Every field in this class is static and not readonly, so an assignment made anywhere
        /// replaces that id for all later readers. The Id object itself cannot change its text,
        /// because Name is get-only. Dialog ids built with nameof equal their field name letter for
        /// letter; for example ASK_FOR_UPDATING_APP yields "ASK_FOR_UPDATING_APP".
        /// </summary>
        public static Id ASK_FOR_UPDATING_APP = new Id(nameof(ASK_FOR_UPDATING_APP));
        public static Id OLD_APP_VERSION = new Id(nameof(OLD_APP_VERSION));
        public static Id ASK_FOR_SAVING = new Id(nameof(ASK_FOR_SAVING));
        public static Id ASK_FOR_LOCATE_STARTING_POINT_PERMISSION = new Id(nameof(ASK_FOR_LOCATE_STARTING_POINT_PERMISSION));
        public static Id ASK_FOR_FINGERPRINT = new Id(nameof(ASK_FOR_FINGERPRINT));
        public static Id SETUP_PIN_CODE = new Id(nameof(SETUP_PIN_CODE));
        public static Id PERMISSION_DO_NOT_ASK_AGAIN = new Id(nameof(PERMISSION_DO_NOT_ASK_AGAIN));
        public static Id PAYPAL_SINGLE_PAY_INFO = new Id(nameof(PAYPAL_SINGLE_PAY_INFO));
        public static Id PAYPAL_ADD_ERROR = new Id(nameof(PAYPAL_ADD_ERROR));
        public static Id REGISTER_SEPA_ERROR = new Id(nameof(REGISTER_SEPA_ERROR));
        public static Id UPDATE_BILLING_ADDRESS = new Id(nameof(UPDATE_BILLING_ADDRESS));
        public static Id APPLE_PAY_NEEDS_TO_BE_CONFIGURED = new Id(nameof(APPLE_PAY_NEEDS_TO_BE_CONFIGURED));
        public static Id APPLE_PAY_ADD_ERROR = new Id(nameof(APPLE_PAY_ADD_ERROR));
        public static Id GOOGLE_PAY_ADD_ERROR = new Id(nameof(GOOGLE_PAY_ADD_ERROR));
        public static Id CHANGE_PASSWORD_SUCCESSFUL = new Id(nameof(CHANGE_PASSWORD_SUCCESSFUL));
        public static Id CHANGE_PASSWORD_ERROR = new Id(nameof(CHANGE_PASSWORD_ERROR));
        public static Id REQUEST_NEW_PASSWORD_INFO = new Id(nameof(REQUEST_NEW_PASSWORD_INFO));
        public static Id REQUEST_NEW_PASSWORD_SUCCESSFUL = new Id(nameof(REQUEST_NEW_PASSWORD_SUCCESSFUL));
        public static Id REQUEST_NEW_PASSWORD_ERROR = new Id(nameof(REQUEST_NEW_PASSWORD_ERROR));
        public static Id REGISTER_CREDIT_CARD_ERROR = new Id(nameof(REGISTER_CREDIT_CARD_ERROR));
        public static Id REGISTER_CREDIT_OR_DEBIT_ERROR = new Id(nameof(REGISTER_CREDIT_OR_DEBIT_ERROR));
        public static Id REGISTER_AMAZON_ERROR = new Id(nameof(REGISTER_AMAZON_ERROR));
        public static Id REGISTER_PREPAID_ERROR = new Id(nameof(REGISTER_PREPAID_ERROR));
        public static Id CREDIT_CARD_NUMBER_TYPE_WRONG = new Id(nameof(CREDIT_CARD_NUMBER_TYPE_WRONG));
        public static Id PENDING_TRANSACTIONS_FOUND = new Id(nameof(PENDING_TRANSACTIONS_FOUND));
        public static Id NO_NEW_WALLET_TICKETS_PLEASE_VALIDATE_MANUALLY = new Id(nameof(NO_NEW_WALLET_TICKETS_PLEASE_VALIDATE_MANUALLY));
        /// <summary>
        /// nameof copies the identifier as written, so the string is exactly
        /// "PRICELEVEL_AUTOMICALLY_CHANGED", and clients must emit that spelling.
        /// </summary>
        public static Id PRICELEVEL_AUTOMICALLY_CHANGED = new Id(nameof(PRICELEVEL_AUTOMICALLY_CHANGED));
        public static Id GUEST_CHECKOUT_USER_EXISTS = new Id(nameof(GUEST_CHECKOUT_USER_EXISTS));
        public static Id TIME_MISMATCH = new Id(nameof(TIME_MISMATCH));
        /// <summary>
        /// The ids here that end in SUCCESSFULL carry that exact spelling into their strings, for
        /// example "SEND_INVOICE_SUCCESSFULL", because each string is the field name.
        /// </summary>
        public static Id SEND_INVOICE_SUCCESSFULL = new Id(nameof(SEND_INVOICE_SUCCESSFULL));
        public static Id SEND_INVOICE_ERROR = new Id(nameof(SEND_INVOICE_ERROR));
        public static Id EXPORT_TICKET_SUCCESSFULL = new Id(nameof(EXPORT_TICKET_SUCCESSFULL));
        public static Id EXPORT_TICKET_ERROR = new Id(nameof(EXPORT_TICKET_ERROR));
        public static Id SAVE_PROFILE_SUCCESSFULL = new Id(nameof(SAVE_PROFILE_SUCCESSFULL));
        /// <summary>
        /// The save-profile and address-save groups each have three outcome ids: successful, no
        /// change and error. None of the three strings matches another, so a test waiting on a save
        /// has to expect the one the client actually raises.
        /// </summary>
        public static Id SAVE_PROFILE_NO_CHANGE = new Id(nameof(SAVE_PROFILE_NO_CHANGE));
        public static Id SAVE_PROFILE_ERROR = new Id(nameof(SAVE_PROFILE_ERROR));
        public static Id ADDRESS_SAVE_SUCCESSFULL = new Id(nameof(ADDRESS_SAVE_SUCCESSFULL));
        public static Id ADDRESS_SAVE_NO_CHANGE = new Id(nameof(ADDRESS_SAVE_NO_CHANGE));
        public static Id ADDRESS_SAVE_ERROR = new Id(nameof(ADDRESS_SAVE_ERROR));
        /// <summary>
        /// The string keeps both underscores: "CREATE_NEW_ADDRESS__FROM_WALLET".
        /// </summary>
        public static Id CREATE_NEW_ADDRESS__FROM_WALLET = new Id(nameof(CREATE_NEW_ADDRESS__FROM_WALLET));
        /// <summary>
        /// The three locate-user ids are distinct strings for no permission, GPS off and precise
        /// GPS off, so a test can tell these cases apart by id alone.
        /// </summary>
        public static Id LOCATE_USER_NO_PERMISSION = new Id(nameof(LOCATE_USER_NO_PERMISSION));
        public static Id LOCATE_USER_GPS_OFF = new Id(nameof(LOCATE_USER_GPS_OFF));
        public static Id LOCATE_USER_GPS_PRECISE_OFF = new Id(nameof(LOCATE_USER_GPS_PRECISE_OFF));
        public static Id FAVORITE_TICKETS_DELETE_ALL_FAVORITES = new Id(nameof(FAVORITE_TICKETS_DELETE_ALL_FAVORITES));
        public static Id NOT_SELECTABLE = new Id(nameof(NOT_SELECTABLE));
        public static Id GENERATING_PERSONAL_DATA_ERROR = new Id(nameof(GENERATING_PERSONAL_DATA_ERROR));
        public static Id ERROR_NOT_LOGGED_IN = new Id(nameof(ERROR_NOT_LOGGED_IN));
        /// <summary>
        /// The string here is "WALLET_UPDATE_API_ERROR", not the field name. Renaming this field
        /// leaves the id unchanged, and changing the string means changing every client that emits
        /// it.
        /// </summary>
        public static Id WALLET_UPDATE_WEBAPI_ERROR = new Id("WALLET_UPDATE_API_ERROR");
        public static Id ADDED_TO_SHOPPING_CART = new Id(nameof(ADDED_TO_SHOPPING_CART));
        public static Id ADDED_TO_FAVOURITES = new Id(nameof(ADDED_TO_FAVOURITES));
        public static Id REMOVE_FROM_FAVOURITES_QUESTION = new Id(nameof(REMOVE_FROM_FAVOURITES_QUESTION));
        public static Id REMOVED_FROM_FAVOURITES = new Id(nameof(REMOVED_FROM_FAVOURITES));
        /// <summary>
        /// ERROR_PRODUCT_NOT_VALID_IN_FUTURE begins with the full text of ERROR_PRODUCT_NOT_VALID
        /// on the next line. A lookup that matches by prefix rather than by whole string could
        /// therefore take one for the other.
        /// </summary>
        public static Id ERROR_PRODUCT_NOT_VALID_IN_FUTURE = new Id(nameof(ERROR_PRODUCT_NOT_VALID_IN_FUTURE));
        public static Id ERROR_PRODUCT_NOT_VALID = new Id(nameof(ERROR_PRODUCT_NOT_VALID));
        public static Id ERROR_NO_START_STATION_SELECTED = new Id(nameof(ERROR_NO_START_STATION_SELECTED));
        public static Id ERROR_SOME_PARAMETERS_EMPTY = new Id(nameof(ERROR_SOME_PARAMETERS_EMPTY));
        public static Id NOT_IN_VALID_TARIFF_ZONE = new Id(nameof(NOT_IN_VALID_TARIFF_ZONE));
        public static Id CART_NOT_EMPTY_INFO = new Id(nameof(CART_NOT_EMPTY_INFO));
        public static Id GUEST_CHECKOUT_BUY_TICKET = new Id(nameof(GUEST_CHECKOUT_BUY_TICKET));
        /// <summary>
        /// GUEST_CHECKOUT_BUY_TICKET and GUEST_CHECKOUT_BUY_TICKETS differ only by the trailing S,
        /// so each is a separate dialog string.
        /// </summary>
        public static Id GUEST_CHECKOUT_BUY_TICKETS = new Id(nameof(GUEST_CHECKOUT_BUY_TICKETS));
        public static Id TICKET_PURCHASE_CANCELED = new Id(nameof(TICKET_PURCHASE_CANCELED));
        public static Id DUPLEX_PURCHASE_OR_ACTIVATION_IN_SPECIFIED_TIME = new Id(nameof(DUPLEX_PURCHASE_OR_ACTIVATION_IN_SPECIFIED_TIME));
        public static Id CREATE_TICKET_FAILED_WITH_ORDERNUMBER = new Id(nameof(CREATE_TICKET_FAILED_WITH_ORDERNUMBER));
        public static Id ENTITLEMENTS_INVALID_ERROR = new Id(nameof(ENTITLEMENTS_INVALID_ERROR));
        public static Id FAVORITE_TICKETS_PRODUCT_NOT_DEFINED_ERROR = new Id(nameof(FAVORITE_TICKETS_PRODUCT_NOT_DEFINED_ERROR));
        public static Id TICKET_PARAMETER_NOT_CHANGEABLE = new Id(nameof(TICKET_PARAMETER_NOT_CHANGEABLE));
        public static Id DELETE_TICKET_ERROR = new Id(nameof(DELETE_TICKET_ERROR));
        public static Id PIN_ERROR = new Id(nameof(PIN_ERROR));
        public static Id PIN_CHANGED_SUCCESSFULLY = new Id(nameof(PIN_CHANGED_SUCCESSFULLY));
        public static Id ERROR_SAVING_PIN = new Id(nameof(ERROR_SAVING_PIN));
        public static Id EXCEEDS_MAXIMUM_BEGIN_DATE = new Id(nameof(EXCEEDS_MAXIMUM_BEGIN_DATE));
        public static Id PAYMENT_SET_STANDARD = new Id(nameof(PAYMENT_SET_STANDARD));
        public static Id PAYMETHOD_DELETING_ERROR = new Id(nameof(PAYMETHOD_DELETING_ERROR));
        public static Id TICKET_HOLDER_DELETING_ERROR = new Id(nameof(TICKET_HOLDER_DELETING_ERROR));
        public static Id PREPAID_DELETE_INFO = new Id(nameof(PREPAID_DELETE_INFO));
        public static Id FINGERPRINT_BLOCKED = new Id(nameof(FINGERPRINT_BLOCKED));
        public static Id EMAIL_NOT_PROVIDED = new Id(nameof(EMAIL_NOT_PROVIDED));
        public static Id CONNECTIONS_NOT_FOUND = new Id(nameof(CONNECTIONS_NOT_FOUND));
        public static Id STATION_MONITOR_NO_STATIONS_NEAR = new Id(nameof(STATION_MONITOR_NO_STATIONS_NEAR));
        public static Id STATION_MONITOR_NO_INFORMATIONS_ERROR = new Id(nameof(STATION_MONITOR_NO_INFORMATIONS_ERROR));
        public static Id ENQUIRY_ERROR = new Id(nameof(ENQUIRY_ERROR));
        public static Id ENQUIRY_NO_RELATION_FOUND = new Id(nameof(ENQUIRY_NO_RELATION_FOUND));
        public static Id ENQUIRY_TRAVELPOINT_INVALID_ERROR_MESSAGE = new Id(nameof(ENQUIRY_TRAVELPOINT_INVALID_ERROR_MESSAGE));
        public static Id ENQUIRY_NO_PRODUCTS_INFO_MESSAGE = new Id(nameof(ENQUIRY_NO_PRODUCTS_INFO_MESSAGE));
        public static Id EXPORT_PURCHASED_TICKET_TO_WALLET_INFO = new Id(nameof(EXPORT_PURCHASED_TICKET_TO_WALLET_INFO));
        /// <summary>
        /// GUEST_CHECKOUT_LOGOUT_WARNING and EXPRESS_CHECKOUT_LOGOUT_WARNING differ only in their
        /// first word, and each gives a test its own string to wait for.
        /// </summary>
        public static Id GUEST_CHECKOUT_LOGOUT_WARNING = new Id(nameof(GUEST_CHECKOUT_LOGOUT_WARNING));
        public static Id EXPRESS_CHECKOUT_LOGOUT_WARNING = new Id(nameof(EXPRESS_CHECKOUT_LOGOUT_WARNING));
        public static Id GUEST_CHECKOUT_LOGIN_FAILED = new Id(nameof(GUEST_CHECKOUT_LOGIN_FAILED));
        public static Id GUEST_CHECKOUT_ABORTED = new Id(nameof(GUEST_CHECKOUT_ABORTED));
        /// <summary>
        /// The three INFO_DATE_CHANGED_TO_ ids share that prefix and differ only in their endings:
        /// START_OF_WEEK, START_OF_MONTH and CURRENT_DATE.
        /// </summary>
        public static Id INFO_DATE_CHANGED_TO_START_OF_WEEK = new Id(nameof(INFO_DATE_CHANGED_TO_START_OF_WEEK));
        public static Id INFO_DATE_CHANGED_TO_START_OF_MONTH = new Id(nameof(INFO_DATE_CHANGED_TO_START_OF_MONTH));
        public static Id INFO_DATE_CHANGED_TO_CURRENT_DATE = new Id (nameof(INFO_DATE_CHANGED_TO_CURRENT_DATE));

        /// <summary>
        /// The PASSWORD_CHANGE_ ids are separate strings from CHANGE_PASSWORD_SUCCESSFUL and
        /// CHANGE_PASSWORD_ERROR above. Both the word order and the spelling of SUCCESSFULL differ,
        /// so a test waiting for one pair does not match the other.
        /// </summary>
        public static Id PASSWORD_CHANGE_EQUAL_ERROR = new Id(nameof(PASSWORD_CHANGE_EQUAL_ERROR));
        public static Id PASSWORD_CHANGE_SUCCESSFULL = new Id(nameof(PASSWORD_CHANGE_SUCCESSFULL));
        public static Id PASSWORD_CHANGE_ERROR = new Id(nameof(PASSWORD_CHANGE_ERROR));

        /// <summary>
        /// PURCHASE_ERROR, TICKETS_BUY_ERROR and TICKET_BUY_ERROR are three separate strings. The
        /// last two differ by a single S, "TICKETS_BUY_ERROR" against "TICKET_BUY_ERROR".
        /// </summary>
        public static Id PURCHASE_ERROR = new Id(nameof(PURCHASE_ERROR));
        public static Id TICKETS_BUY_ERROR = new Id(nameof(TICKETS_BUY_ERROR));
        public static Id TICKET_BUY_ERROR = new Id(nameof(TICKET_BUY_ERROR));

        public static Id UNKNOWN_ERROR = new Id(nameof(UNKNOWN_ERROR));
        public static Id PDF_DOWNLOAD_ERROR = new Id(nameof(PDF_DOWNLOAD_ERROR));

        public static Id INPUT_VALIDATION_FAILED = new Id(nameof(INPUT_VALIDATION_FAILED));

        /// <summary>
        /// INTERNET_CONNECTION_EXISTING is the only id in this group without an _ERROR ending. The
        /// other four are distinct strings, so a test expecting the timeout id does not match the
        /// loss-of-connection id.
        /// </summary>
        public static Id BAD_INTERNET_CONNECTION_ERROR = new Id(nameof(BAD_INTERNET_CONNECTION_ERROR));
        public static Id INTERNET_CONNECTION_EXISTING = new Id(nameof(INTERNET_CONNECTION_EXISTING));
        public static Id NO_INTERNET_CONNECTION_ERROR = new Id(nameof(NO_INTERNET_CONNECTION_ERROR));
        public static Id INTERNET_CONNECTION_LOSS_ERROR = new Id(nameof(INTERNET_CONNECTION_LOSS_ERROR));
        public static Id INTERNET_CONNECTION_TIMEOUT_ERROR = new Id(nameof(INTERNET_CONNECTION_TIMEOUT_ERROR));

        public static Id CIBO_LOGOUT_WARNING = new Id(nameof(CIBO_LOGOUT_WARNING));

        public static Id NO_INVOICE_FOR_STRIPES_TICKET = new Id(nameof(NO_INVOICE_FOR_STRIPES_TICKET));
        public static Id PAYPAL_NO_BILLING_ADDRESS_ERROR = new Id(nameof(PAYPAL_NO_BILLING_ADDRESS_ERROR));

        public static Id TICKET_DESCRIPTION = new Id(nameof(TICKET_DESCRIPTION));

        // Signup
        public static Id SIGNUP_MISSING_DATA = new Id(nameof(SIGNUP_MISSING_DATA));
        public static Id SIGNUP_INVALID_DATA = new Id(nameof(SIGNUP_INVALID_DATA));
        /// <summary>
        /// ACCOUNT_ALREADY_EXISTS and ACCOUNT_INACTIVE_REGISTRATION belong to the outer class,
        /// while Account.ACCOUNT_INACTIVE is nested. All three strings differ, and none of them
        /// carries a struct prefix.
        /// </summary>
        public static Id ACCOUNT_ALREADY_EXISTS = new Id(nameof(ACCOUNT_ALREADY_EXISTS));
        public static Id ACCOUNT_INACTIVE_REGISTRATION = new Id(nameof(ACCOUNT_INACTIVE_REGISTRATION));
        public static Id REGISTRATION_ACCOUNT_DEREGISTERED = new Id(nameof(REGISTRATION_ACCOUNT_DEREGISTERED));
        public static Id ERROR_EMAIL_ADDRESS_INVALID = new Id(nameof(ERROR_EMAIL_ADDRESS_INVALID));

        #endregion

        #region AlertDialog and CustomAlertDialog identifiers

        // Dialog Action IDs
        // Button Dialog
        public static DialogBoxActionId ACTION_0 = new DialogBoxActionId("button1");
        /// <summary>
        /// The indexes are offset by one from the strings. ACTION_0 is "button1", ACTION_1 is
        /// "button2" and ACTION_2 is "button3", so the field with index n carries the text button
        /// followed by n plus one.
        /// </summary>
        public static DialogBoxActionId ACTION_1 = new DialogBoxActionId("button2");
        public static DialogBoxActionId ACTION_2 = new DialogBoxActionId("button3");

        // Error dialog buttons
        public static ErrorDialogActionId ERROR_CLOSE = new ErrorDialogActionId(ErrorDialogView.ErrorDialogCloseButtonAutomationId);
        /// <summary>
        /// Each error action passes an ErrorDialogView Id to a constructor that takes a string. The
        /// implicit conversion therefore runs, and the Name goes into a new ErrorDialogActionId.
        /// The action and its source are different objects with the same text, so Equals between
        /// them is false, but their string forms match.
        /// </summary>
        public static ErrorDialogActionId ERROR_ACCEPT = new ErrorDialogActionId(ErrorDialogView.ErrorDialogBoxAcceptButtonAutomationId);
        public static ErrorDialogActionId ERROR_CANCEL = new ErrorDialogActionId(ErrorDialogView.ErrorDialogCancelButtonAutomationId);
        public static ErrorDialogActionId ERROR_YES = new ErrorDialogActionId(ErrorDialogView.ErrorDialogYesButtonAutomationId);
        public static ErrorDialogActionId ERROR_NO = new ErrorDialogActionId(ErrorDialogView.ErrorDialogNoButtonAutomationId);

        // Image Dialog buttons
        public static ImageDialogActionId IMAGE_DIALOG_CLOSE = new ImageDialogActionId(ImageDialogView.ImageDialogCloseButtonAutomationId);
        /// <summary>
        /// The image dialog actions are built the same way from ImageDialogView fields, so each
        /// action holds the same text as its source field.
        /// </summary>
        public static ImageDialogActionId IMAGE_DIALOG_ACCEPT = new ImageDialogActionId(ImageDialogView.ImageDialogDoneButtonAutomationId);
        /// <summary>
        /// IMAGE_DIALOG_SWITCH is typed as an action although its source is a switch id rather than
        /// a button id, so code that takes ImageDialogActionId accepts it next to the close and
        /// accept buttons.
        /// </summary>
        public static ImageDialogActionId IMAGE_DIALOG_SWITCH = new ImageDialogActionId(ImageDialogView.ImageDialogSwitchAutomationId);
        #endregion

        #region AutomationID classes

        #region Account

        /// <summary>
        /// nameof yields only the member name, without the struct, so these strings carry no
        /// "Account" prefix. For example, INVALID_CREDENTIALS becomes "INVALID_CREDENTIALS".
        /// </summary>
        public struct Account
        {
            public static Id INVALID_CREDENTIALS = new Id(nameof(INVALID_CREDENTIALS));
            public static Id ACCOUNT_INACTIVE = new Id(nameof(ACCOUNT_INACTIVE));
            public static Id LOGIN_NOT_POSSIBLE_CONTACT_SUPPORT = new Id(nameof(LOGIN_NOT_POSSIBLE_CONTACT_SUPPORT));

            public static Id REGISTRATION_SUCCESSFULL = new Id(nameof(REGISTRATION_SUCCESSFULL));

            /// <summary>
            /// Because nameof drops the struct name, an outer field named, for example,
            /// DELETE_ACCOUNT_ERROR would produce the same string as this nested one. A test could
            /// not tell the two apart.
            /// </summary>
            public static Id DELETE_ACCOUNT_INFORMATION = new Id(nameof(DELETE_ACCOUNT_INFORMATION));
            public static Id DELETE_ACCOUNT_SUCCESSFULL = new Id(nameof(DELETE_ACCOUNT_SUCCESSFULL));
            public static Id DELETE_ACCOUNT_ERROR = new Id(nameof(DELETE_ACCOUNT_ERROR));
        }

        #endregion

        #region Login

        /// <summary>
        /// Login strings are the member names, so a test looks up "LoginButtonTestAutomationId" on
        /// this screen. MyAppView.LoginButtonAutomationID is a different string,
        /// "loginButtonAutomationID".
        /// </summary>
        public struct LoginView
        {
            public static Id MailItemTextInputTestAutomationId = new Id(nameof(MailItemTextInputTestAutomationId));
            public static Id PasswordTextInputTestAutomationId = new Id(nameof(PasswordTextInputTestAutomationId));
            public static Id LoginButtonTestAutomationId = new Id(nameof(LoginButtonTestAutomationId));
            /// <summary>
            /// "PasswordForgottenButtonTestAutomationId" matches none of ForgotPasswordView's
            /// strings, which begin with ChangePassword or forgottenPassword.
            /// </summary>
            public static Id PasswordForgottenButtonTestAutomationId = new Id(nameof(PasswordForgottenButtonTestAutomationId));
        }

        #endregion

        #region Registration

        public struct RegistrationView
        {
            /// <summary>
            /// These strings are only the member names. FirstNameTextInputTestAutomationId,
            /// LastNameTextInputTestAutomationId, BirthDateTextInputTestAutomationId,
            /// GenderSelectionTestAutomationId and RegisterButtonTestAutomationId produce the same
            /// strings as in CreateNewTicketHolderView. A test can tell them apart only by the
            /// screen that is showing.
            /// </summary>
            public static UITestAutomation.Id FirstNameTextInputTestAutomationId = new Id(nameof(FirstNameTextInputTestAutomationId));
            public static UITestAutomation.Id LastNameTextInputTestAutomationId = new Id(nameof(LastNameTextInputTestAutomationId));
            public static UITestAutomation.Id BirthDateTextInputTestAutomationId = new Id(nameof(BirthDateTextInputTestAutomationId));
            public static UITestAutomation.Id GenderSelectionTestAutomationId = new Id(nameof(GenderSelectionTestAutomationId));

            /// <summary>
            /// MailItemTextInputTestAutomationId and PasswordTextInputTestAutomationId produce the
            /// same strings as the fields of the same name in LoginView.
            /// </summary>
            public static UITestAutomation.Id MailItemTextInputTestAutomationId = new Id(nameof(MailItemTextInputTestAutomationId));
            public static UITestAutomation.Id PasswordTextInputTestAutomationId = new Id(nameof(PasswordTextInputTestAutomationId));
            /// <summary>
            /// RepeatPasswordTextInputTestAutomationId has no field of the same name in LoginView,
            /// unlike the mail and password inputs above it.
            /// </summary>
            public static UITestAutomation.Id RepeatPasswordTextInputTestAutomationId = new Id(nameof(RepeatPasswordTextInputTestAutomationId));

            public static UITestAutomation.Id GeneralTermsAndConditionsSwitchTestAutomationId = new Id(nameof(GeneralTermsAndConditionsSwitchTestAutomationId));
            /// <summary>
            /// "DataProtectionTextId" is also the string of TermsUpdateView.DataProtectionTextId.
            /// </summary>
            public static UITestAutomation.Id DataProtectionTextId = new Id(nameof(DataProtectionTextId));
            public static UITestAutomation.Id MarketingByMailSwitchTestAutomationId = new Id(nameof(MarketingByMailSwitchTestAutomationId));

            /// <summary>
            /// UITestAutomation.Id, used above, and the bare Id used here name the same nested
            /// class. The qualifier changes nothing about the type or the string.
            /// </summary>
            public static Id RegisterButtonTestAutomationId = new Id(nameof(RegisterButtonTestAutomationId));

            /// <summary>
            /// The gender options use string literals, so these ids do not follow a field rename.
            /// The string literal is what clients must match.
            /// </summary>
            public static Id GenderMaleTestAutomationId = new Id("GenderMaleTestAutomationId");
            public static Id GenderFemaleTestAutomationId = new Id("GenderFemaleTestAutomationId");
            /// <summary>
            /// The string for the diverse option is "GenderDiversTestAutomationId". It differs from
            /// the field name GenderDiverseTestAutomationId by the final e of Diverse, and clients
            /// must emit the literal.
            /// </summary>
            public static Id GenderDiverseTestAutomationId = new Id("GenderDiversTestAutomationId");
            public static Id ScrollViewTestAutomationId = new Id(nameof(ScrollViewTestAutomationId));
            public static Id RegistrationCodeTextInputTestAutomationId = new Id(nameof(RegistrationCodeTextInputTestAutomationId));
        }

        #endregion

        #region AboutView
        public struct AboutView
        {
            /// <summary>
            /// Most strings here are bare field names such as "ImprintButton", with no
            /// TestAutomationId suffix. TargetSystemTestAutomationId is the one nameof entry that
            /// has it.
            /// </summary>
            public static UITestAutomation.Id ImprintButton = new Id(nameof(ImprintButton));
            /// <summary>
            /// This string starts with a lower-case letter and differs from the field name. Clients
            /// must emit exactly "errorReportButtonAutomationTest".
            /// </summary>
            public static UITestAutomation.Id ErrorReportButton = new Id("errorReportButtonAutomationTest");
            public static UITestAutomation.Id TargetSystemSecretClick = new Id(nameof(TargetSystemSecretClick));
            public static UITestAutomation.Id TargetSystemTestAutomationId = new Id(nameof(TargetSystemTestAutomationId));
            public static UITestAutomation.Id ChangeLogLevel = new Id(nameof(ChangeLogLevel));
            public static UITestAutomation.Id IgnorePrePurchaseRulesButton = new Id(nameof(IgnorePrePurchaseRulesButton));
            public static UITestAutomation.Id SimulateNextMonthButton = new Id(nameof(SimulateNextMonthButton));
            public static UITestAutomation.Id TermsButton = new Id(nameof(TermsButton));
            public static UITestAutomation.Id PrivacyPolicyButton = new Id(nameof(PrivacyPolicyButton));
            public static UITestAutomation.Id LicensesButton = new Id(nameof(LicensesButton));
            public static UITestAutomation.Id SubscriptionSetMinimumDelay = new Id(nameof(SubscriptionSetMinimumDelay));
            public static UITestAutomation.Id AccessibilityStatementButton = new Id(nameof(AccessibilityStatementButton));

            /// <summary>
            /// All four resource ids come from nameof. "LoadResourcesFromAppCache" and
            /// "GetResourcesFromServer" therefore lack the Button ending that the two ids before
            /// them carry.
            /// </summary>
            public static UITestAutomation.Id ToggleResourceLoadingFromServerButton = new Id(nameof(ToggleResourceLoadingFromServerButton));
            public static UITestAutomation.Id LoadResourcesFromServerButton = new Id(nameof(LoadResourcesFromServerButton));
            public static UITestAutomation.Id LoadResourcesFromAppCache = new Id(nameof(LoadResourcesFromAppCache));
            public static UITestAutomation.Id GetResourcesFromServer = new Id(nameof(GetResourcesFromServer));

        }
        #endregion

        #region ForceAppUpdateView

        public struct ForceAppUpdateView
        {
            /// <summary>
            /// nameof of the enclosing struct, so the screen id is "ForceAppUpdateView". The other
            /// View fields built with nameof of their struct follow the same rule, and renaming a
            /// struct changes its screen id.
            /// </summary>
            public static Id View = new Id(nameof(ForceAppUpdateView));
            /// <summary>
            /// The string is just "UpdateButton", with no screen prefix. A field of the same name
            /// in another struct would produce the same text.
            /// </summary>
            public static Id UpdateButton = new Id(nameof(UpdateButton));
        }

        #endregion

        #region Legal Texts View

        public struct LegalView
        {
            /// <summary>
            /// The literals add a "LegalView" prefix, so these strings do not collide with the
            /// privacy and terms button ids elsewhere.
            /// </summary>
            public static Id ViewTermsOfServiceTestAutomationId = new Id("LegalViewTermsOfServiceTestAutomationId");
            public static Id ViewPrivacyPolicyTestAutomationId = new Id("LegalViewPrivacyPolicyTestAutomationId");
        }

        #endregion

        #region Rating View

        public struct Rating {
            /// <summary>
            /// Each rating literal adds a TestAutomationId suffix to the field name; for example,
            /// AlertRating has the string "AlertRatingTestAutomationId". Renaming a field leaves
            /// its string unchanged.
            /// </summary>
            public static Id AlertSatisfaction = new Id("AlertSatisfactionTestAutomationId");
            public static Id AlertRating = new Id("AlertRatingTestAutomationId");
            public static Id AlertImprove = new Id("AlertImproveTestAutomationId");
        }

        #endregion

        #region Ask For Permission

        public struct AskPermission
        {
            /// <summary>
            /// The two permission literals embed the screen name as "AskPermissionView...". The
            /// allow and deny ids further down come from nameof and carry no such prefix.
            /// </summary>
            public static Id NotificationPermission = new Id("AskPermissionViewNotificationTestAutomationId");
            public static Id LocationPermission = new Id("AskPermissionViewLocationTestAutomationId");
            /// <summary>
            /// "BackButtonTestAutomationId" is a generic literal that is not scoped to this screen.
            /// NavigationBar.BackButton_iOS uses a different string.
            /// </summary>
            public static Id BackButton = new Id("BackButtonTestAutomationId");

            /// <summary>
            /// Allow and deny follow a field rename, unlike the three literals above them in this
            /// struct.
            /// </summary>
            public static Id AllowPermissionTestAutomationId = new Id(nameof(AllowPermissionTestAutomationId));
            public static Id DenyPermissionTestAutomationId = new Id(nameof(DenyPermissionTestAutomationId));
        }

        #endregion Ask For Permission

        #region NavigationBar

        public struct NavigationBar
        {
            /// <summary>
            /// The field name ends in _iOS, but the string starts with "Ios" and has no underscore.
            /// Clients must emit "IosBackButtonTestAutomationId".
            /// </summary>
            public static Id BackButton_iOS = new Id("IosBackButtonTestAutomationId");
        }

        #endregion NavigationBar

        #region DateAndTimePickerView

        public struct DateAndTimePickerView
        {
            /// <summary>
            /// The string uses underscores and an upper-case OK,
            /// "DateAndTimePickerView_OK_TestAutomationId", although the field is named Okay.
            /// </summary>
            public static Id Okay = new Id("DateAndTimePickerView_OK_TestAutomationId");
        }

        #endregion

        #region ProductDisplayView

        public struct ProductDisplayView
        {
            public static Id TicketAmountMinusButtonTestAutomationId = new Id(nameof(TicketAmountMinusButtonTestAutomationId));
            public static Id TicketAmountPlusButtonTestAutomationId = new Id(nameof(TicketAmountPlusButtonTestAutomationId));
            /// <summary>
            /// This string is "BuyTicketButtonTestAutomationId", not the field name.
            /// ConnectionsView.BuyButtonTestAutomationId yields "BuyButtonTestAutomationId", so the
            /// two buy buttons stay distinct.
            /// </summary>
            public static Id BuyButtonTestAutomationId = new Id("BuyTicketButtonTestAutomationId");
            /// <summary>
            /// This yields "CloseButtonTestAutomationId", which is not CustomAlertActionView's
            /// "CloseButtonAutomationID". The two close buttons are found by different strings.
            /// </summary>
            public static Id CloseButtonTestAutomationId = new Id(nameof(CloseButtonTestAutomationId));
            public static Id InfoWidgetTestAutomationId = new Id(nameof(InfoWidgetTestAutomationId));
            public static Id InfoWidgetTextTestAutomationId = new Id(nameof(InfoWidgetTextTestAutomationId));
            public static Id AddCartButtonTestAutomationId = new Id(nameof(AddCartButtonTestAutomationId));
            public static Id TicketDiscountInformationTestAutomationId = new Id(nameof(TicketDiscountInformationTestAutomationId));
        }

        #endregion

        #region RelationalTicketShopView

        public struct RelationalTicketShopView
        {
            public static Id FromTextFieldTestAutomationId = new Id(nameof(FromTextFieldTestAutomationId));
            public static Id DestinationTextFieldTestAutomationId = new Id(nameof(DestinationTextFieldTestAutomationId));
        }

        #endregion

        #region CreateNewTicketHolderView

        public struct CreateNewTicketHolderView
        {
            /// <summary>
            /// These strings match RegistrationView's fields of the same names, because nameof
            /// drops the struct name.
            /// </summary>
            public static UITestAutomation.Id FirstNameTextInputTestAutomationId = new Id(nameof(FirstNameTextInputTestAutomationId));
            public static UITestAutomation.Id LastNameTextInputTestAutomationId = new Id(nameof(LastNameTextInputTestAutomationId));
            public static UITestAutomation.Id BirthDateTextInputTestAutomationId = new Id(nameof(BirthDateTextInputTestAutomationId));
            public static UITestAutomation.Id GenderSelectionTestAutomationId = new Id(nameof(GenderSelectionTestAutomationId));
            public static Id RegisterButtonTestAutomationId = new Id(nameof(RegisterButtonTestAutomationId));
            /// <summary>
            /// The string keeps the field's spelling "SelectNewTicketHolderMeessage". Clients must
            /// emit exactly that string.
            /// </summary>
            public static Id SelectNewTicketHolderMeessage = new Id(nameof(SelectNewTicketHolderMeessage));
        }

        #endregion

        #region RelationalTicketShopPresentationView

        public struct RelationalTicketShopPresentationView
        {
            /// <summary>
            /// This screen id is a literal with a "TestAutomationId" suffix, unlike the
            /// nameof-based View ids around it.
            /// </summary>
            public static Id View = new Id("RelationalTicketShopPresentationViewTestAutomationId");
        }

        #endregion

        #region CommandProgressView

        public struct CommandProgressView
        {
            /// <summary>
            /// Nested types in one class must have distinct names, so no two of the nameof-based
            /// screen ids in this class can share text. For example, this one is
            /// "CommandProgressView".
            /// </summary>
            public static Id View = new Id(nameof(CommandProgressView));
        }

        #endregion

        #region SubscriptionListSelectionView

        public struct SubscriptionListSelectionView
        {
            public static Id View = new Id(nameof(SubscriptionListSelectionView));
        }

        #endregion

        #region StartParameterSelectionView

        public struct StartParameterSelectionView
        {
            /// <summary>
            /// The screen ids "StartParameterSelectionView" and "DestParameterSelectionView" are
            /// separate strings from the Ticketing parameter ids such as
            /// "StartParameterTestAutomationId".
            /// </summary>
            public static Id View = new Id(nameof(StartParameterSelectionView));
        }

        #endregion

        #region DestParameterSelectionView

        public struct DestParameterSelectionView
        {
            public static Id View = new Id(nameof(DestParameterSelectionView));
        }

        #endregion

        #region SelectViaParameterView

        public struct SelectViaParameterView
        {
            /// <summary>
            /// From here on, each Select...View struct yields its own name as its screen id; for
            /// example, this one is "SelectViaParameterView".
            /// </summary>
            public static Id View = new Id(nameof(SelectViaParameterView));
        }

        #endregion

        #region SelectGattungsParameterView

        public struct SelectGattungsParameterView
        {
            public static Id View = new Id(nameof(SelectGattungsParameterView));
        }

        #endregion

        #region SelectValidityParameterView

        public struct SelectValidityParameterView
        {
            public static Id View = new Id(nameof(SelectValidityParameterView));
        }

        #endregion

        #region SelectServiceClassParameterView

        public struct SelectServiceClassParameterView
        {
            public static Id View = new Id(nameof(SelectServiceClassParameterView));
        }

        #endregion

        #region SelectPriceLevelParameterView

        public struct SelectPriceLevelParameterView
        {
            public static Id View = new Id(nameof(SelectPriceLevelParameterView));
        }

        #endregion

        #region SelectTariffClassParameterView

        public struct SelectTariffClassParameterView
        {
            public static Id View = new Id(nameof(SelectTariffClassParameterView));
        }

        #endregion

        #region SelectReductionParameterView

        public struct SelectReductionParameterView
        {
            public static Id View = new Id(nameof(SelectReductionParameterView));
        }

        #endregion

        #region SelectPassengerParameterView

        public struct SelectPassengerParameterView
        {
            public static Id View = new Id(nameof(SelectPassengerParameterView));
        }

        #endregion

        #region SelectTargetSystemView

        public struct SelectTargetSystemView
        {
            /// <summary>
            /// "SelectTargetSystemView" is separate from AboutView's "TargetSystemTestAutomationId"
            /// and "TargetSystemSecretClick".
            /// </summary>
            public static Id View = new Id(nameof(SelectTargetSystemView));
        }

        #endregion

        #region SelectLoggingLevel

        public struct SelectLoggingLevel
        {
            /// <summary>
            /// This struct name has no View suffix, so its screen id is "SelectLoggingLevel".
            /// Appending View to guess the string would miss it.
            /// </summary>
            public static Id View = new Id(nameof(SelectLoggingLevel));
        }

        #endregion

        #region SelectPrePurchaseRuleView

        public struct SelectPrePurchaseRuleView
        {
            public static Id View = new Id(nameof(SelectPrePurchaseRuleView));
        }

        #endregion

        #region SelectWalkingSpeedView

        public struct SelectWalkingSpeedView
        {
            public static Id View = new Id(nameof(SelectWalkingSpeedView));
        }

        #endregion

        #region SelectObstacleView

        public struct SelectObstacleView
        {
            public static Id View = new Id(nameof(SelectObstacleView));
        }

        #endregion

        #region SelectStopEventTypeView

        public struct SelectStopEventTypeView
        {
            public static Id View = new Id(nameof(SelectStopEventTypeView));
        }

        #endregion

        #region SelectEnquiryFilterView

        public struct SelectEnquiryFilterView
        {
            public static Id View = new Id(nameof(SelectEnquiryFilterView));
        }

        #endregion

        #region SelectMeansOfTransportView

        public struct SelectMeansOfTransportView
        {
            public static Id View = new Id(nameof(SelectMeansOfTransportView));
        }

        #endregion

        #region SelectMonthView

        public struct SelectMonthView
        {
            public static Id View = new Id(nameof(SelectMonthView));
        }

        #endregion

        #region SelectMaxAmountOfChangesView

        public struct SelectMaxAmountOfChangesView
        {
            public static Id View = new Id(nameof(SelectMaxAmountOfChangesView));
        }


        #endregion

        #region SelectCountryView

        public struct SelectCountryView
        {
            public static Id View = new Id(nameof(SelectCountryView));
        }

        #endregion

        #region CustomAlertActionView

        public struct CustomAlertActionView
        {
            /// <summary>
            /// The string is "CloseButtonAutomationID", ending in capital "ID".
            /// </summary>
            public static Id CloseButton = new Id("CloseButtonAutomationID");

            /// <summary>
            /// DoneButton uses the same capital ID ending as CloseButton, "DoneButtonAutomationID".
            /// ImageDialogView's done button has a different string.
            /// </summary>
            public static Id DoneButton = new Id("DoneButtonAutomationID");
        }

        #endregion CustomAlertActionView

        #region MyAppView

        public struct MyAppView
        {
            /// <summary>
            /// Lower-case literals differ from the field names, so clients must emit
            /// "loginButtonAutomationID" and "registerButtonAutomationID" exactly.
            /// </summary>
            public static Id LoginButtonAutomationID = new Id("loginButtonAutomationID");
            public static Id RegisterButtonAutomationID = new Id("registerButtonAutomationID");
            /// <summary>
            /// From here on, MyAppView ids use nameof, so "AboutButtonTestAutomationId" and the
            /// rest follow a field rename. The two login and register literals above do not.
            /// </summary>
            public static Id AboutButtonTestAutomationId = new Id(nameof(AboutButtonTestAutomationId));
            public static Id HelpButtonTestAutomationId = new Id(nameof(HelpButtonTestAutomationId));
            /// <summary>
            /// The string is "LogOutButtonId", with no TestAutomation part, unlike the ids around
            /// it.
            /// </summary>
            public static Id LogOutButtonId = new Id(nameof(LogOutButtonId));
            public static Id MyProfileTestAutomationId = new Id(nameof(MyProfileTestAutomationId));
            public static Id PayMethodsTestAutomationId = new Id(nameof(PayMethodsTestAutomationId));
            public static Id RouteNetworkTestAutomationId = new Id(nameof(RouteNetworkTestAutomationId));
            public static Id InteractiveRouteNetworkTestAutomationId = new Id(nameof(InteractiveRouteNetworkTestAutomationId));
            public static Id SettingButtonTestAutomationId = new Id(nameof(SettingButtonTestAutomationId));
            public static Id TestConnectionButtonTestAutomationId = new Id(nameof(TestConnectionButtonTestAutomationId));
            public static Id AppClipUpgradeTestAutomationId = new Id(nameof(AppClipUpgradeTestAutomationId));
            /// <summary>
            /// The string "LinkAccountButtonAutomationId" ends in AutomationId without Test,
            /// exactly as the field name does.
            /// </summary>
            public static Id LinkAccountButtonAutomationId = new Id(nameof(LinkAccountButtonAutomationId));
        }

        #endregion

        #region TicketWalletView

        public struct TicketWalletView
        {
            /// <summary>
            /// The strings are short literals ("TicketHistoryButton", "FavoritesButton") that are
            /// unrelated to the field names.
            /// </summary>
            public static Id TicketHistoryButtonTestAutomatedTestId = new Id("TicketHistoryButton");
            public static Id TicketFavoritesButtonTestAutomatedTestId = new Id("FavoritesButton");
        }

        #endregion

        #region SelectTicketHistoryFilterView

        public struct SelectTicketHistoryFilterView
        {
            /// <summary>
            /// "SelectTicketHistoryFilterView" is the screen id of this struct.
            /// TicketHistoryFilterView below is a different struct, and its date ids are plain
            /// literals.
            /// </summary>
            public static Id View = new Id(nameof(SelectTicketHistoryFilterView));
        }

        #endregion

        #region TicketHistoryFilterView

        public struct TicketHistoryFilterView
        {
            /// <summary>
            /// The strings are the short literals "StartDateEditText" and "EndDateEditText",
            /// without the TestAutomatedTestId ending that the field names carry.
            /// </summary>
            public static Id StartDateEditTextTestAutomatedTestId = new Id("StartDateEditText");
            public static Id EndDateEditTextTestAutomatedTestId = new Id("EndDateEditText");
        }

        #endregion

        #region TicketHistoryView

        public struct TicketHistoryView
        {
            /// <summary>
            /// The strings are "SearchEditText" and "SearchImageButton". The first field's name
            /// contains Button, but its string does not. TariffPointSelectionView's search image
            /// string, "SearchImageTestAutomation", is different again.
            /// </summary>
            public static Id SearchEditTextButtonTestAutomatedTestId = new Id("SearchEditText");
            public static Id SearchImageButtonTestAutomatedTestId = new Id("SearchImageButton");
        }

        #endregion

        #region TariffPointSelectionView

        public struct TariffPointSelectionView
        {
            /// <summary>
            /// Several strings here drop the trailing "Id", for example
            /// "SelectButtonTestAutomation". MapLocateTestAutomationId and
            /// StationItemTestAutomationId use nameof and keep it.
            /// </summary>
            public static Id BackImageTestAutomationId = new Id("BackImageTestAutomation");
            public static Id MapFullScreenTestAutomationId = new Id("MapFullScreenTestAutomation");
            public static Id MapLocateTestAutomationId = new Id(nameof(MapLocateTestAutomationId));
            public static Id SearchImageTestAutomationId = new Id("SearchImageTestAutomation");
            public static Id SelectButtonTestAutomationId = new Id("SelectButtonTestAutomation");
            public static Id StationItemTestAutomationId = new Id(nameof(StationItemTestAutomationId));
        }

        #endregion

        #region TariffPointSelectionSearchView

        public struct TariffPointSelectionSearchView
        {
            /// <summary>
            /// These literals equal their field names, so today they match what nameof would give.
            /// A field rename still leaves the strings unchanged.
            /// </summary>
            public static Id SearchBarTestAutomationId = new Id("SearchBarTestAutomationId");
            public static Id ClearSearchButtonTestAutomationId = new Id("ClearSearchButtonTestAutomationId");
            public static Id StationSearchItemTestAutomationId = new Id("StationSearchItemTestAutomationId");
        }

        #endregion

        #region OnBoardingView

        public struct OnBoardingView
        {
            /// <summary>
            /// "SkipButtonTestAutomationId" has no OnBoarding prefix. The done and test-connection
            /// ids carry OnBoarding in their field names and so in their strings, which keeps them
            /// apart from MyAppView's "TestConnectionButtonTestAutomationId".
            /// </summary>
            public static Id SkipButtonTestAutomationId = new Id(nameof(SkipButtonTestAutomationId));
            public static Id OnBoardingDoneButtonTestAutomationId = new Id(nameof(OnBoardingDoneButtonTestAutomationId));
            public static Id OnBoardingTestConnectionButtonTestAutomationId = new Id(nameof(OnBoardingTestConnectionButtonTestAutomationId));
        }

        #endregion

        #region ForgotPasswordView

        public struct ForgotPasswordView
        {
            public static Id ChangePasswordButtonTestAutomationId = new Id(nameof(ChangePasswordButtonTestAutomationId));
            /// <summary>
            /// The string starts lower-case: "forgottenPasswordMailItemTestAutomationId".
            /// </summary>
            public static Id ForgottenPasswordMailItemTestAutomationId = new Id("forgottenPasswordMailItemTestAutomationId");
        }

        #endregion

        #region PriceLevelView

        public struct PriceLevelView
        {
            /// <summary>
            /// "SelectButtonTestAutomationId" differs from TariffPointSelectionView's
            /// "SelectButtonTestAutomation" by the trailing "Id".
            /// </summary>
            public static Id SelectButtonTestAutomationId = new Id(nameof(SelectButtonTestAutomationId));
        }

        #endregion

        #region TicketInfoExportDialogView

        public struct TicketInfoExportDialogView
        {
            /// <summary>
            /// The screen is found by this full type-name string. Renaming or moving that type
            /// without updating this literal leaves tests unable to find the dialog.
            /// </summary>
            public static Id View = new Id("Ralranor.App.Common.ViewModels.TicketInfoExportDialogViewModel");
            /// <summary>
            /// The switch is a plain Id, even though the close entry below is an
            /// ImageDialogActionId. It cannot be passed where ImageDialogActionId is required.
            /// </summary>
            public static Id TicketInfoExportDialogSwitchAutomationId = new Id("TicketInfoExportDialogSwitchAutomationId");
            /// <summary>
            /// This id is typed as an image-dialog action, so code that accepts only
            /// ImageDialogActionId can take it.
            /// </summary>
            public static UITestAutomation.ImageDialogActionId TicketInfoExportDialogCloseAutomationId = new UITestAutomation.ImageDialogActionId("TicketInfoExportDialogCloseAutomationId");
        }

        #endregion

        #region Ticketing

        public struct Ticketing
        {
            /// <summary>
            /// The literals in this struct equal their field names, so the strings carry no
            /// Ticketing prefix, and a field rename leaves them unchanged.
            /// </summary>
            public static Id BeginParameterTestAutomationId = new Id("BeginParameterTestAutomationId");
            public static Id BirthDateParameterTestAutomationId = new Id("BirthDateParameterTestAutomationId");
            public static Id DestParameterTestAutomationId = new Id("DestParameterTestAutomationId");
            public static Id GattungsParameterTestAutomationId = new Id("GattungsParameterTestAutomationId");
            public static Id IdentificationParameterTestAutomationId = new Id("IdentificationParameterTestAutomationId");
            public static Id PriceLevelParameterTestAutomationId = new Id("PriceLevelParameterTestAutomationId");
            public static Id PassengerParameterTestAutomationId = new Id("PassengerParameterTestAutomationId");
            public static Id ReductionParameterTestAutomationId = new Id("ReductionParameterTestAutomationId");
            public static Id ReturnDateParameterTestAutomationId = new Id("ReturnDateParameterTestAutomationId");
            /// <summary>
            /// This is the only entry in this struct built with nameof. It still produces the same
            /// text as the literal pattern used for its neighbours.
            /// </summary>
            public static Id ServiceClassParameterTestAutomationId = new Id(nameof(ServiceClassParameterTestAutomationId));
            public static Id StartParameterTestAutomationId = new Id("StartParameterTestAutomationId");
            public static Id TariffClassParameterTestAutomationId = new Id("TariffClassParameterTestAutomationId");
            public static Id ValidityParameterTestAutomationId = new Id("ValidityParameterTestAutomationId");
            public static Id ViaParameterTestAutomationId = new Id("ViaParameterTestAutomationId");
        }

        #endregion

        #region TariffPoint

        public struct TariffPoint
        {
            /// <summary>
            /// The struct name is part of the literal, "TariffPointTestAutomationId", although the
            /// field is called only TestAutomationId.
            /// </summary>
            public static Id TestAutomationId = new Id("TariffPointTestAutomationId");
        }

        #endregion

        #region MyProfileView

        public struct MyProfileView
        {
            /// <summary>
            /// The profile name fields include Item, as in
            /// "FirstNameItemTextInputTestAutomationId", so they differ from the
            /// "FirstNameTextInputTestAutomationId" used in RegistrationView and
            /// CreateNewTicketHolderView.
            /// </summary>
            public static Id FirstNameItemTextInputTestAutomationId = new Id(nameof(FirstNameItemTextInputTestAutomationId));
            public static Id LastNameItemTextInputTestAutomationId = new Id(nameof(LastNameItemTextInputTestAutomationId));
            /// <summary>
            /// "ChangePasswordButtonTestAutomationId" is also ForgotPasswordView's string.
            /// </summary>
            public static Id ChangePasswordButtonTestAutomationId = new Id(nameof(ChangePasswordButtonTestAutomationId));
            public static Id BillingAddressButtonTestAutomationId = new Id(nameof(BillingAddressButtonTestAutomationId));
            public static Id SaveButtonTestAutomationId = new Id(nameof(SaveButtonTestAutomationId));
        }

        #endregion

        #region TicketHolderOverviewView

        public struct TicketHolderOverviewView
        {
            /// <summary>
            /// The string ends in a lower-case "id", "AddNewTicketHolderButtonTestAutomationid",
            /// because nameof copies the field name exactly.
            /// </summary>
            public static Id AddNewTicketHolderButtonTestAutomationid = new Id(nameof(AddNewTicketHolderButtonTestAutomationid));
        }

        #endregion

        #region ListSelectionView

        public struct ListSelectionView
        {
            public static Id ListSelectionDialogCloseButtonAutomationId = new Id(nameof(ListSelectionDialogCloseButtonAutomationId));
        }

        #endregion

        #region TermsUpdateView

        public struct TermsUpdateView
        {
            /// <summary>
            /// DataProtectionTextId here produces the same string as
            /// RegistrationView.DataProtectionTextId.
            /// </summary>
            public static Id DataProtectionTermsSwitchTestAutomationId = new Id(nameof(DataProtectionTermsSwitchTestAutomationId));
            /// <summary>
            /// The accept and deny strings are the bare field names "TermsUpdateAcceptButton" and
            /// "TermsUpdateDenyButton", with no TestAutomationId suffix.
            /// </summary>
            public static Id TermsUpdateAcceptButton = new Id(nameof(TermsUpdateAcceptButton));
            public static Id DataProtectionTextId = new Id(nameof(DataProtectionTextId));
            public static Id TermsUpdateDenyButton = new Id(nameof(TermsUpdateDenyButton));
        }

        #endregion

        #region InfoDialogView

        public struct InfoDialogView
        {
            /// <summary>
            /// Info dialog buttons are plain Id values built from nameof, not action subclasses
            /// like the error and image dialog buttons. Code that requires an action type cannot
            /// take them.
            /// </summary>
            public static Id InfoDialogCloseButtonAutomationId = new Id(nameof(InfoDialogCloseButtonAutomationId));
            public static Id InfoDialogOkButtonAutomationId = new Id(nameof(InfoDialogOkButtonAutomationId));
        }

        #endregion

        #region CustomerNotificationDialogView

        /// <summary>
        /// All three ids come from the field names. The screen id ends in TestAutomationId, while
        /// the OK and deny button ids end in AutomationId.
        /// </summary>
        public struct CustomerNotificationView
        {
            public static Id CustomerNotificationScreenTestAutomationId = new Id(nameof(CustomerNotificationScreenTestAutomationId));
            public static Id CustomerNotificationOkButtonAutomationId = new Id(nameof(CustomerNotificationOkButtonAutomationId));
            public static Id CustomerNotificationDenyButtonAutomationId = new Id(nameof(CustomerNotificationDenyButtonAutomationId));
        }

        #endregion

        #region Enquiry

        public struct EnquiryView
        {
            /// <summary>
            /// The literals add an "Enquiry" prefix, so they do not collide with
            /// RelationalTicketShopView's "FromTextFieldTestAutomationId" and
            /// "DestinationTextFieldTestAutomationId".
            /// </summary>
            public static Id FromTextFieldTestAutomationId = new Id("EnquiryFromTextFieldTestAutomationId");
            public static Id DestinationTextFieldTestAutomationId = new Id("EnquiryDestinationTextFieldTestAutomationId");
            /// <summary>
            /// This id uses nameof and carries no Enquiry prefix, unlike the two literals above it.
            /// </summary>
            public static Id SearchRelationButtonTestAutomationId = new Id(nameof(SearchRelationButtonTestAutomationId));
        }

        #endregion

        #region Connections

        public struct ConnectionsView
        {
            public static Id ConnectionsTestAutomationId = new Id(nameof(ConnectionsTestAutomationId));
            public static Id BuyButtonTestAutomationId = new Id(nameof(BuyButtonTestAutomationId));
            public static Id ProgressBarTestAutomationId = new Id(nameof(ProgressBarTestAutomationId));
        }

        #endregion

        #region Enquiry Search

        public struct EnquirySearchView
        {
            /// <summary>
            /// Only the locate button is a prefixed literal,
            /// "EnquirySearchLocateButtonTestAutomationId". The search field and point ids come
            /// from nameof and contain no Enquiry text.
            /// </summary>
            public static Id LocateButtonTestAutomationId = new Id("EnquirySearchLocateButtonTestAutomationId");
            public static Id SearchFieldTestAutomationId = new Id(nameof(SearchFieldTestAutomationId));
            /// <summary>
            /// "VisiblePointsTestAutomationId" and "SingleVisiblePointTestAutomationId" differ by
            /// more than the plural, so neither string is a prefix of the other.
            /// </summary>
            public static Id VisiblePointsTestAutomationId = new Id(nameof(VisiblePointsTestAutomationId));
            public static Id SingleVisiblePointTestAutomationId = new Id(nameof(SingleVisiblePointTestAutomationId));
        }

        #endregion

        #region ProductGroupsView

        public struct ProductGroupsView 
        {
            public static Id ProductGroupsTestAutomationId = new Id(nameof(ProductGroupsTestAutomationId));
        }

        #endregion
        #endregion

        #region Class Definitions

        /// <summary>
        /// An Id is only a wrapper around the string that tests and clients match. Subclasses only
        /// tag which kind of element the string belongs to.
        /// </summary>
        public class Id : IUITestAutomationId
        {
            /// <summary>
            /// Shared placeholder for an id that has not been assigned.
            /// </summary>
            public static readonly Id NotSet = new Id(string.Empty);
            /// <summary>
            /// Get-only, so the name cannot change after construction.
            /// </summary>
            public string Name { get;  }

            /// <summary>
            /// Reachable only inside this assembly and by subclasses. It leaves Name null, so
            /// ToString and the string conversion return null.
            /// </summary>
            internal Id() { }

            /// <summary>
            /// Stores the given string without any check. new Id(null) therefore produces an Id
            /// whose Name is null, just like the parameterless constructor.
            /// </summary>
            public Id(string name)
            {
                Name = name;
            }

            /// <summary>
            /// Returns Name directly with no fallback, so an Id built with null yields null here.
            /// Id overrides neither Equals nor GetHashCode, so two Ids built from the same string
            /// are unequal as objects. Compare their Name or string forms instead.
            /// </summary>
            public override string ToString()
            {
                return Name;
            }
            /// <summary>
            /// Lets an Id be passed wherever a string is expected. A null Id throws
            /// NullReferenceException here instead of converting to null.
            /// </summary>
            public static implicit operator string(Id input)
            {
                // ToString is virtual, so a subclass that overrode it would change what this
                // conversion returns. The subclasses here do not override it, so the result is
                // Name.
                return input.ToString();
            }
        }

        /// <summary>
        /// The private parameterless constructor stops code outside this class from creating an
        /// action id without a name through this type.
        /// </summary>
        public class DialogBoxActionId : Id
        {
            private DialogBoxActionId()
            {
            }

            /// <summary>
            /// Passes the string to Id unchanged. The subclass adds no state, only a type that a
            /// method signature can require.
            /// </summary>
            public DialogBoxActionId(string name) : base(name)
            {
            }
        }

        /// <summary>
        /// Like DialogBoxActionId, this type adds only a type tag to Id, so a method can demand an
        /// error-dialog button rather than any id.
        /// </summary>
        public class ErrorDialogActionId : Id
        {
            /// <summary>
            /// Being private, this constructor can be called only from inside ErrorDialogActionId
            /// itself. Every other caller must supply a name through the string constructor.
            /// </summary>
            private ErrorDialogActionId()
            {
            }

            /// <summary>
            /// An ErrorDialogActionId and a plain Id with the same text convert to the same string,
            /// because this constructor adds nothing beyond passing the name on.
            /// </summary>
            public ErrorDialogActionId(string name) : base(name)
            {
            }
        }

        /// <summary>
        /// Source of the error-dialog button strings used by ERROR_CLOSE and the other error
        /// actions above. Changing a literal here changes those ids too.
        /// </summary>
        public struct ErrorDialogView
        {
            public static Id ErrorDialogCloseButtonAutomationId = new Id("ErrorDialogCloseButtonAutomationId");
            /// <summary>
            /// The accept literal includes Box, "ErrorDialogBoxAcceptButtonAutomationId", unlike
            /// the other four error buttons, and ERROR_ACCEPT carries that text.
            /// </summary>
            public static Id ErrorDialogBoxAcceptButtonAutomationId = new Id("ErrorDialogBoxAcceptButtonAutomationId");
            public static Id ErrorDialogCancelButtonAutomationId = new Id("ErrorDialogCancelButtonAutomationId");
            public static Id ErrorDialogYesButtonAutomationId = new Id("ErrorDialogYesButtonAutomationId");
            public static Id ErrorDialogNoButtonAutomationId = new Id("ErrorDialogNoButtonAutomationId");
        }

        public class ImageDialogActionId : Id
        {
            /// <summary>
            /// As with the other action types, only code inside ImageDialogActionId can call this
            /// constructor.
            /// </summary>
            private ImageDialogActionId()
            {
            }

            /// <summary>
            /// TicketInfoExportDialogView calls this constructor directly with its own literal, so
            /// image-dialog action ids are not limited to ImageDialogView's strings.
            /// </summary>
            public ImageDialogActionId(string name) : base(name)
            {
            }
        }

        public struct ImageDialogView
        {
            /// <summary>
            /// These are literals, so renaming these fields leaves unchanged the strings that
            /// IMAGE_DIALOG_CLOSE, IMAGE_DIALOG_ACCEPT and IMAGE_DIALOG_SWITCH receive through the
            /// string conversion.
            /// </summary>
            public static Id ImageDialogCloseButtonAutomationId = new Id("ImageDialogCloseButtonAutomationId");
            /// <summary>
            /// The string contains "DoneAccept", which differs from the field name.
            /// IMAGE_DIALOG_ACCEPT uses this string.
            /// </summary>
            public static Id ImageDialogDoneButtonAutomationId = new Id("ImageDialogDoneAcceptButtonAutomationId");
            public static Id ImageDialogSwitchAutomationId = new Id("ImageDialogSwitchAutomationId");
        }
 
        #endregion
    }
}
