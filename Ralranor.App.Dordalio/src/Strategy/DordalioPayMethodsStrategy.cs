/*
 * Decides which pay method types are offered for a payment and which mode and provider each one is
 * tied to, and wraps the shared payment flow inherited from CommonPayMethodsStrategy. The offered
 * list depends on the current ticketing session, read through a ticketing service resolved lazily
 * from the app context, and also on the user's age and on feature flags. MakePayment hands the
 * whole payment to the base class. It adds only a background refresh of the pay method models
 * after a successful VasCoin charge.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Module.Ticketing.Contracts.Payment;
using Ralranor.App.Module.Ticketing.Strategy;
using Ralranor.App.Module.Ticketing.TicketingService.Models.Shop;
using System;
using Ralranor.App.Module.Payment.LogPay;
using Ralranor.App.Module.Payment;
using Ralranor.App.Module.Payment.BaseImplementations.ApplePay;
using Ralranor.App.Module.Payment.BaseImplementations.GooglePay;
using Ralranor.App.Module.Payment.VASInvoice;
using Ralranor.App.Common.Extensions;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Definitions;
using Ralranor.App.Core.Extensions;
using Ralranor.App.Core.Logging;
using Ralranor.App.Common.Payment;
using Ralranor.App.Module.VasWebApi.WebApi;
using Ralranor.App.Module.Ticketing.Contracts.Products;
using Ralranor.App.Module.Ticketing.Contracts;
using Ralranor.App.Module.VasWebApi.Contracts.Payment;
using Ralranor.Api.Core.Extensions;

namespace Ralranor.App.Dordalio.Strategy
{
    public class DordalioPayMethodsStrategy : CommonPayMethodsStrategy
    {
        private readonly IAppContext _app;
        private readonly ITimeService _timeService;
        private readonly IFeatureFlags _featureFlags;
        private readonly IPaymentHelper _paymentHelper;
        private readonly ILogPayPaymentProvider _logPayPaymentProvider;
        private readonly IBraintreePaymentProvider _braintreePaymentProvider;
        private readonly IPaymentProvider _vasInvoicePaymentProvider;
        /// <summary>
        /// Cached service instance; it stays null until TicketingService is first read.
        /// </summary>
        private Module.Ticketing.Contracts.ITicketingService _ticketingService;

        private Module.Ticketing.Contracts.ITicketingService TicketingService
        {
            get
            {
                // Resolved from the app context on first access and reused afterwards; if Resolve
                // yields null, the ?? makes the next read try again.
                return _ticketingService ??
                       (_ticketingService =
                            _app.Resolve<Module.Ticketing.Contracts.ITicketingService>());
            }
        }

        /// <summary>
        /// Google Pay, Apple Pay and the sixth base argument are passed as null, so the base class
        /// gets only the LogPay, Braintree and VAS invoice providers, with PayPalPspType.LogPay as
        /// its PayPal PSP type.
        /// </summary>
        public DordalioPayMethodsStrategy(IAppContext app, ILogPayPaymentProvider logpayPaymentProvider,
                                    IBraintreePaymentProvider braintreePaymentProvider, IVASInvoicePaymentProvider vasInvoicePaymentProvider,
                                    ITimeService timeService, IFeatureFlags featureFlags, IPaymentHelper paymentHelper)
                                        : base(
                                             (IGooglePayPaymentProvider)null,
                                             logpayPaymentProvider,
                                             braintreePaymentProvider,
                                             (IApplePayPaymentProvider)null,
                                             vasInvoicePaymentProvider, 
                                             null,
                                             PayPalPspType.LogPay)
        {
            _app = app;
            _timeService = timeService;
            _featureFlags = featureFlags;
            _paymentHelper = paymentHelper;
            // The same providers are also kept in this class's own fields, because
            // GetAvailablePayMethodTypesAndModesForPayment builds its mappings from these fields.
            _logPayPaymentProvider = logpayPaymentProvider;
            _braintreePaymentProvider = braintreePaymentProvider;
            _vasInvoicePaymentProvider = vasInvoicePaymentProvider;
        }

        #region CommonPayMethodsStrategy

        public override Task<IEnumerable<PayMethodMapping>> GetAvailablePayMethodTypesAndModesForPayment()
        {
            var results = new List<PayMethodMapping>();
            // A missing session counts as not pseudonymous, so the age check and the
            // non-pseudonymous additions below still apply.
            var isPseudonymous = (TicketingService?.Session != null) && TicketingService.Session.IsPseudonymous;
            // Null when the service, session, user or birth date is missing, and a null value
            // rules out the under-18 branch.
            var birthday = TicketingService?.Session?.User?.BirthDate;

            // All five conditions must hold. Example: a birth date giving age 17 with HasPrepaid
            // on yields one WtaSchoolCard entry; age 18, an unknown birth date, a pseudonymous
            // session, a null LogPay provider or HasPrepaid off all fall through to the full list.
            if (!isPseudonymous && birthday.HasValue && birthday.Value.CalculateAge(_timeService) < 18 && _logPayPaymentProvider != null && _featureFlags.HasPrepaid)
            {
                results.Add(new PayMethodMapping(PayMethodType.WtaSchoolCard, PayMethodMode.SEPA, _logPayPaymentProvider));
            }
            else
            {
                // Replaces the empty list with four LogPay methods in SEPA mode; these four are
                // added whether or not _logPayPaymentProvider is null.
                results = new List<PayMethodMapping> {
                    new PayMethodMapping(PayMethodType.Sepa, PayMethodMode.SEPA, _logPayPaymentProvider),
                    new PayMethodMapping(PayMethodType.LOGPAY_CREDIT_CARD, PayMethodMode.SEPA, _logPayPaymentProvider),
                    new PayMethodMapping(PayMethodType.EPS, PayMethodMode.SEPA, _logPayPaymentProvider),
                    new PayMethodMapping(PayMethodType.SepaSecure, PayMethodMode.SEPA, _logPayPaymentProvider)
                };

                // PayPal appears only when the Braintree provider exists and the flag is on, but
                // the mapping itself carries the LogPay provider.
                if (_braintreePaymentProvider != null && _featureFlags.HasPayPal)
                {
                    results.Add(new PayMethodMapping(PayMethodType.PayPal, PayMethodMode.SEPA, _logPayPaymentProvider));
                }

                if (_vasInvoicePaymentProvider != null)
                {
                    // This is the only entry in OpenInvoice mode and the only one bound to the
                    // invoice provider.
                    results.Add(new PayMethodMapping(PayMethodType.VasInvoice, PayMethodMode.OpenInvoice, _vasInvoicePaymentProvider));
                }

                // Pseudonymous sessions end with four to six entries; all other sessions get these
                // two more, so six to eight in total.
                if (!isPseudonymous)
                {
                    results.Add(new PayMethodMapping(PayMethodType.VasCoin, PayMethodMode.SEPA, _logPayPaymentProvider));
                    results.Add(new PayMethodMapping(PayMethodType.WtaSchoolCard, PayMethodMode.SEPA, _logPayPaymentProvider));
                }
            }


            // Nothing in this method awaits, so the list is wrapped in an already completed task.
            return Task.FromResult<IEnumerable<PayMethodMapping>>(results);
        }
        #endregion

        #region MakePayment

        public override async Task<IPayResult> MakePayment(Module.VasWebApi.Models.ProductSearch.Order order,
                                                          IWebApiPayMethod payMethod,
                                                           bool doNotCreateTicketOnPurchase = false,
                                                           IAuthentication auth = null,
                                                           CancellationToken ct = new CancellationToken(),
                                                           object paymentData = null,
                                                           IEntitlementReference referenceData = null,
                                                           EndpointStatistics endpointStatistic = null)
        {
            // The base class does all the payment work; a null or unsuccessful result is returned
            // unchanged.
            var result = await base.MakePayment(order, payMethod, doNotCreateTicketOnPurchase, auth, ct, paymentData, referenceData, endpointStatistic);

            if (result != null && result.Success)
            {
                if (payMethod.ChargeCardType == ChargeCardTypeEnum.VasCoin)
                {
                    // After a successful VasCoin charge the pay method models are reloaded, and
                    // the returned task is not awaited, so the caller gets the result before the
                    // reload finishes.
                    _paymentHelper.GetPayMethodModelsAsync().DoNotWait();
                }
            }

            return result;
        }

        #endregion
    }
}
