/*
 * Builds the list of pay methods the user can choose to register, once the screen has been
 * presented. After presentation it asks the ticketing service which pay method types and modes can
 * be created. It turns each definition into a button, skipping credit card, SEPA and PayPal
 * definitions whose button already exists. It then sorts the buttons by title and swaps them into
 * an observable list whose changes re-raise the MenuItems property. Each button carries a command
 * that opens a type-specific registration flow sharing the PayMethodsVm reference, and most
 * commands first run a first-time access check that may set up a PIN and fingerprint.
 */
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Collections;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.Services.AuthenticationServices;
using Ralranor.App.Core.Storage.DataSources;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Module.Ticketing.Contracts;
using Ralranor.App.Module.Ticketing.Contracts.Payment;
using Ralranor.App.Module.TicketingApp;
using Ralranor.App.Module.VasWebApi.Contracts.Payment;
using Ralranor.App.UITest.Shared;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Common.ViewModels.Payment.Commands;
using Ralranor.App.Common.ViewModels.Settings;
using Ralranor.App.Common.Payment;
using Ralranor.App.Common.Theme;

namespace Ralranor.App.Common.ViewModels.Payment
{
    /// <summary>
    /// View model that manages the "register pay method" view. Here the user can register a two different kinds
    /// of pay methods:
    ///
    /// - Credit card: By pressing the button the user will be sent to a webview. Here, credit card data can be compiled
    ///   and send to payment provider. In success case, a form post is initiated which collects several parameters in
    ///   posted parameters. This parameters will be send to ticketing webservice to register the so created RALRANOR credit
    ///   card.
    ///
    /// - SEPA card: Here, the user can compile the form to register a SEPA card.
    /// 
    /// - PayPal: By pressing the button a paypal window appears. If the user logges in and confirms,
    ///   ticketing registers a cveassociable credit card based on that or you get an error message
    /// </summary>
    public class RegisterPayMethodViewModel : MenuViewModel, IRegisterPayMethodViewModel
    {
        /// <summary>
        /// Holds the chosen logo variant; its setter also derives PaymentProviderLogoVisibility
        /// from it.
        /// </summary>
        private RegisterPayMethodLogo _registerPayMethodLogo;

        private readonly ITicketingService _ticketingService;
        /// <summary>
        /// This reference is handed on to every registration flow the buttons create. The factory
        /// lambdas read it when the command invokes them, while the PayPal and external commands
        /// receive the value it held when the list was built, so a later assignment does not reach
        /// those two.
        /// </summary>
        public IPayMethodsViewModel PayMethodsVm { get; set; }        

        /// <summary>
        /// Backing list for MenuItems. SetupDatasource replaces its whole content in one call, and
        /// the ListChanged handler turns each change into a MenuItems property notification so the
        /// bound list view refreshes.
        /// </summary>
        private readonly ObservableList<MenuItem> _menuItems = new ObservableList<MenuItem>();

        public RegisterPayMethodViewModel(ICoreApp coreApp, ITicketingServiceApp ticketingServiceApp) : base(coreApp)
        {
            _ticketingService = ticketingServiceApp;
            // The indicator stays visible until OnNotifyPresentationCompletedAsync has loaded the
            // options; if that load throws, the collapse step is never reached.
            LoadingIndicatorVisibility = VisibilityState.Visible;
            MenuItems = new InMemoryDataSource<MenuItem>(_menuItems);

            _menuItems.ListChanged += (sender, args) =>
            {
                OnPropertyChangedExplicit(nameof(MenuItems));
            };

            Title = GetResString(Text.REGISTERPAYMETHODVIEWMODEL_TITLE);
            BackImage = CommonImageRessource.ICON_NAV_BACK;
            // Back dismisses this view model as a dialog through the presenter.
            BackCommand = new AsyncCommand(async() => { await Presenter.DismissDialogAsync(this);});

            Header = GetResString(Text.PAYMENT_METHODS_ADD_NEW);
        }

