/*
 * Declares a set of Id values, each built from a string equal to its own field name. The top-level
 * fields sit directly on the class, while the nested structs hold only static fields and group the
 * rest by screen, so they act as name scopes that nothing here instantiates. The using static
 * directive lets Id resolve without a UITestAutomation prefix.
 */
using static Ralranor.App.UITest.Shared.UITestAutomation;

namespace Ralranor.App.UITest.Shared.Norravia
{
    public class UITestAutomationNorravia
    {
        /// <summary>
        /// Each string repeats its field name exactly, for example SSO_ACCOUNT_ALREADY_EXISTS wraps
        /// "SSO_ACCOUNT_ALREADY_EXISTS"; renaming a field does not change its string.
        /// </summary>
        public static Id SSO_ACCOUNT_ALREADY_EXISTS = new Id("SSO_ACCOUNT_ALREADY_EXISTS");
        public static Id WEBAPI_CONNECTION_ERROR = new Id("WEBAPI_CONNECTION_ERROR");
        public static Id NEW_CHAT_MESSAGES_RECEIVED = new Id("NEW_CHAT_MESSAGES_RECEIVED");
        public static Id NEW_CHAT_MESSAGE_RECEIVED = new Id("NEW_CHAT_MESSAGE_RECEIVED");
        public static Id SUCCESSFULL_SENDING_NORRAVIA_CONFIRM_MAIL = new Id("SUCCESSFULL_SENDING_NORRAVIA_CONFIRM_MAIL");
        public static Id ERROR_SENDING_NORRAVIA_CONFIRM_MAIL = new Id("ERROR_SENDING_NORRAVIA_CONFIRM_MAIL");

        public static Id INFO_MONTH_ALREADY_STARTED = new Id("INFO_MONTH_ALREADY_STARTED");
        public static Id INFO_MONTH_ALREADY_STARTED_TICKET_SPECIFIED = new Id("INFO_MONTH_ALREADY_STARTED_TICKET_SPECIFIED");

        /// <summary>
        /// Each wallet case comes in two forms, one with a _CONTINUE suffix and one without, and
        /// both strings keep that suffix difference.
        /// </summary>
        public static Id TIME_TICKETS_ALREADY_IN_WALLET_CONTINUE = new Id("TIME_TICKETS_ALREADY_IN_WALLET_CONTINUE");
        public static Id TIME_TICKETS_ALREADY_IN_WALLET = new Id("TIME_TICKETS_ALREADY_IN_WALLET");
        public static Id FLEX_TICKET_ALREADY_IN_WALLET_CONTINUE = new Id("FLEX_TICKET_ALREADY_IN_WALLET_CONTINUE");
        public static Id FLEX_TICKET_ALREADY_IN_WALLET = new Id("FLEX_TICKET_ALREADY_IN_WALLET");

        public static Id TIME_TICKETS_BUY_INFO = new Id("TIME_TICKETS_BUY_INFO");
        public static Id TICKETS_IMMEDIATELY_VALID_INFO = new Id("TICKETS_IMMEDIATELY_VALID_INFO");

        public static Id APPLE_PAY_NOT_SET_UP = new Id("APPLE_PAY_NOT_SET_UP");

        /// <summary>
        /// The struct name is not part of the string, so AcceptTestAutomationId wraps only
        /// "AcceptTestAutomationId", and an equal field name in another struct would give an equal
        /// string.
        /// </summary>
        public struct TrackingConsentView
        {
            public static Id AcceptTestAutomationId = new Id("AcceptTestAutomationId");
            public static Id DenyTestAutomationId = new Id("DenyTestAutomationId");
            public static Id MoreInfosTestAutomationId = new Id("MoreInfosTestAutomationId");
        }

        public struct RegistrationView
        {
            public static Id ContinueButtonTestAutomationId = new Id("ContinueButtonTestAutomationId");
            public static Id OlderThanEighteenSwitchTestAutomationId = new Id("OlderThanEighteenSwitchTestAutomationId");
        }

        /// <summary>
        /// Three of these four ids name text inputs; the last names a button.
        /// </summary>
        public struct MyNorraviaProfileView
        {
            public static Id BirthDateTextInputTestAutomationId = new Id("BirthDateTextInputTestAutomationId");
            public static Id SocialPassNumberTextInputTestAutomationId = new Id("SocialPassNumberTextInputTestAutomationId");
            public static Id ApprenticeCardNumberTextInputTestAutomationId = new Id("ApprenticeCardNumberTextInputTestAutomationId");
            public static Id DeleteProfileButtonTestAutomationId = new Id("DeleteProfileButtonTestAutomationId");
        }

        /// <summary>
        /// The struct holds two ids, one for the chat button and one for the mail button.
        /// </summary>
        public struct HelpView
        {
            public static Id ChatButtonTestAutomationId = new Id("ChatButtonTestAutomationId");
            public static Id MailButtonTestAutomationId = new Id("MailButtonTestAutomationId");
        }
    }
}
