/*
 * Turns the stack of shown presentations into a page-path string for user tracking, and maps a
 * fixed set of special events to fixed paths. ConvertPagePath is the entry point. It checks that
 * the presenter has a top presentation with a platform view, reports a splash page once through
 * IUserTracker, takes the first and second presentations' view models as current and previous, and
 * asks GetViewModelAssociatedName for a relative name. That method pattern-matches the current
 * view model against interfaces in source order and, for command progress screens, waits for the
 * command and reads the previous view model. Every returned path is BasePath plus that name. A
 * view model with no name yields an empty string.
 */
using Ralranor.App.Norravia.ViewModels;
using Ralranor.App.Norravia.ViewModels.Onboarding;
using Ralranor.App.Common.AuslagernTicketingModul;
using Ralranor.App.Common.Commands;
using Ralranor.App.Common.ProductPresentation;
using Ralranor.App.Common.ProductPresentation.ProductDialog;
using Ralranor.App.Common.ProductPresentation.ProductDialog.TariffPointSelection;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Common.ViewModels.LegalViewModel;
using Ralranor.App.Common.ViewModels.Payment;
using Ralranor.App.Common.ViewModels.Pdf;
using Ralranor.App.Common.ViewModels.PinViewModels;
using Ralranor.App.Common.ViewModels.Settings;
using Ralranor.App.Common.ViewModels.ShoppingCart;
using Ralranor.App.Common.ViewModels.TermsUpdate;
using Ralranor.App.Common.ZCheckOutStuff.AuslagernTicketingService.TicketingServiceContracts;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Logging;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.UserTracking;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Module.Ticketing.ProductParameter;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using IPinAuthenticationViewModel = Ralranor.App.Common.ViewModels.PinViewModels.IPinAuthenticationViewModel;
using IPinSetupViewModel = Ralranor.App.Common.ViewModels.PinViewModels.IPinSetupViewModel;

namespace Ralranor.App.Norravia.UserTracker
{
    public class NorraviaUserTrackerPageAssociation : IUserTrackerPageAssociation
    {
        private readonly ICoreApp _coreApp;
        private readonly IUserTracker _userTracker;
        private readonly ISystemInfoHelper _systemInfoHelper;

        /// <summary>
        /// Becomes true after the splash path has been tracked and is never reset, so this instance
        /// reports the splash page at most once.
        /// </summary>
        private bool _splashScreenInitialized;

        public NorraviaUserTrackerPageAssociation(ICoreApp coreApp, IUserTracker userTracker, ISystemInfoHelper systemInfoHelper)
        {
            _coreApp = coreApp;
            _userTracker = userTracker;
            _systemInfoHelper = systemInfoHelper;
            _splashScreenInitialized = false;
        }

        /// <summary>
        /// The fixed root of every path built here. BasePath appends the current language to it.
        /// </summary>
        public string Prefix => "app/ticket/norravia";

        /// <summary>
        /// Built anew on every read, so a language switch while the app runs shows up in later
        /// paths. For example, a language of "de" gives "app/ticket/norravia/de".
        /// </summary>
        public string BasePath => $"{Prefix}/{_systemInfoHelper.GetLanguage()}";