        /// <summary>
        /// Each of these holds the last button created for its kind, while the view shows the list
        /// itself. SepaItem is also set for the combined credit card and SEPA option, and
        /// PaymentProviderCreditCardItem is set for the ExternalSepaOnly option.
        /// </summary>
        public ButtonItem PrepaidItem { get; private set; }
        public ButtonItem ApplePayItem { get; private set; }
        public ButtonItem AmazonPayItem { get; private set; }
        public ButtonItem GooglePayItem { get; private set; }
        public ButtonItem PayPalItem { get; private set; }
        public ButtonItem SepaItem { get; private set; }
        public ButtonItem CreditCardItem { get; private set; }
        public ButtonItem KlarnaItem { get; private set; }

        public ButtonItem PaymentProviderCreditCardItem { get; private set; }

        public RegisterPayMethodLogo RegisterPayMethodLogo
        {
            get => _registerPayMethodLogo;
            set
            {
                _registerPayMethodLogo = value;
                // None collapses the logo; any other value shows it.
                PaymentProviderLogoVisibility = _registerPayMethodLogo == RegisterPayMethodLogo.None ? VisibilityState.Collapsed : VisibilityState.Visible;
            }
        }

        public VisibilityState PaymentProviderLogoVisibility { get; private set; }

        public IImage PaymentProviderLogo => CommonImageRessource.ICON_PAYMENT_PROVIDER_LOGO;

        public VisibilityState LoadingIndicatorVisibility { get => Get<VisibilityState>(); set => Set(value); }

        public ITextResource PoweredByText => Text.POWERED_BY;

        protected override async Task OnNotifyPresentationCompletedAsync()
        {
            await base.OnNotifyPresentationCompletedAsync();

            // Loading happens here, after the base presentation handling has run, rather than in
            // the constructor; the result feeds SetupDatasource, which rebuilds the whole list.
            var availablePayMethods = await _ticketingService.GetAvailablePayMethodTypesAndModesForCreation();
            SetupDatasource(availablePayMethods);

            LoadingIndicatorVisibility = VisibilityState.Collapsed;
        }

