/*
 * Starts Google Pay payments and guest checkouts on Android, then hands a resulting token to the
 * backend as a pay order. Pay and GuestCheckoutStart both build an intent with IntentForGooglePay
 * and register a TaskCompletionSource with GooglePayActivity under a fresh Guid before starting
 * that activity. They then await the string the activity reports back. Pay sends that string
 * through the web API and turns the response into a pay result or a mapped error.
 * GuestCheckoutStart parses the same kind of string as JSON into payer and billing details.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Gms.Common;
using Android.Gms.Wallet;
using Newtonsoft.Json;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Module.Payment.BaseImplementations.GooglePay;
using Ralranor.App.Module.Payment.GooglePay;
using Ralranor.App.Module.Payment.LogPay;
using Ralranor.App.Module.PaymentApp;
using Ralranor.App.Module.TicketingApp.Contracts.User;
using Ralranor.App.Module.VasWebApi;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.Models.Payment;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using Ralranor.App.Module.VasWebApi.Models.Shop;
using Ralranor.App.Module.VasWebApi.WebApi;

namespace Ralranor.App.Module.Payment.GooglePayApp
{
    public class GooglePayPaymentProviderApp : GooglePayPaymentProvider
    {
        #region Variables

        /// <summary>
        /// Resolves the presenter service that supplies the top presentation, whose platform view
        /// must be an Activity before Google Pay can be launched.
        /// </summary>
        private readonly ICoreApp _coreApp;
        /// <summary>
        /// Kept here as well as in the base class so this class can read merchant ids, error texts
        /// and the guest-address flag.
        /// </summary>
        private readonly GooglePayConfig _config;
        /// <summary>
        /// Fixed once in the constructor and used only to localize third-party error messages in
        /// Pay.
        /// </summary>
        private readonly Language _language;
        private readonly IPlatformService _platformService;
        private readonly ISettingsHelper _settingsHelper;
        private readonly ISystemInfoHelper _systemInfoHelper;
        private readonly IUserStorage _userStorage;
        private readonly IVasWebApi _webApi;

        #endregion

        #region Constructor

        /// <summary>
        /// All dependencies are stored as given, and webApi and config also go to the base
        /// provider.
        /// </summary>
        public GooglePayPaymentProviderApp(ICoreApp coreApp, IVasWebApi webApi, ISettingsHelper settingsHelper, ISystemInfoHelper systemInfoHelper, IPlatformService platformService, GooglePayConfig config, IUserStorage userStorage)
            : base(webApi, config)
        {
            _coreApp = coreApp;
            _webApi = webApi;
            _settingsHelper = settingsHelper;
            _systemInfoHelper = systemInfoHelper;
            _platformService = platformService;
            // Any system language other than German falls back to English, so error texts are only
            // ever German or English.
            this._language = systemInfoHelper.GetLanguage() == Api.Core.BaseTypes.LanguageId.German ? Language.DE : Language.EN;
            _userStorage = userStorage;
            _config = config;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Delegates to the shared app helper and passes this provider along with system and
        /// platform info, so statistics match the other app providers.
        /// </summary>
        protected override EndpointStatistic CreateEndpointStatistic(IPaymentProviderPayModel payModel)
        {
            return AppOnlineTicketRequestModelHelper.CreateEndpointStatistic(this, payModel, _systemInfoHelper, _platformService);
        }

        /// <summary>
        /// The ticket request is built from the stored user and the web API by the shared helper,
        /// not by this provider.
        /// </summary>
        protected override async Task<OnlineTicketRequest> CreateOnlineTicketRequest(IPaymentProviderPayModel payModel)
        {
            return await AppOnlineTicketRequestModelHelper.CreateOnlineTicketRequest(_userStorage, _webApi, payModel);
        }

        /// <summary>
        /// Without a settings helper the base decision applies. Otherwise the result is the IsUsed
        /// flag of the purchase-confirmation overlay setting, which is null if that setting is not
        /// found.
        /// </summary>
        protected override async Task<bool?> HasToSendOrderConfirmation()
        {
            return _settingsHelper == null ? await base.HasToSendOrderConfirmation() : (await _settingsHelper.GetSetting(SettingProperty.ShowPuchaseConfirmationOverlay))?.IsUsed;
        }

        /// <summary>
        /// Builds the launch intent shared by Pay and GuestCheckoutStart. Callers add their own
        /// extras before starting it. cents must have a value, and both parts are cut to int. For
        /// example, euros 12 and cents 5.00 give "12.05", because the D2 format pads the cents to
        /// two digits.
        /// </summary>
        private Intent IntentForGooglePay(Activity context, Guid guid, decimal euros, decimal? cents)
        {
            string amount = $"{(int)euros}.{(int)cents.Value:D2}";
            Intent intent = new Intent(context, typeof(GooglePayActivity));
            intent.SetAction("android.intent.action.MAIN");
            // Only a Live target system uses the production wallet environment, so every other
            // target runs against the test environment.
            int environment = _webApi.Environment.TargetSystem == VasWebApi.Contracts.TargetSystem.Live ? WalletConstants.EnvironmentProduction : WalletConstants.EnvironmentTest;
            intent.AddCategory("android.intent.category.LAUNCHER");
            intent.PutExtra("Amount", amount);
            intent.PutExtra("Guid", guid.ToString());
            // The merchant id comes from a config callback, so the extra is null when no callback
            // is set.
            intent.PutExtra("Merchant", _config.GetMerchantId?.Invoke());
            intent.PutExtra("MerchantName", _config.MerchantName);
            intent.PutExtra("Environment", environment);
            return intent;
        }
        
        /// <summary>
        /// Returns null when there is no Activity on top or Google Play services are unavailable. A
        /// payment is only attempted when the order carries a total amount.
        /// </summary>
        public override async Task<IPayResult> Pay(IPaymentProviderPayModel payModel)
        {
            int centconverter = 100;
            if (!payModel.Order.TotalAmount.HasValue)
            {
                throw new ArgumentNullException(nameof(payModel.Order.TotalAmount));
            }
            IPresentation presention = _coreApp.GetService<IPresenter>().TopPresentation;
            if (presention?.PlatformView is Activity activity && GoogleApiAvailability.Instance.IsGooglePlayServicesAvailable(activity) == ConnectionResult.Success)
            {
                // If PaymentData is already set, the sheet is skipped and that data is sent
                // straight to the backend.
                if (payModel.PaymentData == null)
                {
                    decimal? amount = payModel.Order.TotalAmount;
                    decimal euros = decimal.Floor(amount.Value);
                    amount = payModel.Order.TotalAmount;
                    decimal d = euros;
                    // The fraction left after flooring, times 100, gives the cents. For example, a
                    // total of 12.34 gives euros 12 and cents 34.00, which IntentForGooglePay
                    // formats as "12.34".
                    decimal? cents = (amount.HasValue ? new decimal?(amount.GetValueOrDefault() - d) : new decimal?()) * centconverter;
                    Guid guid = Guid.NewGuid();
                    Intent intent = IntentForGooglePay(activity, guid, euros, cents);
                    intent.PutExtra("PayPalPayeeMerchantId", _config.GetPayPalMerchantId?.Invoke());
                    TaskCompletionSource<string> taskCompletionSource = new TaskCompletionSource<string>();
                    // The source must be registered under the Guid before the activity starts, so
                    // the activity can find it by the Guid passed in the intent extras.
                    GooglePayActivity.AssignCompletionSource(guid, taskCompletionSource);
                    activity.StartActivity(intent);
                    // Suspends until GooglePayActivity completes the source. The string it
                    // delivers becomes the payment data.
                    await taskCompletionSource.Task;
                    payModel.PaymentData = taskCompletionSource.Task.Result;
                }

                // A null result from the activity skips the backend call and falls through to the
                // generic unknown error.
                if (payModel.PaymentData != null && payModel.PaymentData is string)
                {
                    // The pay-order model is built by the base class from payModel, which now
                    // includes the Google Pay token.
                    StartPayOrderRequest startPayOrderRequest = new StartPayOrderRequest { PayOrderRequest = await CreatePayOrderRequestModel(payModel) };
                    WebApiResponse<StartPayOrderResponse, VasWebApiError> response = await _webApi.StartPayOrderLogPay(startPayOrderRequest, payModel.Auth);
                    // A successful response that carries an order is the only path that yields a
                    // success result, and it includes the online ticket that was sent.
                    if (response.Success && response.Content?.Order != null)
                    {
                        return GooglePayPayResult.Create(response.Content.Order, startPayOrderRequest.PayOrderRequest.OnlineTicket);
                    }
                    else if (response.HttpStatus is System.Net.HttpStatusCode.RequestTimeout || response.Exception?.GetType() == typeof(TaskCanceledException))
                    {
                        return GooglePayPayResult.CreateError("", null, _config.TimeOutError, response.Exception, PayError.Timeout);
                    }
                    else if (response.Exception?.GetType() == typeof(HttpRequestException))
                    {
                        return GooglePayPayResult.CreateError("", null, _config.ConnectionLossError, response.Exception, PayError.ConnectionLoss);
                    }
                    else if (response?.Error?.Code != null)
                    {
                        // The code is cast to the error enum only for failed responses. A response
                        // marked successful but without an order keeps error null, so payError
                        // stays null.
                        LogPayErrors? error = response.Success ? null : (LogPayErrors?)response.Error.Code;
                        string tpec = response.Error.ThirdPartyErrorCode;
                        string msg = LogpayErrorCodeConverter.GetErrorMessage(tpec, _language, response.Exception);
                        PayError? payError = null;
                        if (error != null)
                        {
                            // Only these three codes get a specific PayError. Any other code
                            // leaves payError null.
                            switch (error)
                            {
                                case LogPayErrors.VasGoogleActivationDisabled:
                                    payError = PayError.PaymentTypeNotAvailable;
                                    break;
                                case LogPayErrors.AuthorizationFailed:
                                    payError = PayError.PaymentDataIsInvalid;
                                    break;
                                case LogPayErrors.TransactionFailed:
                                    payError = PayError.UnknownError;
                                    break;
                            }
                        }

                        // Code 9 is checked separately and returns a result built by
                        // LogPayPayResult, flagged as insufficient funds with the backend's own
                        // message.
                        if (response.Error?.Code == 9)
                        {
                            return LogPayPayResult.CreateError(response.Error.Code.ToString(), response.Error.Message, null, response.Exception, PayError.InsufficientFunds);
                        }
                        // Otherwise the message is looked up from the third-party code in the
                        // language chosen in the constructor.
                        return GooglePayPayResult.CreateError(tpec, msg, null, response.Exception, payError);
                    }
                }
                return GooglePayPayResult.CreateError("", null, _config.UnknownError, null);
            }
            
            return null;
        }
        /// <summary>
        /// Only GooglePayGuestCheckOutParameters are accepted. Any other parameter type, a missing
        /// Activity or missing Play services all give NotAvailable.
        /// </summary>
        public override async Task<IGuestCheckOutPayMethodResult> GuestCheckoutStart(PayMethodParameters parameters, System.Threading.CancellationToken ct = default(System.Threading.CancellationToken))
        {
            if (parameters is GooglePayGuestCheckOutParameters googlePayParams)
            {
                IPresentation presention = _coreApp.GetService<IPresenter>().TopPresentation;
                if (presention?.PlatformView is Activity activity && GoogleApiAvailability.Instance.IsGooglePlayServicesAvailable(activity) == ConnectionResult.Success)
                {
                    decimal euros = decimal.Floor(googlePayParams.Amount);
                    // Same split as in Pay, but the amount is not nullable here. For example, 7.50
                    // gives euros 7 and cents 50.
                    decimal cents = (googlePayParams.Amount - euros) * 100;
                    Guid guid = Guid.NewGuid();
                    Intent intent = IntentForGooglePay(activity, guid, euros, cents);
                    // These extras tell the activity to run in guest mode and whether to request
                    // an address, based on the config flag.
                    intent.PutExtra("GuestCheckout", true);
                    intent.PutExtra("RequestAddress", _config.GuestCheckOutRequestAddress);
                    
                    TaskCompletionSource<string> taskCompletionSource = new TaskCompletionSource<string>();
                    GooglePayActivity.AssignCompletionSource(guid, taskCompletionSource);
                    activity.StartActivity(intent);
                    await taskCompletionSource.Task;

                    string payModel = taskCompletionSource.Task.Result;
                    // A null string from the activity is treated as a checkout failure.
                    if (payModel != null)
                    {
                        dynamic jsonGooglePayResponse = JsonConvert.DeserializeObject(payModel);

                        // The payer name is read from the billing address inside the payment
                        // method info of the returned JSON.
                        string wholeName = jsonGooglePayResponse.paymentMethodData.info.billingAddress.name;

                        string firstName = "";
                        string lastName = "";
                        if (!string.IsNullOrWhiteSpace(wholeName))
                        {
                            // Splits at the last space, so everything before it becomes the first
                            // name. For example, "First Middle Last" gives "First Middle" and
                            // "Last". A name without a space gives an empty first name and puts
                            // the whole name in the last name.
                            var pos = wholeName.LastIndexOf(" ", StringComparison.OrdinalIgnoreCase);
                            firstName = pos >= 0 ? wholeName.Substring(0, pos) : "";
                            if (pos + 1 < wholeName.Length)
                            {
                                lastName = wholeName.Substring(pos + 1);
                            }
                        }

                        PayMethodBillingAddress billingAddress = null;
                        var jsonGooglePayResponseShippingAddress = jsonGooglePayResponse.shippingAddress;
                        // A billing address is only built when the response has a shipping address
                        // and the config asked for one. Otherwise BillingAddress stays null.
                        if (jsonGooglePayResponseShippingAddress != null && _config.GuestCheckOutRequestAddress)
                        {
                            string name = jsonGooglePayResponseShippingAddress.name;
                            string address1 = jsonGooglePayResponseShippingAddress.address1;
                            string address2 = jsonGooglePayResponseShippingAddress.address2;
                            string address3 = jsonGooglePayResponseShippingAddress.address3;
                            string postalCode = jsonGooglePayResponseShippingAddress.postalCode;
                            string locality = jsonGooglePayResponseShippingAddress.locality;

                            // Unlike the payer name, this address name splits at the first space.
                            if (name.Contains(" ", StringComparison.OrdinalIgnoreCase))
                            {
                                int namePos = name.IndexOf(" ");
                                // Looks for the first digit in each address line. That digit is
                                // taken as the start of the house number.
                                int index1 = address1.IndexOfAny("0123456789".ToCharArray());
                                int index2 = address2.IndexOfAny("0123456789".ToCharArray());
                                int index3 = address3.IndexOfAny("0123456789".ToCharArray());
                                if (namePos + 1 < name.Length)
                                {
                                    // A line qualifies only if a digit is found after position 0,
                                    // so a line that starts with a digit, or has none, is skipped.
                                    // If no line qualifies, no address is built.
                                    if (index1 < address1.Length && index1 > 0 || index2 < address2.Length && index2 > 0 || index3 < address3.Length && index3 > 0)
                                    {
                                        string addressFirstName = name.Substring(0, namePos);
                                        string addressLastName = name.Substring(namePos + 1);
                                        string address = "";
                                        string houseNumber = "";
                                        // The first qualifying line wins, checked in order
                                        // address1, address2, address3. For example, "Main Street
                                        // 12a" gives street "Main Street" and house number "12a".
                                        if (index1 > 0)
                                        {
                                            address = address1.Substring(0, index1).Trim();
                                            houseNumber = address1.Substring(index1);
                                        }
                                        else if (index2 > 0)
                                        {
                                            address = address2.Substring(0, index2).Trim();
                                            houseNumber = address2.Substring(index2);
                                        }
                                        else if (index3 > 0)
                                        {
                                            address = address3.Substring(0, index3).Trim();
                                            houseNumber = address3.Substring(index3);
                                        }
                                        int maxHouseNumberLength = 10;
                                        // Longer house numbers are cut to their first ten
                                        // characters.
                                        if (houseNumber.Length > maxHouseNumberLength){houseNumber = houseNumber.Substring(0, maxHouseNumberLength);}
                                        // The address is always marked as an invoice address and
                                        // always gets the fixed salutation shown.
                                        billingAddress = new PayMethodBillingAddress {
                                            AddressType = AddressType.Invoice,
                                            Lastname = addressLastName,
                                            Firstname = addressFirstName,
                                            City = locality,
                                            Zip = postalCode,
                                            Street = address,
                                            HouseNumber = houseNumber,
                                            Salutation = "Sir"
                                        };
                                    }
                                }
                            }
                        }

                        // The email comes from the top level of the returned JSON, not from the
                        // address.
                        string email = jsonGooglePayResponse.email;

                        // The raw response string is passed on unchanged as PaymentData, alongside
                        // the extracted payer fields.
                        GooglePayGuestCheckoutRegisterPayMethodInfo googlePayGuestCheckout = new GooglePayGuestCheckoutRegisterPayMethodInfo
                        {
                            Email = email,
                            FirstName = firstName,
                            LastName = lastName,
                            PaymentData = payModel,
                            BillingAddress = billingAddress,
                        };
                        return GuestCheckOutPayMethodResult.Create(googlePayGuestCheckout);
                    }
                    return GuestCheckOutPayMethodResult.CreateError(GuestCheckOutError.CheckOutFailure);
                }
                return GuestCheckOutPayMethodResult.CreateError(GuestCheckOutError.NotAvailable); 
            }
            return GuestCheckOutPayMethodResult.CreateError(GuestCheckOutError.NotAvailable);
        }

        #endregion
    }
}