        /// <summary>
        /// The first element of presentationPath is treated as the current page and the second as
        /// the one before it. The result is an empty string whenever no name can be found.
        /// </summary>
        public async Task<string> ConvertPagePath(IEnumerable<IPresentation> presentationPath)
        {
            // If there is no top presentation or it has no PlatformView, this returns an empty
            // string without tracking anything, including the splash page.
            if (_coreApp.GetService<IPresenter>().TopPresentation?.PlatformView != null)
            {
                // The sequence is materialized once so that Any and the later indexing do not
                // enumerate the caller's sequence repeatedly.
                var presentationList = presentationPath.ToList();
                // The splash path is awaited before the page name is worked out, so it is recorded
                // ahead of the first page. The flag is set only after the await, so if TrackPages
                // throws, the next call tries the splash again.
                if (!_splashScreenInitialized && presentationList.Any())
                {
                    await _userTracker.TrackPages(BasePath + "/splash");

                    _splashScreenInitialized = true;
                }

                var activeList = presentationList.ToList();

                // When the top view model exposes an active sub view model, that sub view model is
                // the one named. A container page is therefore tracked by its active child, and
                // the same step is applied to the previous view model.
                var firstViewModel = activeList.FirstOrDefault()?.ViewModel;
                if (firstViewModel?.ActiveSubViewModel != null)
                {
                    firstViewModel = firstViewModel.ActiveSubViewModel;
                }

                IViewModel previousViewModel = null;
                // The previous view model is the element at index 1, which exists only when the
                // list has at least two entries. With three presentations the element at index 1
                // is used. With one presentation previous stays null, so command progress screens
                // fall through to an empty result.
                var offsetBackwards = 1;
                if (activeList.Count() >= (offsetBackwards + 1))
                {
                    previousViewModel = activeList.ElementAt(offsetBackwards)?.ViewModel;
                    if (previousViewModel?.ActiveSubViewModel != null)
                    {
                        previousViewModel = previousViewModel.ActiveSubViewModel;
                    }
                }

                var convertedPagePath = await GetViewModelAssociatedName(firstViewModel, previousViewModel);
                // For example, with language "de" and name "buy/home", this returns
                // "app/ticket/norravia/de/buy/home".
                if (convertedPagePath != null && !string.IsNullOrWhiteSpace(convertedPagePath))
                {
                    return $"{BasePath}/{convertedPagePath}";
                }
            }

            return "";
        }

        /// <summary>
        /// Permission cases join the permission's tracking name with "/popup". For Location with
        /// language "de" the result is "app/ticket/norravia/de/locaactivate/popup". Any enum value
        /// without a case throws ArgumentOutOfRangeException.
        /// </summary>
        public string GetSpecialPagePath(SpecialPageTrackType type)
        {
            switch (type)
            {
                case SpecialPageTrackType.LocationPermission:
                    return $"{BasePath}/{GetPermissionTrackingName(Permission.Location)}/popup";
                case SpecialPageTrackType.NotificationPermission:
                    return $"{BasePath}/{GetPermissionTrackingName(Permission.Notification)}/popup";
                case SpecialPageTrackType.CameraPermission:
                    return $"{BasePath}/{GetPermissionTrackingName(Permission.Camera)}/popup";
                case SpecialPageTrackType.PinRepeat:
                    return $"{BasePath}/payment/pinrepeat";
                case SpecialPageTrackType.EmailSent:
                    return $"{BasePath}/noteemailsent";
                case SpecialPageTrackType.PinSet:
                    return $"{BasePath}/notecreatepin";
                case SpecialPageTrackType.NoteUseTouchID:
                    return $"{BasePath}/payment/noteusetouchid";
                case SpecialPageTrackType.BuyTouchIDAuth:
                    return $"{BasePath}/buy/touchidauth";
                case SpecialPageTrackType.PayTouchIDAuth:
                    return $"{BasePath}/payment/usetouchidauth";
                default:
                    throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }
        }