        /// <summary>
        /// Builds one list button whose title is the resolved text and whose test ID is the type
        /// name plus "Button", so RegisterPayMethodType.PayPal gives "PayPalButton". The switch
        /// picks the command that runs when the button is pressed; availablePayMethods is only
        /// handed on to the PayPal command.
        /// </summary>
        private ButtonItem CreatePaymethodItem(ITextResource text, IImage img, RegisterPayMethodType type, IEnumerable<PayMethodDefinition> availablePayMethods)
        {
            AsyncCommand command;

            var item = new StyledActionMenuItem()
            {
                TestAutomationId = $"{type}Button",
                Title = GetResString(text),
                TitleImageResource = img,
                ShowDivider = true
            };

            switch (type)
            {
                case RegisterPayMethodType.CreditCard:
                    // Default command: the lambda, invoked by the command, resolves the
                    // registration view model from the service container and hands it the shared
                    // PayMethodsVm. CheckForAccessControlForFirstTimeAccess is passed as the extra
                    // step and this as the owner.
                    command = new RegisterVmDefaultAddPaymethodCommand(item, () =>
                    {
                        var creditCardWebViewModel = CoreApp.GetService<ICreditCardWebRegistrationViewModel>();
                        creditCardWebViewModel.PayMethodsVm = this.PayMethodsVm;

                        return creditCardWebViewModel;
                    }, CheckForAccessControlForFirstTimeAccess, this);
                    break;
                case RegisterPayMethodType.AmazonPay:
                    command = new RegisterVmDefaultAddPaymethodCommand(item, () =>
                    {
                        var amazondPayVm = CoreApp.GetService<IAmazonPayViewModel>();
                        amazondPayVm.PayMethodsVm = this.PayMethodsVm;

                        return amazondPayVm;
                    }, CheckForAccessControlForFirstTimeAccess, this);
                    break;
                case RegisterPayMethodType.ApplePay:
                    // Apple Pay and Google Pay pass null instead of the first-time access check,
                    // so their commands get no such step.
                    command = new RegisterVmDefaultAddPaymethodCommand(item, () =>
                    {
                        var applePayVm = CoreApp.GetService<IApplePayViewModel>();
                        applePayVm.PayMethodsVm = this.PayMethodsVm;

                        return applePayVm;
                    }, null, this); ;
                    break;
                case RegisterPayMethodType.GooglePay:
                    command = new RegisterVmDefaultAddPaymethodCommand(item, () =>
                    {
                        var googlePayVm = CoreApp.GetService<IGooglePayViewModel>();
                        googlePayVm.PayMethodsVm = this.PayMethodsVm;

                        return googlePayVm;
                    }, null, this);
                    break;
                case RegisterPayMethodType.Prepaid:
                    command = new RegisterVmDefaultAddPaymethodCommand(item, () => 
                    {
                        var prepaidVm = CoreApp.GetService<IPrepaidViewModel>();
                        prepaidVm.PayMethodsVm = this.PayMethodsVm;

                        return prepaidVm;
                    }, CheckForAccessControlForFirstTimeAccess, this);
                    break;
                case RegisterPayMethodType.ExternalSepa:
                    command = new RegisterVmDefaultAddPaymethodCommand(item, () =>
                    {
                        var sepaWebVm = CoreApp.GetService<ISepaWebRegistrationViewModel>();
                        sepaWebVm.PayMethodsVm = this.PayMethodsVm;

                        return sepaWebVm;
                    }, CheckForAccessControlForFirstTimeAccess, this);
                    break;
                case RegisterPayMethodType.CreditCardOrDebit:
                    command = new RegisterVmDefaultAddPaymethodCommand(item, () =>
                    {
                        var creditCardOrDebitVm = CoreApp.GetService<ICreditCardOrDebitViewModel>();
                        creditCardOrDebitVm.PayMethodsVm = this.PayMethodsVm;

                        return creditCardOrDebitVm;
                    }, CheckForAccessControlForFirstTimeAccess, this);
                    break;
                case RegisterPayMethodType.PayPal:
                    // PayPal gets its own command, which receives the full list of available
                    // definitions and the current PayMethodsVm value directly.
                    command = new RegisterVmAddPayPalCommand(item, CoreApp, Presenter, availablePayMethods, this.PayMethodsVm, CheckForAccessControlForFirstTimeAccess, this);
                    break;
                case RegisterPayMethodType.ExternalCreditCard:                
                case RegisterPayMethodType.Klarna:
                    // External credit card and Klarna share one command, which gets the type to
                    // tell them apart; its last argument is null.
                    command = new RegisterVmExternalPaymethodAddCommand(CoreApp, item, type, CheckForAccessControlForFirstTimeAccess, PayMethodsVm, null);
                    break;
                default:
                    // This is reached only for a type without a case here; every type that
                    // SetupDatasource passes has one.
                    throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }
           
            // The command is attached after the item exists because the default commands take the
            // item itself as an argument.
            item.ButtonCommand = command;
            return item;
        }

