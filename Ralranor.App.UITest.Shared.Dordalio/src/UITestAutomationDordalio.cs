/*
 * Defines shared UI test identifiers as static Id values, each built from a fixed string and
 * grouped by screen into nested structs that act only as name scopes, so a test writes
 * CiboOverlays.DontUseButton. The using static import lets Id be written unqualified, since Id is
 * reached through UITestAutomation. No method runs here; each value is created once, before its
 * containing type is first read, and every caller then reads that same object.
 */
using static Ralranor.App.UITest.Shared.UITestAutomation;

namespace Ralranor.App.UITest.Shared.Dordalio
{
    public class UITestAutomationDordalio
    {
        #region Signup

        /// <summary>
        /// Signup ids use the field name itself, in upper case, as the string, unlike the screen
        /// structs below, whose strings start with the screen name.
        /// </summary>
        public static Id SIGNUP_MISSING_DATA = new Id("SIGNUP_MISSING_DATA");

        public static Id SIGNUP_INVALID_DATA = new Id("SIGNUP_INVALID_DATA");

        public static Id ACCOUNT_ALREADY_EXISTS = new Id("ACCOUNT_ALREADY_EXISTS");

        public static Id ACCOUNT_INACTIVE_REGISTRATION = new Id("ACCOUNT_INACTIVE_REGISTRATION");

        public static Id REGISTRATION_ACCOUNT_DEREGISTERED = new Id("REGISTRATION_ACCOUNT_DEREGISTERED");

        public static Id START_APP_WITH_INFORMATION = new Id("START_APP_WITH_INFORMATION");

        #endregion

        /// <summary>
        /// These structs hold only static fields; they group ids by screen and are never needed as
        /// instances.
        /// </summary>
        public struct SelectStartingViewModelView
        {
            public static Id View = new Id("SelectStartingViewModelView");
        }

        public struct CiboNotification
        {
            /// <summary>
            /// The string adds a View suffix to the struct name, so the field name alone does not
            /// give the id text.
            /// </summary>
            public static Id View = new Id("CiboNotificationView");
        }

        public struct CiboOverlays
        {
            public static Id LinkToSettingsDialog = new Id("CiboOverlaysLinkToSettingsDialogTestAutomationId");
            public static Id CreateNewAccountButton = new Id("CiboOverlaysCreateNewAccountButtonTestAutomationId");
            public static Id UpdateAccountButton = new Id("CiboOverlaysUpdateAccountButtonTestAutomationId");
            public static Id DontUseButton = new Id("CiboOverlaysDontUseButtonTestAutomationId");
            public static Id EnquiryUseEezyButton = new Id("CiboOverlaysEnquiryUseEezyButtonTestAutomationId");
            public static Id EnquiryUseClassicShopButton = new Id("CiboOverlaysEnquiryUseClassicShopButtonTestAutomationId");
            public static Id EnquiryDontUseAgainSwitch = new Id("CiboOverlaysEnquiryDontUseAgainSwitchTestAutomationId");
            /// <summary>
            /// Its string adds Enquiry and lacks Test, so it cannot be rebuilt from the field name;
            /// copy the literal when matching it.
            /// </summary>
            public static Id UpdateAccountUnknownError = new Id("CiboOverlaysEnquiryUpdateAccountUnknownErrorAutomationId");
        }

        public struct CiboCheckInView
        {
            public static Id FirstClassSwitchTestAutomationId = new Id("CiboCheckInFirstClassSwitchTestAutomationId");
            public static Id TermsTextTestAutomationId = new Id("CiboCheckInTermsTextTestAutomationId");
            public static Id DataProtectionTextTestAutomationId = new Id("CiboCheckInDataProtectionTextTestAutomationId");
            public static Id CheckInButtonTestAutomationId = new Id("CiboCheckInCheckInButtonTestAutomationId");
            public static Id CheckInRalranorErrorAlert = new Id("CiboCheckInCheckInRalranorErrorAlertTestAutomationId");
        }

        public struct CiboCheckOutView
        {
            public static Id CheckOutButtonTestAutomationId = new Id("CiboCheckOutButtonTestAutomationId");
            public static Id CheckOutRalranorErrorAlert = new Id("CiboCheckOutRalranorErrorAlertTestAutomationId");
            public static Id CheckOutDescriptionText = new Id("CiboCheckOutDescriptionTextTestAutomationId");
        }

        public struct CiboSelectStationModel
        {
            public static Id LoadingIndicatorTestAutomationId = new Id("CiboSelectStationModelLoadingIndicatorTestAutomationId");

            public static Id ErrorTextItemTestAutomationId = new Id("CiboSelectStationModelErrorTextItemTestAutomationId");

            public static Id SelectStationManuallyButtonTestAutomationId = new Id("CiboSelectStationModelSelectStationManuallyButtonTestAutomationId");

            public static Id StationItemTestAutomationId = new Id("CiboSelectStationModelStationItemTestAutomationId");

            /// <summary>
            /// The string leaves out SelectStation from the field name; keep it exactly as written
            /// when matching.
            /// </summary>
            public static Id SelectStationManuallyErrorTestAutomationId = new Id("CiboSelectStationModelManuallyErrorTestAutomationId");
        }

        /// <summary>
        /// Sits outside the Signup region and every struct, so it is read directly on the class.
        /// </summary>
        public static Id TICKET_DESCRIPTION = new Id("TICKET_DESCRIPTION");
    }
}