        /// <summary>
        /// Cases are tested top to bottom and the first interface the view model implements decides
        /// the name. A view model implementing several of these interfaces gets the earliest case's
        /// name, so reordering cases changes results. Cases that break instead of returning end at
        /// the log line and return an empty string.
        /// </summary>
        private async Task<string> GetViewModelAssociatedName(IViewModel currentViewModel, IViewModel previousViewModel = null)
        {
            switch (currentViewModel)
            {
                // Registration & On boarding
                case IFirstOnboardingViewModel _:
                    return "tutorial1";
                        
                // Legal Documents
                case INorraviaImprintViewModel _:
                    return "mybvg/impressum";
                case ILegalViewModel legalViewModel:
                    // Every LegalDocument value other than TermsAndConditions is reported as the
                    // privacy policy page.
                    return legalViewModel.LegalDocument == LegalDocument.TermsAndConditions ? "mybvg/terms" : "mybvg/privacy_policy";

                // Login & Register
                case INorraviaLoginRegistrationViewModel _:
                    return "mybvg/logreg";
                case INorraviaLoginViewModel _:
                    return "login";

                // My NORRAVIA - special case, because the viewmodel can be our login screen or profile screen
                case IMainViewModel _:
                    // Breaking here gives an IMainViewModel no name. Because this case comes
                    // before the profile case, a view model implementing both interfaces is logged
                    // and gets an empty string rather than "mybvg/profile".
                    break;
                case INorraviaMyProfileViewModel _:
                    return "mybvg/profile";

                // Price Level
                case INorraviaPriceLevelViewModel _:
                    return "buy/ticket_zone";

                // Account Creation
                case INorraviaRegistrationFollowUpViewModel _:
                    return "reg/emailpw";
                case INorraviaRegistrationViewModel _:
                    return "reg/name";
                case IResetPinViewModel _:
                    return "payment/pinreset";

                // Settings
                case INorraviaSettingsViewModel _:
                    return "mybvg/settings";

                // Ticketing
                case INorraviaTariffPointSelectionViewModel _:
                    return "buy/ticket_departure";
                case IMyNorraviaViewModel myNorraviaViewModel:
                    // The same view model is reported as the account home when account info is
                    // visible, and as the buy-flow login/registration page otherwise.
                    return myNorraviaViewModel.AccountInfoVisibility == VisibilityState.Visible ? "mybvg/home" : "buy/logreg";
                case INorraviaAboutViewModel _:
                    return "mybvg/about";

                case ISecondOnboardingViewModel _:
                    return "tutorial2";
                case IThirdOnboardingViewModel _:
                    return "tutorial3";

                case ICheckOutReviewViewModel _:
                    return "buy/guestcheckout/enter_details";

                // Product-Kacheln im Web
                case IProductDisplayViewModel productViewModel:
                    // Products are sorted by the leading characters of GattungId using ordinal
                    // comparison. Inside a prefix, exact or longer matches are tested before the
                    // prefix's general name. For example, "001-16" gives "buy/bikesingle", while
                    // any other id starting with "001" gives "buy/single1".
                    if (productViewModel.ProductItem.GattungId.StartsWith("001", StringComparison.Ordinal))
                    {
                        if (productViewModel.ProductItem.GattungId == "001-16")
                        {
                            //Einzelfahrschein Fahrrad -> Tarifpunkt 1
                            return "buy/bikesingle";
                        }

                        return "buy/single1"; // Einzelfahrschein -> Tarifpunkt 1
                    }

                    if (productViewModel.ProductItem.GattungId.StartsWith("031", StringComparison.Ordinal))
                    {
                        return "buy/single4"; // Einzelfahrschein -> Tarifpunkt 4
                    }

                    if (productViewModel.ProductItem.GattungId.StartsWith("002", StringComparison.Ordinal))
                    {
                        if (productViewModel.ProductItem.GattungId == "002-16")
                        {
                            //Kurzstrecke Fahrrad -> Tarifpunkt 1
                            return "buy/bikeshort";
                        }

                        return "buy/short1"; // Kurzstreckenfahrschein -> Tarifpunkt 1
                    }

                    if (productViewModel.ProductItem.GattungId.StartsWith("039", StringComparison.Ordinal))
                    {
                        return "buy/short4"; // Kurzstreckenfahrschein -> Tarifpunkt 4
                    }

                    if (productViewModel.ProductItem.GattungId.StartsWith("012", StringComparison.Ordinal))
                    {
                        return "buy/extension"; // Verlängerung
                    }

                    if (productViewModel.ProductItem.GattungId.StartsWith("003", StringComparison.Ordinal))
                    {
                        if (productViewModel.ProductItem.GattungId == "003-16")
                        {
                            //Tageskarte Fahrrad
                            return "buy/bikeday";
                        }

                        return   "buy/day"; // 24 Stunden Fahrschein
                    }

                    if (productViewModel.ProductItem.GattungId.StartsWith("004", StringComparison.Ordinal))
                    {
                        return "buy/daygroup"; // Allgemeiner Fahrschein zur mehrfachen Benutzung
                    }

                    if (productViewModel.ProductItem.GattungId.StartsWith("041", StringComparison.Ordinal))
                    {
                        return "buy/citytour"; // City-Tour-Ticket
                    }

                    if (productViewModel.ProductItem.GattungId.StartsWith("040", StringComparison.Ordinal))
                    {
                        if (productViewModel.ProductItem.GattungId == "040-39")
                        {
                            //Fahrschein Welcome Museum
                            return "buy/welcomemuseum"; 
                        }

                        return "buy/welcome"; // Das 2-Tage-Ticket: VIP - BBB16 Welcome
                    }

                    if (productViewModel.ProductItem.GattungId.StartsWith("007", StringComparison.Ordinal))
                    {
                        return "buy/7day"; // 7-Tage-Fahrschein
                    }

                    if (productViewModel.ProductItem.GattungId.StartsWith("008", StringComparison.Ordinal))
                    {
                        // The sub-prefixes under "008" are checked in order, and anything matching
                        // none of them falls back to "buy/month". For example, an id starting with
                        // "008-34" gives "buy/berlins", while "008-20" gives "buy/month".
                        if (productViewModel.ProductItem.GattungId.StartsWith("008-11", StringComparison.Ordinal))
                        {
                            return "buy/monthpupil"; // 30-Tage-Fahrschein Schüler
                        }

                        //Neu BERLIN-S ab Tarifpunkt 34
                        if (productViewModel.ProductItem.GattungId.StartsWith("008-34", StringComparison.Ordinal))
                        {
                            return "buy/berlins"; // 30-Tage-Fahrschein Berlin-S
                        }

                        //Fahrrad 30-Tage
                        if (productViewModel.ProductItem.GattungId.StartsWith("008-16", StringComparison.Ordinal))
                        {
                            return "buy/monthbike"; // 30-Tage-Fahrradschein
                        }

                        if (productViewModel.ProductItem.GattungId.StartsWith("008-09", StringComparison.Ordinal))
                        {
                            return "buy/monthapprentice"; // 30-Tage-Fahrschein für Azubis
                        }

                        return "buy/month"; // 30-Tage-Fahrschein - Adultkarte
                    }
                    
                    // A product whose GattungId starts with none of the listed prefixes gets no
                    // name and is logged.
                    break;

                case ITariffPointSelectionSearchViewModel _:
                    return "buy/ticket_departure/name";
                case ITicketShopViewModel _:
                    return "buy/home";

                // Permission Popup
                case IAskPermissionViewModel askPermissionViewModel:
                    // A permission with no tracking name gives an empty string, which
                    // ConvertPagePath treats as having no path.
                    return GetPermissionTrackingName(askPermissionViewModel.PermissionType);

                // Services
                case IBarcodeViewModel _:
                    return "wallet/barcode";

                case ICustomerNotificationViewModel _:
                    return "buy/special_notification";

                // The date/time picker and the drop-down list both report the same valid-from
                // page.
                case IDateAndTimePickerViewModel _:
                case IListSelectionDropDownViewModel _:
                    return "buy/ticket_validfrom";

                case IForgotPasswordViewModel _:
                    return "mybvg/password_forgotten";

                case IApplePayViewModel _:
                    return "payment/ap_addaccount";
                case ICreditCardWebRegistrationViewModel _:
                    return "payment/cc_enterdetails";
                case IGooglePayViewModel _:
                    return "payment/gp_addaccount";
                case IPayPalViewModel _:
                    return "payment/pp_addaccount";
                case IPrepaidViewModel _:
                    return "payment/prepaid_enterdetails";
                case ISepaWebRegistrationViewModel _:
                    return "payment/dd_enterdetails";

                case IPdfViewModel _:
                    return "mybvg/network";

                case IPinAuthenticationViewModel _:
                    return "buy/pinauth";
                case IPinSetupViewModel _:
                    return "payment/pincreate";

                case IRegisterPayMethodViewModel _:
                    return "payment/addnew";

                case IAddressViewModel _:
                    return "mybvg/address";
                case IChangePasswordViewModel _:
                    return "mybvg/change_password";
                case IHelpViewModel _:
                    return "mybvg/faq";
                case IOpenSourceLicensesViewModel _:
                    return "mybvg/open_source_licenses";
                case IPayMethodsViewModel _:
                    return "mybvg/payment";
                case ISingleOpenSourceLicenseViewModel osLicenseUrl:
                    // The page name is built from the license header, with spaces replaced by
                    // underscores and the text lowercased. For example, a header "Json Net" gives
                    // "mybvg/open_source_json_net".
                    var completeOsLicenseUrl = osLicenseUrl.Header.Replace(" ", "_").ToLowerInvariant();
                    return $"mybvg/open_source_{completeOsLicenseUrl}";
               
                //Warenkorb
                case IShoppingCartViewModel _:
                    return "buy/shopping_cart";

                case ISingleTicketHistoryViewModel _:
                    return "wallet/ticket_history/single_history_ticket";
                case ITermsUpdateViewModel _:
                    return "buy/new_terms";

                case INorraviaTicketHistoryViewModel _:
                    return "wallet/ticket_history";
                case ITicketInfoDialogViewModel _:
                    return "wallet/ticket_info";
                case IWalletViewModel _:
                    return "wallet/home";
                case IBundleTicketViewModel _:
                    return "wallet/bundle_tickets";

                //Checkout
                case ICheckOutOverviewViewModel _:
                    return "buy/guestcheckout";

                case ICommandProgressViewModel commandProgressViewModel:
                    // Awaiting CommandTcs.Task means ConvertPagePath does not finish until the
                    // command completes. The command's boolean result selects the success or error
                    // name. For example, after the login view with true it returns "loginsuccess".
                    var successResult = await commandProgressViewModel.CommandTcs.Task;
                    
                    // The previous view model is the one the command was started from. If it
                    // matches none of these cases, the switch exits and the page is logged with no
                    // name.
                    switch (previousViewModel)
                    {
                        case INorraviaLoginViewModel _:
                            return successResult ? "loginsuccess" : "loginerror";

                        case INorraviaRegistrationFollowUpViewModel _:
                            return successResult ? "regsuccess" : "regerror";

                        case ICreditCardWebRegistrationViewModel _:
                            return successResult ? "cc_enterdetailssuccess" : "cc_enterdetailserror";

                        case IPayPalViewModel _:
                            return successResult ? "pp_registerssuccess" : "pp_registerserror";

                        case IGooglePayViewModel _:
                            return successResult ? "gp_registerssuccess" : "gp_registerserror";

                        case IApplePayViewModel _:
                            return successResult ? "ap_registerssuccess" : "ap_registerserror";

                        case ISingleTicketHistoryViewModel _:
                            return successResult ? "invoicesuccess" : "invoiceerror";
                        case ITicketInfoDialogViewModel _:
                            return successResult ? "invoicesuccess" : "invoiceerror";

                        // A purchase started from either the shopping cart or a product page is
                        // reported under the same buy success or error names.
                        case IShoppingCartViewModel _:
                        case IProductDisplayViewModel _:
                            return successResult ? "buysuccess" : "buyerror";

                        case INorraviaMyProfileViewModel _:
                            return successResult ? "profile_savesuccess" : "profile_saveerror";
                    }

                    break;
                case IListSelectionDialogViewModel listSelectionViewModel:
                    // Only items that are ParameterValue instances are checked. Tariff class is
                    // tested before validity, so a list holding both kinds is reported as the
                    // discount page. A list holding neither gets no name.
                    var parameters = listSelectionViewModel.Items.OfType<ParameterValue>().ToList();

                    if (parameters.OfType<TariffClassParameter>().Any())
                    {
                        return "buy/ticket_discount";
                    }
                    if (parameters.OfType<ValidityParameter>().Any())
                    {
                        return "buy/ticket_validity";
                    }

                    break;
            }

            // Writes both view models' string forms to the app log, so unmapped screens can be
            // found; the caller then gets an empty string.
            _coreApp.AppLog.Info($"<<<<<<<<<<<<<<<<<< kein PagePath für {currentViewModel} - {previousViewModel}");
            return "";
        }

        /// <summary>
        /// Maps the three known permissions to their path segments. Any other value gives an empty
        /// string, which GetSpecialPagePath still embeds in its popup path.
        /// </summary>
        private static string GetPermissionTrackingName(Permission permission) => permission switch
        {
            Permission.Location     => "locaactivate",
            Permission.Notification => "notactivate",
            Permission.Camera       => "camactivate",
            _                       => ""
        };
    }
}