        /// <summary>
        /// Creates the datasource with which the listview gets populated with the possible paymethod options.
        /// </summary>
        private void SetupDatasource(IEnumerable<PayMethodDefinition> availablePayMethods)
        {
            // Items are collected here first so that the duplicate checks below can look them up
            // by title, and the view's list is replaced only once at the end.
            var pmRegItemsList = new List<MenuItem>();

            ITextResource payPalText = Text.PAYPAL;
            ITextResource creditCardText = Text.CREDIT_CARD;
            ITextResource sepaText = Text.SEPA;

            foreach (PayMethodDefinition pmd in availablePayMethods)
            {
                // Only one creditcard or sepa entry (that can be either creditcard without threeDs or credit card with threeDs)
                bool hasCC = pmRegItemsList.FirstOrDefault(item => item.Title == GetResString(creditCardText)) != null;
                // The flags are recomputed for every definition by comparing resolved titles.
                // ExternalSepa and ExternalSepaOnly both use the SEPA text, so they block each
                // other. The combined credit card and SEPA entry has its own title and counts
                // toward neither flag.
                bool hasSepa = pmRegItemsList.FirstOrDefault(item => item.Title == GetResString(sepaText)) != null;
                bool hasPayPal = pmRegItemsList.FirstOrDefault(item => item.Title == GetResString(payPalText)) != null;

                if(!hasCC)
                {
                    // Cash also yields the credit card button. For example, definitions CreditCard
                    // then CreditCardThreeDs give one button, because hasCC is true by the second
                    // pass.
                    if (pmd.Type == PayMethodType.Cash || pmd.Type == PayMethodType.ExternalCreditCard
                    || pmd.Type == PayMethodType.CreditCard || pmd.Type == PayMethodType.CreditCardNoThreeDs || pmd.Type == PayMethodType.CreditCardThreeDs)
                    {
                        CreditCardItem = CreatePaymethodItem(creditCardText, CommonImageRessource.ICON_PAYMENTS_CARD, RegisterPayMethodType.CreditCard, availablePayMethods);
                        pmRegItemsList.Add(CreditCardItem);
                    }
                }                
                
                // hasCC was read before the block above, but the two type sets differ, so one pass
                // cannot add two credit card buttons. This if heads the chain below, whose else
                // branches run only when it does not match.
                if (!hasCC && pmd.Type == PayMethodType.ExternalCreditCardOnly)
                {
                    CreditCardItem = CreatePaymethodItem(creditCardText, CommonImageRessource.ICON_PAYMENTS_CARD, RegisterPayMethodType.ExternalCreditCard, availablePayMethods);
                    pmRegItemsList.Add(CreditCardItem);
                }

                else if (pmd.Type == PayMethodType.ExternalCreditCardAndSepa)
                {
                    // The combined credit card or debit option is added without an existence check
                    // and stored in SepaItem.
                    SepaItem = CreatePaymethodItem(Text.CREDIT_CARD_AND_SEPA, CommonImageRessource.ICON_PAYMENTS_CREDIT_CARD_OR_DEBIT, RegisterPayMethodType.CreditCardOrDebit, availablePayMethods);
                    pmRegItemsList.Add(SepaItem);
                }

                else if (!hasSepa && pmd.Type == PayMethodType.ExternalSepa)
                {
                    // An ExternalSepa definition opens the external SEPA registration flow.
                    SepaItem = CreatePaymethodItem(sepaText, CommonImageRessource.ICON_PAYMENTS_SEPA, RegisterPayMethodType.ExternalSepa, availablePayMethods);
                    pmRegItemsList.Add(SepaItem);
                }
                else if (!hasSepa && pmd.Type == PayMethodType.ExternalSepaOnly)
                {
                    // ExternalSepaOnly opens the same ExternalSepa flow as the branch above, but
                    // its button is stored in PaymentProviderCreditCardItem.
                    PaymentProviderCreditCardItem = CreatePaymethodItem(sepaText, CommonImageRessource.ICON_PAYMENTS_SEPA, RegisterPayMethodType.ExternalSepa, availablePayMethods);
                    pmRegItemsList.Add(PaymentProviderCreditCardItem);
                }
                else if (!hasPayPal && (pmd.Type == PayMethodType.PaypalAuthentication || pmd.Type == PayMethodType.PaypalCvePseudonymization))
                {
                    // Both PayPal definition types map to one PayPal button; whichever comes
                    // second is skipped by hasPayPal.
                    PayPalItem = CreatePaymethodItem(payPalText, CommonImageRessource.ICON_PAYMENTS_PAYPAL, RegisterPayMethodType.PayPal, availablePayMethods);
                    pmRegItemsList.Add(PayPalItem);
                }                
                else if (pmd.Type == PayMethodType.NfcGooglePay)
                {
                    // The remaining kinds have no existence check, so each matching definition
                    // adds a button.
                    GooglePayItem = CreatePaymethodItem(Text.GOOGLEPAY, CommonImageRessource.ICON_PAYMENTS_GOOGLE_PAY, RegisterPayMethodType.GooglePay, availablePayMethods);
                    pmRegItemsList.Add(GooglePayItem);
                }
                else if (pmd.Type == PayMethodType.NfcApplePay)
                {
                    ApplePayItem = CreatePaymethodItem(Text.APPLEPAY, CommonImageRessource.ICON_PAYMENTS_APPLEPAY, RegisterPayMethodType.ApplePay, availablePayMethods);
                    pmRegItemsList.Add(ApplePayItem);
                }
                else if (pmd.Type == PayMethodType.PrepaidCard)
                {
                    PrepaidItem = CreatePaymethodItem(Text.PREPAID, CommonImageRessource.ICON_PAYMENTS_PREPAY, RegisterPayMethodType.Prepaid, availablePayMethods);
                    pmRegItemsList.Add(PrepaidItem);
                }
                else if (pmd.Type == PayMethodType.ExternalAmazonPay)
                {
                    AmazonPayItem = CreatePaymethodItem(Text.AMAZONPAY, CommonImageRessource.ICON_PAYMENTS_AMAZON_PAY, RegisterPayMethodType.AmazonPay, availablePayMethods);
                    pmRegItemsList.Add(AmazonPayItem);
                }
                else if (pmd.Type == PayMethodType.ExternalKlarna)
                {
                    KlarnaItem = CreatePaymethodItem(Text.KLARNA, CommonImageRessource.ICON_PAYMENTS_KLARNA, RegisterPayMethodType.Klarna, availablePayMethods);
                    pmRegItemsList.Add(KlarnaItem);
                }
            }
            // Sorting by title makes the shown order independent of the order the service returns.
            // ReplaceAll then swaps the content, and the ListChanged handler notifies MenuItems.
            var sortedList = pmRegItemsList.OrderBy(pm => pm.Title);
            _menuItems.ReplaceAll(sortedList);
        }

