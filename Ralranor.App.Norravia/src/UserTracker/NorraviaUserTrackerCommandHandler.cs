/*
 * Turns a command raised on a view model into an analytics event name, or null when the command is
 * not tracked. A single if/else-if chain on the runtime type of the view model picks at most one
 * screen branch. Inside it, commandName is compared with a member name taken through nameof, or
 * parentId is compared with a control's TestAutomationId, and the first match returns. If a branch
 * returns nothing, control drops to the shared close, map and back checks at the end. The class
 * keeps no fields, so each call stands alone, and commandParameter is read only by the ticket shop
 * branch.
 */
using System.ComponentModel;
using Ralranor.App.Common.UserTracker;
using Ralranor.App.Common.ViewModels.Payment;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Common.ViewModels.Onboarding;
using Ralranor.App.Norravia.ViewModels;
using Ralranor.App.Norravia.ViewModels.Onboarding;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Menus;
using Ralranor.App.Common.ViewModels.TermsUpdate;
using Ralranor.App.Common.ProductPresentation;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Norravia;
using Ralranor.App.Common.ProductPresentation.ProductDialog;
using Ralranor.App.Common.ProductPresentation.ProductDialog.TariffPointSelection;
using Ralranor.App.Common.ProductPresentation.ProductPresentation;
using Ralranor.App.Common.ViewModels.Settings;
using Ralranor.App.Common.ViewModels.LegalViewModel;
using Ralranor.App.Common.ZCheckOutStuff.InCommonLassen.ViewModel;
using Ralranor.App.Module.PurchaseConfiguration;
using ProductDetailsViewModel = Ralranor.App.Common.ProductPresentation.ProductDialog.PriceLevelViewModel;
using TicketHistoryCommonViewModel = Ralranor.App.Common.ViewModels.TicketHistoryViewModel;
using TrackingConsentViewModel = Ralranor.App.Norravia.ViewModels.NorraviaTrackingConsentViewModel;

namespace Ralranor.App.Norravia.UserTracker
{
    /// <summary>
    /// Maps a tracked command on a view model to an analytics event name, or null when the command
    /// is not tracked. The first type check that matches picks the branch, so a subtype must be
    /// tested before any base type it shares a branch order with.
    /// </summary>
    public class NorraviaUserTrackerCommandHandler : ICommandTrackerAction
    {

