/*
 * Decides which payment methods the Norravia app offers and adds a follow-up step after payments.
 * Both listing methods read the signed-in user's birth date from the lazily resolved ticketing
 * service. Users under 18 get at most the LogPay fund method. Others get card types, wallets and
 * other providers, filtered by feature flags, platform and device support. The payment listing
 * builds on the creation listing and appends a LogPay balance entry for adults. MakePayment defers
 * to the base strategy and, after a successful preferred-card payment, starts a refresh of the
 * stored pay method models without waiting for it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Ralranor.Api.Core.Extensions;
using Ralranor.App.Core.Definitions;
using Ralranor.App.Common.Extensions;
using Ralranor.App.Common.Payment;
using Ralranor.App.Common.Utilities;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Extensions;
using Ralranor.App.Core.Logging;
using Ralranor.App.Module.Payment;
using Ralranor.App.Module.Payment.BaseImplementations.ApplePay;
using Ralranor.App.Module.Payment.BaseImplementations.GooglePay;
using Ralranor.App.Module.Payment.Braintree;
using Ralranor.App.Module.Payment.Klarna;
using Ralranor.App.Module.Payment.LogPay;
using Ralranor.App.Module.Payment.VASInvoice;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Module.Ticketing.Contracts;
using Ralranor.App.Module.Ticketing.Contracts.Payment;
using Ralranor.App.Module.Ticketing.Contracts.Products;
using Ralranor.App.Module.Ticketing.Strategy;
using Ralranor.App.Module.Ticketing.TicketingService.Models.Shop;
using Ralranor.App.Module.TicketingApp;
using Ralranor.App.Module.TicketingApp.Strategy;
using Ralranor.App.Module.VasWebApi.Contracts.Payment;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using Ralranor.App.Module.VasWebApi.WebApi;
using Order = Ralranor.App.Module.VasWebApi.Models.ProductSearch.Order;

namespace Ralranor.App.Norravia.Strategy
{
    public class NorraviaPayMethodsStrategy : AppCommonPayMethodsStrategy
    {
        /// <summary>
        /// Kept so the ticketing service can be resolved later and so its app log can be handed to
        /// the post-payment refresh.
        /// </summary>
        readonly ICoreApp _coreApp;
        readonly IBraintreePaymentProvider _braintreePaymentProvider;
        readonly IApplePayPaymentProvider _applePaymentProvider;
        readonly IGooglePayPaymentProvider _googlePaymentProvider;
        readonly IFeatureFlags _featureFlags;
        readonly IPlatformService _platformService;
        readonly ISystemInfoHelper _systemInfoHelper;
        readonly Ralranor.App.Core.Contracts.ITimeService _timeService;
        readonly ILogPayPaymentProvider _logPayPaymentProvider;
        readonly IVASInvoicePaymentProvider _vasInvoicePaymentProvider;
        readonly IKlarnaPaymentProvider _klarnaPaymentProvider;
        readonly IPaymentHelper _paymentHelper;
        readonly IWebApiFeatureFlagsHelper _webApiFeatureFlagsHelper;

        /// <summary>
        /// Backing field for TicketingService; stays null until the first successful lookup.
        /// </summary>
        private ITicketingServiceApp _ticketingService;
        /// <summary>
        /// Resolves the ticketing service on first use and caches it. A null result is not cached,
        /// so the lookup runs again on the next access.
        /// </summary>
        private ITicketingServiceApp TicketingService => _ticketingService ?? (_ticketingService = _coreApp.GetService<ITicketingServiceApp>());

        /// <summary>
        /// The Apple Pay and Google Pay providers are optional and default to null, and the
        /// creation listing then leaves those methods out. The settings helper passed to the base
        /// is resolved from coreApp, and the PayPal PSP type is fixed to the Norravia one.
        /// </summary>
        public NorraviaPayMethodsStrategy(ICoreApp coreApp,
            IFeatureFlags featureFlags,
            IPlatformService platformService,
            ISystemInfoHelper systemInfoHelper,
            Ralranor.App.Core.Contracts.ITimeService timeService,
            ILogPayPaymentProvider logPayPaymentProvider,
            IBraintreePaymentProvider braintreePaymentProvider,
            IVASInvoicePaymentProvider vasInvoicePaymentProvider,
            IKlarnaPaymentProvider klarnaPaymentProvider,
            IPaymentHelper paymentHelper,
            IWebApiFeatureFlagsHelper webApiFeatureFlagsHelper,
            IApplePayPaymentProvider applePaymentProvider = null,
            IGooglePayPaymentProvider googlePaymentProvider = null)
            : base(coreApp.GetService<ISettingsHelperApp>(),
                googlePaymentProvider,
                 logPayPaymentProvider,
                 braintreePaymentProvider,
                 applePaymentProvider,
                 vasInvoicePaymentProvider,
                 klarnaPaymentProvider,
                PayPalPspType.NorraviaPsp)
        {
            _coreApp = coreApp;
            _featureFlags = featureFlags;
            _platformService = platformService;
            _systemInfoHelper = systemInfoHelper;
            _timeService = timeService;
            _logPayPaymentProvider = logPayPaymentProvider;
            _braintreePaymentProvider = braintreePaymentProvider;
            _applePaymentProvider = applePaymentProvider;
            _googlePaymentProvider = googlePaymentProvider;
            _vasInvoicePaymentProvider = vasInvoicePaymentProvider;
            _klarnaPaymentProvider = klarnaPaymentProvider;
            _paymentHelper = paymentHelper;
            _webApiFeatureFlagsHelper = webApiFeatureFlagsHelper;
        }

        public async override Task<IPayResult> MakePayment(Order order, IWebApiPayMethod payMethod, bool doNotCreateTicketOnPurchase = false, IAuthentication auth = null, CancellationToken ct = default, object paymentData = null, IEntitlementReference referenceData = null, EndpointStatistics endpointStatistic = null)
        {
            // The base strategy performs the actual payment; a null or failed result is returned
            // unchanged.
            var payResult = await base.MakePayment(order, payMethod, doNotCreateTicketOnPurchase, auth, ct, paymentData, referenceData, endpointStatistic);
            if (payResult != null && payResult.Success)
            {
                // The pay method models are refreshed only after a successful payment made with
                // the preferred card.
                if (payMethod.ChargeCardType == ChargeCardTypeEnum.PerferredCard)
                {
                    // Started without awaiting, so the caller gets the pay result before the
                    // refresh finishes.
                    _paymentHelper.GetPayMethodModelsAsync().DoNotWait(_coreApp.AppLog);
                }
            }

            return payResult;
        }

        public override async Task<IEnumerable<PayMethodMapping>> GetAvailablePayMethodTypesAndModesForPayment()
        {
            // A missing session, user or birth date skips the age check, and the user is treated
            // as an adult.
            var dob = TicketingService?.Session?.User?.BirthDate;
            if (dob != null && ((DateTime)dob).CalculateAge(_timeService) < 18)
            {
                // The creation listing repeats the age check. A minor therefore gets only the
                // LogPay fund entry, or an empty list when prepaid is off, and never the balance
                // entry.
                return await GetAvailablePayMethodTypesAndModesForCreation();
            }

            var payMethods = await GetAvailablePayMethodTypesAndModesForCreation();
            // Adults get every creation method with LogPay balance appended last. For example,
            // with every flag off and no invoice provider, the result is the five cards followed
            // by LogPayBalance.
            return payMethods.Append(new PayMethodMapping(PayMethodType.LogPayBalance, PayMethodMode.Prepaid, _logPayPaymentProvider));
        }

        public override async Task<IEnumerable<PayMethodMapping>> GetAvailablePayMethodTypesAndModesForCreation()
        {
            var dob = TicketingService?.Session?.User?.BirthDate;
            // Age is computed with the injected time service. For example, a user whose age comes
            // out as 17 gets only LogPayFund, and only when the LogPay provider exists and prepaid
            // is enabled.
            if (dob != null && ((DateTime)dob).CalculateAge(_timeService) < 18)
            {
                var partialPayMethods = new List<PayMethodMapping>();
                if (_logPayPaymentProvider != null && _featureFlags.HasPrepaid)
                {
                    partialPayMethods.Add(new PayMethodMapping(PayMethodType.LogPayFund, PayMethodMode.Prepaid, _logPayPaymentProvider));
                }

                return partialPayMethods;
            }

            // The five card types are always listed for users who are 18 or older, all routed
            // through the LogPay provider in prepaid mode. Later entries are appended after them
            // in the order of the checks below.
            List<PayMethodMapping> availablePayMethods = new List<PayMethodMapping>() {
                new PayMethodMapping(PayMethodType.VisaCard, PayMethodMode.Prepaid, _logPayPaymentProvider),
                new PayMethodMapping(PayMethodType.MasterCard, PayMethodMode.Prepaid, _logPayPaymentProvider),
                new PayMethodMapping(PayMethodType.AmexCard, PayMethodMode.Prepaid, _logPayPaymentProvider),
                new PayMethodMapping(PayMethodType.DinersCard, PayMethodMode.Prepaid, _logPayPaymentProvider),
                new PayMethodMapping(PayMethodType.JcbCard, PayMethodMode.Prepaid, _logPayPaymentProvider),
              };

            // PayPal goes through the Braintree provider and also needs its feature flag.
            if (_braintreePaymentProvider != null && _featureFlags.HasPayPal)
            {
                availablePayMethods.Add(new PayMethodMapping(PayMethodType.PayPalAccount, PayMethodMode.Prepaid, _braintreePaymentProvider));
            }

            // Invoice requests depend only on the provider being present, with no feature flag,
            // and are the only entry that uses invoice mode.
            if (_vasInvoicePaymentProvider != null)
            {
                availablePayMethods.Add(new PayMethodMapping(PayMethodType.VasInvoiceRequest, PayMethodMode.Invoice, _vasInvoicePaymentProvider));
            }

            // Apple Pay needs the provider, the feature flag, the iOS platform and device support
            // all at once; the Google Pay check below mirrors this for Android.
            if (_applePaymentProvider != null && _featureFlags.HasApplePay &&
                _platformService.GetPlatform() == Platform.iOS && _systemInfoHelper.IsApplePayAvailable())
            {
                availablePayMethods.Add(new PayMethodMapping(PayMethodType.ApplePay, PayMethodMode.Prepaid, _applePaymentProvider));
            }
            if (_googlePaymentProvider != null && _featureFlags.HasGooglePay
                                               && _platformService.GetPlatform() == Platform.Android && _systemInfoHelper.IsGooglePayAvailable())
            {
                availablePayMethods.Add(new PayMethodMapping(PayMethodType.GooglePay, PayMethodMode.Prepaid, _googlePaymentProvider));
            }

            // This is the same LogPay fund entry as in the minor branch, placed after the wallets.
            if (_logPayPaymentProvider != null && _featureFlags.HasPrepaid)
            {
                availablePayMethods.Add(new PayMethodMapping(PayMethodType.LogPayFund, PayMethodMode.Prepaid, _logPayPaymentProvider));
            }

            // Backend feature flags are fetched on every call, after all the local checks above.
            var webApiFeatureFlags = await _webApiFeatureFlagsHelper?.GetWebApiFeatureFlags();

            // Amazon Pay needs the local flag and an exact "AmazonPay" entry in the backend flags,
            // and it is routed through the LogPay provider.
            if (_logPayPaymentProvider != null && _featureFlags.HasAmazonPay && webApiFeatureFlags.Any() && webApiFeatureFlags.Contains("AmazonPay"))
            {
                availablePayMethods.Add(new PayMethodMapping(PayMethodType.AmazonPayAccount, PayMethodMode.Prepaid, _logPayPaymentProvider));
            }

            // Klarna is appended last, when its provider exists and its flag is on.
            if (_klarnaPaymentProvider != null && _featureFlags.HasKlarna)
            {
                availablePayMethods.Add(new PayMethodMapping(PayMethodType.KlarnaPayment, PayMethodMode.Prepaid, _klarnaPaymentProvider));
            }

            return availablePayMethods;
        }
    }
}