        /// <summary>
        /// Pre-step for most registration commands. First-time access setup runs only when no pay
        /// method is stored offline or every stored one is Cash or Prepaid. An error text is shown
        /// in an info dialog, and a fingerprint error counts only when PIN setup succeeded. For
        /// example, PIN Ok with a fingerprint Error that has a text shows that text, while a PIN
        /// Error without a text shows no dialog.
        /// </summary>
        private async Task CheckForAccessControlForFirstTimeAccess()
        {
            var paymentHelper = CoreApp.GetService<IPaymentHelper>();
            var payMethods = await paymentHelper.GetPayMethodModelsOfflineAsync();

            // Any() covers the empty case on its own; All would also be true for an empty list.
            if (!payMethods.Any() || payMethods.All(p => p.Type == ChargeCardTypeEnum.Cash || p.Type == ChargeCardTypeEnum.Prepaid))
            {
                string message = "";
                var accessControl = CoreApp.GetService<IAccessControl>();

                var result = await accessControl.SetupFirstTimeAccessAsync(UITestAutomation.SETUP_PIN_CODE,
                    UITestAutomation.ASK_FOR_FINGERPRINT);

                if (result.PinSetupResult == AccessControlCode.Error && result.PinError != null)
                {
                    message = result.PinError;
                }
                else if (result.PinSetupResult == AccessControlCode.Ok && result.FingerprintSetupResult == AccessControlCode.Error && result.FingerprintError != null)
                {
                    message = result.FingerprintError;
                }

                // An empty message means no setup error carried a text, so no dialog is shown.
                if (message != "")
                {
                    var dialogVm = CoreApp.GetService<IInfoDialogViewModel>();
                    dialogVm.Setup(null, message, UITestAutomation.PIN_ERROR);
                    await Presenter.PresentDialogAsync(dialogVm);
                }
            }
        }            
       
    }
}