        /// <summary>
        /// Returns null when nothing matches. The screen branch is tried first, then the generic
        /// close, back and map fallbacks at the end. Some branches match on commandName and others
        /// on parentId, compared with a control's TestAutomationId.
        /// </summary>
        public string GetTrackableCommand(INotifyPropertyChanged viewModel, ICommand command, string commandName, string parentId, object commandParameter = null)
        {
            // This branch is taken for any RadioButtonMenuItem, so a radio item never reaches the
            // later screen branches. Only its gender selector produces an event; every other radio
            // item falls through to the generic fallbacks.
            if (viewModel is RadioButtonMenuItem)
            {
                // PmMenuItems is dereferenced without a null check, so a register-paymethod radio
                // item without menu items throws here.
                if (viewModel is BaseRegisterPaymethodViewModel registerPaymethodViewModel
                    && parentId == registerPaymethodViewModel.PmMenuItems.SelectGenderItem.TestAutomationId) { return "change_gender"; }
            }
            else if (viewModel is OnboardingViewModel || viewModel is FirstOnboardingViewModel || viewModel is SecondOnboardingViewModel || viewModel is ThirdOnboardingViewModel)
            {
                // All four onboarding screens share the command names of OnboardingViewModel, so
                // they map to the same two events.
                if (commandName == nameof(OnboardingViewModel.DoneButtonCommand)) { return "done_onboarding"; }
                else if (commandName == nameof(OnboardingViewModel.SkipButtonCommand)) { return "skip_onboarding"; }
            }
            else if (viewModel is NorraviaTrackingConsentViewModel)
            {
                // Matched by the names of the base consent view model's button members, so the
                // app-specific subclass reports the same three events.
                if (commandName == nameof(TrackingConsentViewModel.AcceptButton)) { return "accept_tracking"; }
                else if (commandName == nameof(TrackingConsentViewModel.DeclineButton)) { return "decline_tracking"; }
                else if (commandName == nameof(TrackingConsentViewModel.MoreInfoButton)) { return "more_info_tracking"; }
            }
            else if (viewModel is ListSelectionDialogViewModel)
            {
                // Only the select command is tracked here. Any other command on this dialog falls
                // to the shared checks, so one named CloseCommand gives "go_back", because nameof
                // yields only the bare member name.
                if (commandName == nameof(ListSelectionDialogViewModel.SelectItemCommand)) { return "select_parameter"; }
            }
            else if (viewModel is TicketInfoDialogViewModel)
            {
                // The name is taken from ListSelectionDialogViewModel.SelectItemCommand, so this
                // branch matches only while the ticket info dialog's command has that same name.
                if (commandName == nameof(ListSelectionDialogViewModel.SelectItemCommand)) { return "send_invoice"; }
            }
            else if (viewModel is Ralranor.App.Common.ViewModels.ShoppingCart.ShoppingCartViewModel)
            {
                // The comparison uses only the member name, so the same name can map to different
                // events on different screens. A SelectTicketCommand here gives
                // "select_shopping_cart_item", while a command with that name on the ticket
                // history screen gives "select_ticket_from_history".
                if (commandName == nameof(Ralranor.App.Common.ViewModels.ShoppingCart.ShoppingCartViewModel.SelectTicketCommand)) { return "select_shopping_cart_item"; }
                else if (commandName == nameof(Ralranor.App.Common.ViewModels.ShoppingCart.ShoppingCartViewModel.BuyNowCommand)) { return "buy_tickets"; }
            }
            else if (viewModel is NorraviaTariffPointSelectionViewModel)
            {
                // Names are compared by exact string equality, so SelectStationButtonCommand and
                // SelectStationCommand never match each other and their order here does not
                // matter. A command named SelectStationCommand gives "zoom_to_station" on this
                // screen but "station_search_select" on the search screen below.
                if (commandName == nameof(NorraviaTariffPointSelectionViewModel.SelectStationButtonCommand)) { return "select_station"; }
                else if (commandName == nameof(NorraviaTariffPointSelectionViewModel.NoGpsViewCommand)) { return "activate_gps"; }
                else if (commandName == nameof(NorraviaTariffPointSelectionViewModel.SelectStationCommand)) { return "zoom_to_station"; }
                else if (commandName == nameof(NorraviaTariffPointSelectionViewModel.OpenSearchViewCommand)) { return "open_station_text_search"; }
                else if (commandName == nameof(NorraviaTariffPointSelectionViewModel.MapFullScreenCommand)) { return "map_full_screen"; }
                else if (commandName == nameof(NorraviaTariffPointSelectionViewModel.MapLocateCommand)) { return "map_locate"; }
            }
            else if (viewModel is TariffPointSelectionSearchViewModel)
            {
                // The search screen reuses the station command name with its own event. The type
                // branch alone decides which of the two events is sent.
                if (commandName == nameof(TariffPointSelectionSearchViewModel.DeleteSearchTextCommand)) { return "delete_search_text"; }
                else if (commandName == nameof(TariffPointSelectionSearchViewModel.SelectStationCommand)) { return "station_search_select"; }
            }
            else if (viewModel is WalletViewModel walletViewModel)
            {
                // The bundle ticket check comes before the login and register checks. A null
                // button gives a null id, and that matches only when parentId is also null.
                if (commandName == nameof(Ralranor.App.Common.Wallet.TicketItemModel.InfoCommand)) { return "open_ticket_info"; }
                else if (commandName == nameof(Ralranor.App.Common.ViewModels.WalletViewModel.TicketHistoryCommand)) { return "open_ticket_history"; }
                else if (parentId == walletViewModel.BundleTicketButton?.TestAutomationId) { return "show_bundle_tickets"; }
                else if (commandName == nameof(WalletViewModel.LoginCommand)) { return "wallet_login"; }
                else if (commandName == nameof(WalletViewModel.RegisterCommand)) { return "wallet_register"; }
            }
            else if (viewModel is NorraviaTicketHistoryViewModel)
            {
                // The names come from the common ticket history type through the alias, so these
                // two events match only while the app-specific screen keeps those command names.
                if (commandName == nameof(TicketHistoryCommonViewModel.TopRightButtonCommand)) { return "history_search"; }
                else if (commandName == nameof(TicketHistoryCommonViewModel.SelectTicketCommand)) { return "select_ticket_from_history"; }
            }
            else if (viewModel is SingleTicketHistoryViewModel ticketHistoryViewModel)
            {
                // With the null-conditional, a missing button yields null, so a null parentId
                // would match "buy_again" first.
                if (parentId == ticketHistoryViewModel.BuyAgainButton?.TestAutomationId) { return "buy_again"; }
                else if (parentId == ticketHistoryViewModel.InvoiceButton?.TestAutomationId) { return "get_invoice"; }
            }
            else if (viewModel is NorraviaRegistrationViewModel registrationPageOneViewModel)
            {
                // The match uses the control id alone and ignores commandName, so any command the
                // continue button raises is reported as "continue_registration".
                if (parentId == registrationPageOneViewModel.ContinueButton?.TestAutomationId) { return "continue_registration"; }
            }
            else if (viewModel is NorraviaRegistrationFollowUpViewModel registrationPageTwoViewModel)
            {
                // The terms switch hosts four commands, so the control id selects the switch and
                // commandName then tells toggling apart from opening either text.
                if (parentId == registrationPageTwoViewModel.TermsSwitch?.TestAutomationId)
                {
                    // Once the terms switch id has matched, the register button and data
                    // protection checks below are skipped. A switch command with none of these
                    // four names therefore falls straight to the shared checks.
                    // "open_data_protection" can come either from the switch subtitle or from the
                    // separate data protection text.
                    if (commandName == nameof(SwitchItem.StateChangedCommand)) { return "switch_data_protection_and_terms_state"; }
                    else if (commandName == nameof(SwitchItem.TouchCommand)) { return "open_data_protection_and_terms"; }
                    else if (commandName == nameof(SwitchItem.TitleCommand)) { return "open_terms"; }
                    else if (commandName == nameof(SwitchItem.SubtitleCommand)) { return "open_data_protection"; }
                }
                else if (parentId == registrationPageTwoViewModel.RegisterButton?.TestAutomationId) { return "finish_registration"; }
                else if (commandName == nameof(TextItem.ClickCommand) && parentId == registrationPageTwoViewModel.DataProtectionText?.TestAutomationId) { return "open_data_protection"; }
            }
            else if (viewModel is NorraviaMyProfileViewModel currentGuiltyViewModel)
            {
                // Save is checked by command name before any control id. This keeps a save from
                // being reported as a button tap.
                if (commandName == nameof(MyProfileViewModel.SaveCommand)) { return "save_profile"; }
                else if (parentId == currentGuiltyViewModel.BillingAddressButton?.TestAutomationId) { return "change_create_billing_address"; }
                else if (parentId == currentGuiltyViewModel.ChangePasswordButton?.TestAutomationId) { return "change_password"; }
                else if (commandName == nameof(TextInputItem.AdditionalActionCommand))
                {
                    // The three delete events need both the additional action command name and the
                    // id of one of these input items. For example, the additional action on
                    // BirthDateItem gives "delete_birthdate". Any other command from that item, or
                    // an additional action from an item not listed, falls to the shared checks.
                    if (parentId == currentGuiltyViewModel.BirthDateItem?.TestAutomationId) { return "delete_birthdate"; }
                    else if (parentId == currentGuiltyViewModel.SocialPassNumberItem?.TestAutomationId) { return "delete_socialpassnumber"; }
                    else if (parentId == currentGuiltyViewModel.ApprenticeCardNumberItem?.TestAutomationId) { return "delete_apprenticecardnumber"; }
                }
            }
            else if (viewModel is NorraviaHelpViewModel norraviaHelpViewModel)
            {
                // Here parentId is compared directly with string properties of the view model
                // rather than with a control's id. If MailTestAutomationId is null and parentId is
                // null, "support_email" is returned first.
                if (parentId == norraviaHelpViewModel.MailTestAutomationId) { return "support_email"; }
                else if (parentId == norraviaHelpViewModel.ChatTestAutomationId) { return "support_chat"; }
            }
            else if (viewModel is AskPermissionViewModel)
            {
                // Only deny and allow are tracked on the permission explanation. Other commands
                // fall to the shared checks.
                if (commandName == nameof(AskPermissionViewModel.DenyCommand)) { return "permission_explanation_deny"; }
                else if (commandName == nameof(AskPermissionViewModel.AllowCommand)) { return "permission_explanation_allow"; }
            }
            else if (viewModel is CustomerNotificationViewModel)
            {
                // The notification's CloseDialogCommand gets its own "close_notification" event.
                // The shared close check matches only the name CloseCommand, which is a different
                // string, so it would not catch this command.
                if (commandName == nameof(CustomerNotificationViewModel.DenyCommand)) { return "don_t_allow"; }
                else if (commandName == nameof(CustomerNotificationViewModel.OkCommand)) { return "allow"; }
                else if (commandName == nameof(CustomerNotificationViewModel.ShowLinkCommand)) { return "open_link"; }
                else if (commandName == nameof(CustomerNotificationViewModel.CloseDialogCommand)) { return "close_notification"; }
            }
            else if (viewModel is ErrorDialogViewModel errorDialog)
            {
                // "close_dialog" can come either from the command name or from the close button's
                // id. The remaining four button ids are tested in the order accept, cancel, yes,
                // no, so if two of these ids are equal, the earlier check decides the event.
                if (commandName == nameof(ErrorDialogViewModel.CloseDialogCommand)) { return "close_dialog"; }
                else if (parentId == errorDialog.CloseDialogButtonTestAutomationId) { return "close_dialog"; }
                else if (parentId == errorDialog.ErrorDialogAcceptButtonAutomationId) { return "accept"; }
                else if (parentId == errorDialog.ErrorDialogCancelButtonAutomationId) { return "cancel"; }
                else if (parentId == errorDialog.ErrorDialogYesButtonAutomationId) { return "yes"; }
                else if (parentId == errorDialog.ErrorDialogNoButtonAutomationId) { return "no"; }
            }
            else if (viewModel is TermsUpdateViewModel termsUpdateViewModel)
            {
                // Accept and deny are tested before the terms switch here, the reverse of the
                // registration follow-up order. A parentId that equals both the accept button id
                // and the switch id therefore gives "accept_new_terms".
                if (parentId == termsUpdateViewModel.AcceptButton?.TestAutomationId) { return "accept_new_terms"; }
                else if (parentId == termsUpdateViewModel.DenyButton?.TestAutomationId) { return "deny_new_terms"; }
                else if (parentId == termsUpdateViewModel.TermsSwitch?.TestAutomationId)
                {
                    // This block repeats the four switch events of the registration follow-up
                    // branch as a separate copy. A change to one copy leaves the other screen's
                    // mapping unchanged, so both must be edited to keep the event names aligned.
                    if (commandName == nameof(SwitchItem.StateChangedCommand)) { return "switch_data_protection_and_terms_state"; }
                    else if (commandName == nameof(SwitchItem.TouchCommand)) { return "open_data_protection_and_terms"; }
                    else if (commandName == nameof(SwitchItem.TitleCommand)) { return "open_terms"; }
                    else if (commandName == nameof(SwitchItem.SubtitleCommand)) { return "open_data_protection"; }
                }
                else if (commandName == nameof(TextItem.ClickCommand) && parentId == termsUpdateViewModel.DataProtectionText?.TestAutomationId) { return "open_data_protection"; }
            }
            else if (viewModel is NorraviaPriceLevelViewModel)
            {
                // The open and close names come from ProductDetailsViewModel members, so they
                // match only while the price level screen uses those command names.
                if (commandName == nameof(ProductDetailsViewModel.SelectItemCommand)) { return "open_price_level"; }
                else if (commandName == nameof(NorraviaPriceLevelViewModel.SelectPriceLevelCommand)) { return "change_price_level"; }
                else if (commandName == nameof(ProductDetailsViewModel.CloseCommand)) { return "close_price_level"; }
            }
            else if (viewModel is ProductDisplayViewModel)
            {
                // All nine checks use command names only, with no control ids.
                // SwitchInfoVisibility is matched under that exact member name, and
                // AdditionalParameterCommand is reported as "locate_starting_point". Commands not
                // listed, such as one named CloseCommand, fall to the shared checks.
                if (commandName == nameof(ProductDisplayViewModel.ParameterSelectionCommand)) { return "open_parameter"; }
                else if (commandName == nameof(ProductDisplayViewModel.AddItemToShoppingCartCommand)) { return "add_product_to_shopping_cart"; }
                else if (commandName == nameof(ProductDisplayViewModel.ShoppingCartCommand)) { return "open_shopping_cart"; }
                else if (commandName == nameof(ProductDisplayViewModel.BuyTicketCommand)) { return "buy_ticket"; }
                else if (commandName == nameof(ProductDisplayViewModel.SwitchInfoVisibility)) { return "show_ticket_info"; }
                else if (commandName == nameof(ProductDisplayViewModel.OpenTermsInfoCommand)) { return "product_open_terms"; }
                else if (commandName == nameof(ProductDisplayViewModel.AddActivationCommand)) { return "add_entitlement"; }
                else if (commandName == nameof(ProductDisplayViewModel.SubtractActivationCommand)) { return "subtract_entitlement"; }
                else if (commandName == nameof(ProductDisplayViewModel.AdditionalParameterCommand)) { return "locate_starting_point"; }
            }
            else if (viewModel is BundleTicketViewModel bundleTicketPageViewModel)
            {
                // Only the select command is tracked on the bundle ticket screen. Every other
                // command name reaches the shared checks.
                if (commandName == nameof(BundleTicketViewModel.SelectItemCommand)) { return "open_bundle_ticket"; }
            }
            else if (viewModel is TicketShopViewModel ticketShopViewModel)
            {
                // On the ticket shop, the event depends on the product group passed as
                // commandParameter, not on parentId. Other command names on this screen fall to
                // the shared checks.
                if (commandName == nameof(TicketShopViewModel.SelectItemCommand))
                {
                    // Without a product group as the parameter no event is sent. The method
                    // returns null at once, skipping the generic fallbacks.
                    if (!(commandParameter is ProductGroupTypeModel productGroup))
                        return null;

                    // Only groups whose special type is flagged as specified are sorted by that
                    // type; every other group counts as an ordinary product.
                    if (productGroup.ProductGroupRefType != null
                        && productGroup.ProductGroupRefType.SpecialTypeSpecified)
                    {
                        // A group whose special type is flagged as specified ends in one of three
                        // ways: "open_abo", one of the two concession events, or null.
                        switch (productGroup.ProductGroupRefType.SpecialType)
                        {
                            // Subscription groups give "open_abo" whatever their product name is.
                            case ProductGroupTypeSpecialType.Subscriptions:
                                return "open_abo";
                            case ProductGroupTypeSpecialType.Concessions:
                                // Concession groups are told apart by comparing the product name
                                // with localized resource text, so both sides must come from the
                                // same resource language. A concession group matching neither name
                                // is not tracked.
                                if (productGroup.ProductName == ticketShopViewModel.GetResString(NorraviaText.LBL_PG_BRALAZA_APP))
                                    return "open_bralaza_app";
                                // This test is reached only after the first name test failed. If
                                // the product name equals both resource texts, the first
                                // comparison decides.
                                if (productGroup.ProductName == ticketShopViewModel.GetResString(NorraviaText.LBL_PG_HVV_APP))
                                    return "open_hvv_app";
                                // This null and the one below return at once, so an untracked
                                // concession group never reaches the shared close, map and back
                                // checks.
                                return null;
                            // Any other specified special type is untracked. Only groups without a
                            // specified special type reach "open_product".
                            default:
                                return null;
                        }
                    }
                    // Reached when ProductGroupRefType is null or SpecialTypeSpecified is false. A
                    // group whose SpecialType holds Subscriptions but whose flag is false
                    // therefore gives "open_product", not "open_abo", because the flag gates the
                    // switch.
                    return "open_product";
                }
            }
            else if (viewModel is NorraviaLoginViewModel loginViewModel)
            {
                // No null-conditional here, so a login view model without a LoginButton throws.
                if (parentId == loginViewModel.LoginButton.TestAutomationId)
                {
                    // The match uses the login button id alone, whatever the command name. The
                    // account screen's LoginCommand also reports "login", so both screens send the
                    // same event.
                    return "login";
                }
            }
            else if (viewModel is MyNorraviaViewModel norraviaAccountPageListViewModel)
            {
                // No else links this to the button checks, but each match returns, so login and
                // register win over the list buttons.
                if (commandName == nameof(MyNorraviaViewModel.LoginCommand)) { return "login"; }
                else if (commandName == nameof(MyNorraviaViewModel.RegisterCommand)) { return "register"; }

                // The buttons are tested in this order, and a missing button yields a null id. For
                // example, with MyProfileButton null and a null parentId, "profile" is returned
                // before any other button is tested.
                if (parentId == norraviaAccountPageListViewModel.MyProfileButton?.TestAutomationId) { return "profile"; }
                else if (parentId == norraviaAccountPageListViewModel.PayMethodsButton?.TestAutomationId) { return "pay_methods"; }
                else if (parentId == norraviaAccountPageListViewModel.RouteMapButton?.TestAutomationId) { return "open_map"; }
                else if (parentId == norraviaAccountPageListViewModel.SettingsButton?.TestAutomationId) { return "settings"; }
                else if (parentId == norraviaAccountPageListViewModel.HelpButton?.TestAutomationId) { return "help"; }
                else if (parentId == norraviaAccountPageListViewModel.AboutButton?.TestAutomationId) { return "about"; }
                else if (parentId == norraviaAccountPageListViewModel.LogOutButton?.TestAutomationId) { return "logout"; }
            }
            else if (viewModel is AddressViewModel addressViewModel)
            {
                // Save is matched by name before the switch id. The address type event depends
                // only on the switch's id, so any command the switch raises gives
                // "switch_address_type".
                if (commandName == nameof(AddressViewModel.SaveCommand)) { return "save_address"; }
                else if (parentId == addressViewModel.IsCompanyAdressSwitch?.TestAutomationId) { return "switch_address_type"; }
            }
            else if (viewModel is NorraviaAboutViewModel norraviaAboutViewModel)
            {
                // Some of these events share names with other screens. "open_terms" is also sent
                // by the terms switch title, and "error_report" is also sent by the settings
                // screen's button.
                if (parentId == norraviaAboutViewModel.ImprintButton?.TestAutomationId) { return "open_imprint"; }
                else if (parentId == norraviaAboutViewModel.TermsButton?.TestAutomationId) { return "open_terms"; }
                else if (parentId == norraviaAboutViewModel.PrivacyPolicyButton?.TestAutomationId) { return "open_privacy_policy"; }
                else if (parentId == norraviaAboutViewModel.LicensesButton?.TestAutomationId) { return "open_licenses"; }
                else if (parentId == norraviaAboutViewModel.AccessibilityStatementButton?.TestAutomationId)
                {
                    return "open_accessibility_statement";
                }
                else if (parentId == norraviaAboutViewModel.ErrorReportButton?.TestAutomationId) { return "error_report"; }
            }
            else if (viewModel is LegalViewModel)
            {
                // Only self disclosure is tracked directly on this screen. A command here named
                // CloseCommand falls to the shared checks and gives "go_back".
                if (commandName == nameof(LegalViewModel.SelfDisclosureCommand)) { return "send_self_disclosure"; }
            }
            else if (viewModel is NorraviaSettingsViewModel norraviaSettingsViewModel)
            {
                // The settings switches are matched by control id only, and commandParameter is
                // not read. Turning a switch on or turning it off therefore gives the same event.
                if (parentId == norraviaSettingsViewModel.ResetPinButton?.TestAutomationId) { return "reset_pin"; }
                else if (parentId == norraviaSettingsViewModel.ChangePinButton?.TestAutomationId) { return "change_pin"; }
                else if (parentId == norraviaSettingsViewModel.ErrorReportButton?.TestAutomationId) { return "error_report"; }
                else if (parentId == norraviaSettingsViewModel.InvoicingSwitch?.TestAutomationId) { return "switch_invoicing_state"; }
                else if (parentId == norraviaSettingsViewModel.ShowAppUpdateSwitch?.TestAutomationId) { return "switch_app_update_info_state"; }
                else if (parentId == norraviaSettingsViewModel.OrderConfirmationSwitch?.TestAutomationId) { return "switch_order_confirmation_state"; }
                else if (parentId == norraviaSettingsViewModel.ShowRecentTicketGroupSwitch?.TestAutomationId) { return "switch_recent_tickets_state"; }
                else if (parentId == norraviaSettingsViewModel.UsePinCodeSwitch?.TestAutomationId) { return "switch_use_pin_code_state"; }
                else if (parentId == norraviaSettingsViewModel.UseTouchIdSwitch?.TestAutomationId) { return "switch_use_touch_id_state"; }
            }
            else if (viewModel is PayMethodsViewModel payMethodsViewModel)
            {
                // The two item ids are tested before the select command name. If the add item
                // raises SelectItemCommand, the event is "add_new_pay_method", not
                // "change_active_pay_method".
                if (parentId == payMethodsViewModel.AddItem?.TestAutomationId) { return "add_new_pay_method"; }
                else if (parentId == payMethodsViewModel.GoToTicketPurchaseItem?.TestAutomationId) { return "go_to_ticket_purchase"; }
                else if (commandName == nameof(PayMethodsViewModel.SelectItemCommand)) { return "change_active_pay_method"; }
                else if (commandName == nameof(PayMethodsViewModel.PrepaidTopUpCommand)) { return "top_up_prepaid"; }
            }
            else if (viewModel is RegisterPayMethodViewModel registerPayMethodViewModel)
            {
                // Each payment type item is matched by its control id, in this order. The first
                // item whose id equals parentId picks the event.
                if (parentId == registerPayMethodViewModel.ApplePayItem?.TestAutomationId) { return "open_apple_pay_registration"; }
                else if (parentId == registerPayMethodViewModel.CreditCardItem?.TestAutomationId) { return "open_credit_card_registration"; }
                else if (parentId == registerPayMethodViewModel.GooglePayItem?.TestAutomationId) { return "open_google_pay_registration"; }
                else if (parentId == registerPayMethodViewModel.PayPalItem?.TestAutomationId) { return "open_pay_pal_registration"; }
                else if (parentId == registerPayMethodViewModel.PrepaidItem?.TestAutomationId) { return "open_prepaid_registration"; }
                else if (parentId == registerPayMethodViewModel.SepaItem?.TestAutomationId) { return "open_sepa_registration"; }
                else if (parentId == registerPayMethodViewModel.AmazonPayItem?.TestAutomationId) { return "open_amazon_pay_registration"; }
            }
            else if (viewModel is CreditCardWebRegistrationViewModel creditCardWebRegistrationViewModel)
            {
                // Only AddButton is guarded with the null-conditional. PmMenuItems itself is read
                // directly, as in the radio item branch.
                if (parentId == creditCardWebRegistrationViewModel.PmMenuItems.AddButton?.TestAutomationId) { return "register_credit_card"; }
            }
            else if (viewModel is GooglePayViewModel googlePayViewModel)
            {
                // One button is tracked on this screen. Every other command falls to the shared
                // checks.
                if (parentId == googlePayViewModel.AddGooglePayButtonItem?.TestAutomationId) { return "register_google_pay"; }
            }
            else if (viewModel is PayPalViewModel payPalViewModel)
            {
                // Same single-button pattern as the Google Pay screen, keyed on the PayPal add
                // button's id.
                if (parentId == payPalViewModel.AddPayPalButtonItem?.TestAutomationId) { return "register_pay_pal"; }
            }
            else if (viewModel is PrepaidViewModel prepaidViewModel)
            {
                // Same pattern as the credit card screen: PmMenuItems is read directly, and only
                // its AddButton is null-guarded.
                if (parentId == prepaidViewModel.PmMenuItems.AddButton?.TestAutomationId) { return "register_prepaid"; }
            }
            else if (viewModel is SepaWebRegistrationViewModel sepaWebRegistrationViewModel)
            {
                // "change_gender" is the same event the radio item branch sends for a gender
                // selector, but here the gender item is null-guarded.
                if (parentId == sepaWebRegistrationViewModel.PmMenuItems.AddButton?.TestAutomationId) { return "register_sepa"; }
                else if (parentId == sepaWebRegistrationViewModel.PmMenuItems.SelectGenderItem?.TestAutomationId) { return "change_gender"; }
                else if (parentId == sepaWebRegistrationViewModel.PaymentProviderInfo?.TestAutomationId) { return "open_logpay_privacy_policy"; }
            }
            else if (viewModel is CheckOutReviewViewModel)
            {
            }
            else if (viewModel is CheckOutOverviewViewModel checkOutOverviewViewModel)
            {
                // The empty review branch just above still ends the type chain. A review view
                // model therefore never reaches this test and goes straight to the shared checks.
                if (commandName == nameof(CheckOutOverviewViewModel.SelectItemCommand)) { return "express_checkout"; }
            }
            else if (viewModel is NorraviaForceAppUpdateViewModel forceAppUpdateViewModel)
            {
                // Only the update button is tracked on the forced update screen, matched by its
                // id.
                if (parentId == forceAppUpdateViewModel.UpdateButton?.TestAutomationId)
                {
                    return "force_app_update";
                }
            }

            // Fallbacks shared by all screens, reached when no screen branch returned. Close and
            // back both report "go_back", and the map command reports the same "open_map" as the
            // account route map button.
            if (commandName == nameof(ILegalViewModel.CloseCommand)) { return "go_back"; }
            else if (commandName == nameof(PriceLevelViewModel.MapCommand)) { return "open_map"; }
            else if (commandName == nameof(IBackableViewModel.BackCommand)) { return "go_back"; }

            // Null means the command is not tracked. This happens when no branch matched the view
            // model type, or when a branch matched but none of its checks nor the shared checks
            // matched.
            return null;
        }
    }
}
