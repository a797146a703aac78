/*
 * Bridges the shared Braintree payment provider to the Android Braintree and Google Pay SDKs. It
 * builds pay orders and PayPal registrations from SDK callbacks. Each interactive flow fetches a
 * client token from the web API, creates a BraintreeFragment on the current activity, attaches a
 * BraintreeUserActionCallbacks listener, starts the SDK request, and then awaits the listener's
 * task. The listener fills a BraintreeUserActionResult and completes that task. Errors are
 * reported through a typed error in the returned tuple or by returning null, and exceptions are
 * logged rather than thrown.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Android.Gms.Wallet;
using Android.Runtime;
using AndroidX.AppCompat.App;
using Com.Braintreepayments.Api;
using Com.Braintreepayments.Api.Interfaces;
using Com.Braintreepayments.Api.Models;
using Java.Interop;
using Java.Lang;
using Ralranor.App.Core;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Logging;
using Ralranor.App.Module.Payment.Braintree.PayMethods;
using Ralranor.App.Module.Payment.BraintreeApp;
using Ralranor.App.Module.TicketingApp.Contracts.User;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.Contracts.Payment;
using Ralranor.App.Module.VasWebApi.Models.Braintree;
using Ralranor.App.Module.VasWebApi.Models.Payment;
using Ralranor.App.Module.VasWebApi.Models.Shop;
using Ralranor.App.Module.VasWebApi.WebApi;

namespace Ralranor.App.Module.Payment.Braintree.Droid
{
    /// <summary>
    /// Android implementation whose overrides are called by BraintreePaymentProviderApp. The App
    /// context supplies the activity that hosts the SDK fragment and the string resources.
    /// </summary>
    public class AndroidBraintreePaymentProvider : BraintreePaymentProviderApp
    {
        public AndroidBraintreePaymentProvider(IAppContext app,
            BraintreePaymentsConfig config,
            IVasWebApi webApi,
            IAppLog logger,
            ISettingsHelper settingsHelper,
            ISystemInfoHelper systemInfoHelper,
            IPlatformService platformService,
            IUserStorage userStorage
            ,Func<Task<PayMethodBillingAddress>> loadLogPayBillingAddress = null) : base(
            webApi,
            userStorage,
            settingsHelper,
            systemInfoHelper,
            platformService, logger, config)
        {
            // Kept because the SDK fragment needs the topmost presentation's AppCompatActivity,
            // and the base class takes no app context.
            App = app;
            // The base reads the billing address loader from the config.
            config.LoadLogPayBillingAddress = loadLogPayBillingAddress ?? config.LoadLogPayBillingAddress;
        }

        private IAppContext App { get; }

        /// <summary>
        /// Picks the flow by ChargeCardType. PayPal and Google Pay show SDK UI and wait for a
        /// nonce. PayPalExpress returns an order without a nonce. A null card type, or any other
        /// card type, yields no order. Every path without an order, including a failed or cancelled
        /// Google Pay flow, ends in NoPrefferedPaymentMethod. The exceptions are a failed token
        /// fetch and a PayPal cancel, which return their own errors.
        /// </summary>
        protected override async Task<(PayOrderBraintree, PayPalPayOrderError?)> OnCreatePayOrderRequest(IWebApiPayMethod payMethod, long orderNumber, decimal amount, CancellationToken ct)
        {
            PayOrderBraintree braintreePayOrder = null;

            if (payMethod.ChargeCardType is { } payMethodChargeCardType)
            {
                if (payMethodChargeCardType == ChargeCardTypeEnum.PayPal)
                {
                    var webApiResponse = await WebApi.BrainTreeClientToken(null, ct);
                    if (!webApiResponse.Success)
                    {
                        return (null, PayPalPayOrderError.BraintreeCouldNotGetToken);
                    }
                    var clientToken = webApiResponse.Content.ClientToken;
                    // If the top presentation's view is not an AppCompatActivity, the `as` cast
                    // passes null to the SDK.
                    var braintreeFragment = BraintreeFragment.NewInstance(App.Presenter.TopPresentation.PlatformView as AppCompatActivity, clientToken); 
                    // The card type tells the callbacks which nonce type to cast to. Here it is
                    // PayPal, so the nonce lands in PayPalPaymentNonce.
                    var braintreeCallbacks = new BraintreeUserActionCallbacks(payMethod.ChargeCardType);
                    braintreeFragment.AddListener(braintreeCallbacks);

                    //Amount:
                    var betrag = System.Math.Floor(amount);
                    // Splits the amount into whole units and a cent part so the string always has
                    // two decimals. For example, 12.345 gives a whole part of 12 and a cent part
                    // of 34.5, which is cast to 34, so the result is "12.34". Extra digits are
                    // truncated, not rounded.
                    var comma = (amount - betrag) * 100;

                    var amountInTheRightFormat = $"{(int)betrag}.{(int)comma:D2}";

                    var ppRequest = new PayPalRequest(amountInTheRightFormat)
                        .InvokeLocaleCode(Config.InvokeLocalCode)
                        .InvokeCurrencyCode(Config.InvokeCurrency)
                        .InvokeLandingPageType("billing")
                        .InvokeIntent("authorize")
                        .InvokeUserAction("commit");

                    // The listener must be attached before this call, because the SDK reports the
                    // outcome only through listener callbacks.
                    PayPal.RequestOneTimePayment(braintreeFragment, ppRequest);

                    // Completes on the first nonce, cancel or error callback. An error leaves both
                    // the nonce and CancelNumber unset, so the flow falls through to
                    // NoPrefferedPaymentMethod.
                    var result = await braintreeCallbacks.WaitForResultAsync();

                    if (result.PayPalPaymentNonce != null)
                    {
                        braintreePayOrder = new PayOrderBraintree()
                        {
                            SinglePaymentNonce = result.PayPalPaymentNonce.Nonce,
                            PayMethodId = payMethod.Ident,
                            OrderNumber = orderNumber
                        };
                    }
                    else if (result.CancelNumber != null)
                    {
                        return (null, PayPalPayOrderError.UserCancelledProcess);
                    }
                }
                else if (payMethodChargeCardType == ChargeCardTypeEnum.PayPalExpress)
                {
                    // Express orders carry no nonce here. The order is identified only by pay
                    // method and order number.
                    braintreePayOrder = new PayOrderBraintree
                    {
                        PayMethodId = payMethod.Ident,
                        OrderNumber = orderNumber,
                    };
                }
                else if (payMethodChargeCardType == ChargeCardTypeEnum.GooglePay)
                {
                    // Any exception in the Google Pay flow is logged and leaves braintreePayOrder
                    // null, which maps to NoPrefferedPaymentMethod.
                    try
                    {
                        var webApiResponse = await WebApi.BrainTreeClientToken(null, ct);
                        if (!webApiResponse.Success)
                        {
                            return (null, PayPalPayOrderError.BraintreeCouldNotGetToken);
                        }

                        var clientToken = webApiResponse.Content.ClientToken;

                        var braintreeFragment = BraintreeFragment.NewInstance(App.Presenter.TopPresentation.PlatformView as AppCompatActivity, clientToken);

                        var braintreeCallbacks = new BraintreeUserActionCallbacks(payMethod.ChargeCardType);

                        braintreeFragment.AddListener(braintreeCallbacks);

                        //Amount:
                        var betrag = System.Math.Floor(amount);
                        var comma = (amount - betrag) * 100;
                        // Same truncating two-decimal format as the PayPal branch, for example
                        // 5.999 becomes "5.99".
                        var amountInTheRightFormat = $"{(int)betrag}.{(int)comma:D2}";

                        var tInfo = TransactionInfo.NewBuilder()
                            .SetCurrencyCode(Config.InvokeCurrency)
                            .SetTotalPrice(amountInTheRightFormat)
                            .SetTotalPriceStatus(WalletConstants.TotalPriceStatusFinal)
                            .Build();

                        var googlePayRequest = new GooglePaymentRequest()
                            .BillingAddressRequired(false)
                            .EmailRequired(true)
                            .InvokeTransactionInfo(tInfo);

                        // This one-shot listener turns the IsReadyToPay callback into an awaitable
                        // task.
                        var braintreeResponseListener = new BraintreeResponseListener();
                        GooglePayment.IsReadyToPay(braintreeFragment, braintreeResponseListener);
                        var response = await braintreeResponseListener.Task;
                        // The payment sheet is requested unless the SDK reported Boolean.False. If
                        // it was false, no order is built.
                        if (response != Java.Lang.Boolean.False)
                        {
                            GooglePayment.RequestPayment(braintreeFragment, googlePayRequest);
                            var result = await braintreeCallbacks.WaitForResultAsync();

                            if (result.GooglePayPaymentNonce != null)
                            {
                                braintreePayOrder = new PayOrderBraintree()
                                {
                                    SinglePaymentNonce = result.GooglePayPaymentNonce.Nonce,
                                    PayMethodId = payMethod.Ident,
                                    OrderNumber = orderNumber
                                };
                            }
                        }
                    }
                    catch (System.Exception e)
                    {
                        Logger.Ex("OnCreatePayOrderRequest - Google Pay", e);
                    }
                }
            }
            else
            {
                braintreePayOrder = null;
            }

            if (braintreePayOrder == null)
                return (null, PayPalPayOrderError.NoPrefferedPaymentMethod);
            else
                return (braintreePayOrder, null);
        }

        /// <summary>
        /// Sends PayPal future-payment parameters to the billing-agreement flow and single-payment
        /// parameters to a model built without UI. Any other parameter type, or any exception,
        /// returns null.
        /// </summary>
        protected override async Task<BraintreeRegisterPayMethodModel> OnCreateRegistrationRequest(PayMethodParameters parameters, CancellationToken ct)
        {
            try
            {
                if (parameters is PayPalFuturePaymentPayMethodParameters)
                {
                    return await RegisterFuturePayment(parameters);
                }
                else if (parameters is PayPalSinglePaymentPayMethodParameters)
                {
                    return await RegisterSinglePayment(parameters);
                }
            }
            catch (System.Exception e)
            {
                Logger?.Ex(e);
            }
            return null;
        }

        /// <summary>
        /// Has two sources for the registration data. The first is a comma-separated string taken
        /// from PlatformView.ToString(). The second is an interactive PayPal billing agreement,
        /// used when that string yields no nonce.
        /// </summary>
        private async Task<BraintreeRegisterPayMethodModel> RegisterFuturePayment(PayMethodParameters parameters)
        {
            PayPalFuturePaymentPayMethodParameters nativeParameters = null;

            var firstname = "";
            var lastname = "";
            var email = "";
            var nounce = "";

            try
            {
                nativeParameters = parameters as PayPalFuturePaymentPayMethodParameters;
                var concatString = nativeParameters.PlatformView.ToString();

                var arrayString = concatString.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                if (arrayString.Length == 4)
                {
                    firstname = arrayString[0];
                    lastname = arrayString[1];
                    email = arrayString[2];
                    nounce = arrayString[3];
                }
            }
            catch (System.Exception ex)
            {
                // A parse failure, such as a null PlatformView, is only written to the debug log,
                // and the SDK flow follows.
                Android.Util.Log.Debug("Paypal payment agreement", $"Something went wrong in paypal future payment registration" +
                                                                    $"Message         : {ex.Message}" +
                                                                    $"Inner Exception : {ex.InnerException}" +
                                                                    $"Stacktrace      : {ex.StackTrace}");
            }

            // A nonce parsed from the string is enough to register directly, without showing any
            // PayPal UI.
            if (!string.IsNullOrWhiteSpace(nounce))
            {
                var info = $"{"PayPal Express"} - {Config.MaskEmail(email)}";

                var payPalRegisterModel = new BraintreeRegisterPayMethodModel
                {
                    ChargeCardType = ChargeCardTypeEnum.PayPalExpress,
                    ExternalCustomerEmail = email,
                    ExternalPaymentMethodNonce = nounce,
                    Info = info,
                    Firstname = firstname,
                    Lastname = lastname
                };

                return payPalRegisterModel;
            }
            var webApiResponse = await WebApi.BrainTreeClientToken(null, CancellationToken.None);
            if (!webApiResponse.Success)
            {
                return null;
            }
            var clientToken = webApiResponse.Content.ClientToken;

            BraintreeFragment braintreeFragment;
            // Without a presenter, the activity comes from the parameters' PlatformView instead.
            // If that is not an AppCompatActivity, null is passed on.
            if (App.Presenter != null)
            {
                braintreeFragment = BraintreeFragment.NewInstance(App.Presenter.TopPresentation.PlatformView as AppCompatActivity, clientToken);
            }
            else
            {
                var parametersFuture = (PayPalFuturePaymentPayMethodParameters)parameters;
                braintreeFragment = BraintreeFragment.NewInstance(parametersFuture.PlatformView as AppCompatActivity, clientToken);
            }

            var braintreeCallbacks = new BraintreeUserActionCallbacks(ChargeCardTypeEnum.PayPalExpress);
            braintreeFragment.AddListener(braintreeCallbacks);

            // No amount is given because this is a billing agreement, not a charge. The
            // description is a resource key resolved through the app context.
            var ppRequest = new PayPalRequest()
                .InvokeLocaleCode(Config.InvokeLocalCode)
                .InvokeCurrencyCode(Config.InvokeCurrency)
                .InvokeBillingAgreementDescription(App.GetResString(Config.BillingAgreementDescription));

            // A shipping address is requested for guest checkout so that the address code below
            // has a fallback when PayPal returns no billing address.
            if (parameters is PayPalGuestCheckOutPayMethodParameters)
            {
                ppRequest.ShippingAddressRequired(true);
            }
            PayPal.RequestBillingAgreement(braintreeFragment, ppRequest);
            try
            {

                var result = await braintreeCallbacks.WaitForResultAsync();
                // Success requires a PayPal nonce with no cancel and no error. A cancel or error
                // returns null.
                if (result.Success)
                {
                    var pp = result.PayPalPaymentNonce;
                    var info = $"{"PayPal Express"} - {Config.MaskEmail(pp.Email)}";

                    IAddress billingAddress = null;

                    // An address is only built when the config asks for one. Otherwise
                    // BillingAddress stays null in the model.
                    if (Config.GuestCheckOutRequestAddress)
                    {
                        PostalAddress postalAddress = null;
                        // The billing address is preferred, and the shipping address is used only
                        // when the billing address is missing or empty.
                        if (pp.BillingAddress != null && !pp.BillingAddress.IsEmpty)
                        {
                            postalAddress = pp.BillingAddress;
                        }
                        else if (pp.ShippingAddress != null && !pp.ShippingAddress.IsEmpty)
                        {
                            postalAddress = pp.ShippingAddress;
                        }


                        //PP Hack!
                        if (postalAddress != null && postalAddress.RecipientName != null && postalAddress.StreetAddress != null && postalAddress.RecipientName.Contains(" ", StringComparison.OrdinalIgnoreCase))
                        {
                            // The split works like this: recipient "First Last" becomes first name
                            // "First" and last name "Last". Street "Main St 12a" is split at its
                            // first digit, index 8, into the trimmed street "Main St" and house
                            // number "12a".
                            var indexRecipient = postalAddress.RecipientName.IndexOf(" ");
                            var indexCommaStreetAddress = postalAddress.StreetAddress.IndexOfAny("0123456789".ToCharArray());
                            // Skips the split when the recipient's only space is the last
                            // character or the street contains no digit. In those cases
                            // billingAddress stays null.
                            if (indexRecipient + 1 < postalAddress.RecipientName.Length && indexCommaStreetAddress >= 0 && indexCommaStreetAddress < postalAddress.StreetAddress.Length)
                            {
                                var norFirstname = postalAddress.RecipientName.Substring(0, indexRecipient);
                                var norLastName = postalAddress.RecipientName.Substring(indexRecipient + 1);
                                var norStreet = postalAddress.StreetAddress.Substring(0, indexCommaStreetAddress).Trim();
                                var norHouseNumber = postalAddress.StreetAddress.Substring(indexCommaStreetAddress);
                                // Longer house numbers are truncated to 10 characters, for example
                                // "12345678901" becomes "1234567890".
                                var maxLenghtOfPPHouseNumber = 10;

                                if (norHouseNumber.Length > maxLenghtOfPPHouseNumber)
                                {
                                    norHouseNumber = norHouseNumber.Substring(0, maxLenghtOfPPHouseNumber);
                                }

                                // The salutation is fixed and not taken from PayPal, which
                                // supplies none here.
                                billingAddress = new PayMethodBillingAddress
                                {
                                    AddressType = AddressType.Default,
                                    Street = norStreet,
                                    Zip = postalAddress.PostalCode,
                                    City = postalAddress.Locality,
                                    Firstname = norFirstname,
                                    Lastname = norLastName,
                                    HouseNumber = norHouseNumber,
                                    Salutation = "Sir",
                                };
                            }
                        }
                    }

                    var payPalRegisterModel = new BraintreeRegisterPayMethodModel
                    {
                        ChargeCardType = ChargeCardTypeEnum.PayPalExpress,
                        ExternalCustomerEmail = pp.Email,
                        ExternalPaymentMethodNonce = pp.Nonce,
                        Info = info,
                        Firstname = pp.FirstName,
                        Lastname = pp.LastName,
                        BillingAddress = billingAddress
                    };

                    return payPalRegisterModel;
                }
            }
            catch (System.Exception e)
            {
                Logger?.Ex(e);
            }

            return null;
        }
        /// <summary>
        /// Adapts the single IsReadyToPay callback to a Task. TrySetResult keeps only the first
        /// response and ignores any later ones.
        /// </summary>
        private class BraintreeResponseListener : Java.Lang.Object, IBraintreeResponseListener
        {
            private readonly TaskCompletionSource<Java.Lang.Object> _tcs;

            public BraintreeResponseListener()
            {
                _tcs = new TaskCompletionSource<Java.Lang.Object>();
            }

            public Task<Java.Lang.Object> Task => _tcs.Task;

            public void OnResponse(Java.Lang.Object p0)
            {
                _tcs.TrySetResult(p0);
            }
        }

        /// <summary>
        /// Needs no SDK interaction. It copies the logged-in customer's names into a PayPal model.
        /// If the session or customer is missing, the resulting exception is logged and null is
        /// returned.
        /// </summary>
        private Task<BraintreeRegisterPayMethodModel> RegisterSinglePayment(PayMethodParameters parameters)
        {
            try
            {
                var info = $"{"PayPal"}";

                var payPalRegisterModel = new BraintreeRegisterPayMethodModel()
                {
                    ChargeCardType = ChargeCardTypeEnum.PayPal,
                    Info = info,
                    Lastname = WebApi.Session.LoginData.Customer.Lastname,
                    Firstname = WebApi.Session.LoginData.Customer.Firstname
                };

                return Task.FromResult(payPalRegisterModel);
            }
            catch (System.Exception e)
            {
                Logger?.Ex(e);
            }
            return Task.FromResult<BraintreeRegisterPayMethodModel>(null);
        }
    }

    /// <summary>
    /// One listener for all SDK events of a single flow. The cancel, error and nonce callbacks
    /// complete the task. The response and configuration callbacks only record data on the shared
    /// result.
    /// </summary>
    public class BraintreeUserActionCallbacks : Java.Lang.Object, IPaymentMethodNonceCreatedListener, IConfigurationListener, IBraintreeErrorListener, IBraintreeResponseListener, IBraintreeCancelListener
    {

        /// <summary>
        /// Decides which nonce property a created nonce is stored in. It stays null when the
        /// instance comes from the JNI constructor.
        /// </summary>
        private readonly ChargeCardTypeEnum? _payMethodChargeCardType;
        /// <summary>
        /// The same result instance is handed to awaiters, so callbacks after completion still
        /// change the fields they set on it.
        /// </summary>
        private readonly BraintreeUserActionResult _result;
        private readonly TaskCompletionSource<BraintreeUserActionResult> _tcs;

        /// <summary>
        /// Constructor used by Java interop. Without a card type, a created nonce is stored
        /// nowhere, but the task still completes.
        /// </summary>
        public BraintreeUserActionCallbacks(IntPtr ptr, JniHandleOwnership ownership) : base(ptr, ownership)
        {
            _result = new BraintreeUserActionResult();
            _tcs = new TaskCompletionSource<BraintreeUserActionResult>();
        }

        public BraintreeUserActionCallbacks(ChargeCardTypeEnum? payMethodChargeCardType)
        {
            _payMethodChargeCardType = payMethodChargeCardType;
            _result = new BraintreeUserActionResult();
            _tcs = new TaskCompletionSource<BraintreeUserActionResult>();
        }


        #region Listener

        public void OnCancel(int cancelNumber)
        {
            _result.CancelNumber = cancelNumber;

            // TrySetResult means only the first completing callback wins. A later nonce, cancel or
            // error does not throw.
            _tcs.TrySetResult(_result);
        }

        public void OnError(Java.Lang.Exception javaException)
        {
            _result.JavaException = javaException;

            _tcs.TrySetResult(_result);
        }

        public void OnResponse(Java.Lang.Object javaObject)
        {
            // Does not complete the task, so awaiting callers keep waiting for a nonce, cancel or
            // error.
            _result.Response = javaObject;
        }
        // IBraintreeListener methods

        public void OnConfigurationFetched(Configuration configuration)
        {
            _result.Configuration = configuration;
        }

        public void OnPaymentMethodNonceCreated(PaymentMethodNonce nonce)
        {
            // The nonce is cast with `as`. A nonce of an unexpected type becomes null, which
            // callers treat as no payment.
            if (_payMethodChargeCardType == ChargeCardTypeEnum.PayPalExpress || _payMethodChargeCardType == ChargeCardTypeEnum.PayPal)
            {
                _result.PayPalPaymentNonce = nonce as PayPalAccountNonce;
            }
            else if (_payMethodChargeCardType == ChargeCardTypeEnum.GooglePay)
            {
                _result.GooglePayPaymentNonce = nonce as GooglePaymentCardNonce;
            }

            _tcs.TrySetResult(_result);
        }

        #endregion

        #region API

        public Task<BraintreeUserActionResult> WaitForResultAsync()
        {
            // The same task is returned on every call. It finishes only after OnCancel, OnError or
            // OnPaymentMethodNonceCreated fires.
            return _tcs.Task;
        }

        #endregion
    }
    /// <summary>
    /// Collects whatever the SDK callbacks delivered. Callers inspect the nonce properties and
    /// CancelNumber to decide the outcome.
    /// </summary>
    public class BraintreeUserActionResult
    {
        public PayPalAccountNonce PayPalPaymentNonce { get; set; }
        public GooglePaymentCardNonce GooglePayPaymentNonce { get; set; }
        public Java.Lang.Exception JavaException { get; set; }
        public Configuration Configuration { get; set; }
        public Java.Lang.Object Response { get; set; }
        public int? CancelNumber { get; set; }
        /// <summary>
        /// Only a PayPal nonce counts here. A Google Pay nonce alone leaves Success false, so the
        /// Google Pay path checks GooglePayPaymentNonce directly.
        /// </summary>
        public bool Success => PayPalPaymentNonce != null && CancelNumber == null && JavaException == null;
    }
}
