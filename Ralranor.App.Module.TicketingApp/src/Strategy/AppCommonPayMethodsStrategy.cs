/*
 * Abstract app-level pay-methods strategy that passes the optional payment providers and the
 * PayPal type to the base strategy and keeps a settings helper. Payments and reservations both
 * build a PaymentProviderPayModel from the order and ask the settings helper whether to send an
 * invoice. They then hand the model and the remaining arguments to the base
 * MakePaymentOrReservation.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Core.Definitions;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Module.GenericPaymentProvider;
using Ralranor.App.Module.Payment;
using Ralranor.App.Module.Payment.BaseImplementations.ApplePay;
using Ralranor.App.Module.Payment.BaseImplementations.GooglePay;
using Ralranor.App.Module.Payment.LogPay;
using Ralranor.App.Module.Payment.VASInvoice;
using Ralranor.App.Module.Payment.Klarna;
using Ralranor.App.Module.Ticketing.Contracts;
using Ralranor.App.Module.Ticketing.Contracts.Products;
using Ralranor.App.Module.Ticketing.Strategy;
using Ralranor.App.Module.Ticketing.TicketingService.Strategy.PayMethods;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.Contracts.Payment;
using Ralranor.App.Module.VasWebApi.Models.Account;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using Ralranor.App.Module.VasWebApi.WebApi;

namespace Ralranor.App.Module.TicketingApp.Strategy
{
    public abstract class AppCommonPayMethodsStrategy : CommonPayMethodsStrategy, IPayMethodsStrategy
    {
        /// <summary>
        /// Required: MakePayment and MakeReservation both call it without a null check.
        /// </summary>
        protected ISettingsHelperApp SettingsHelper { get;  }

        public AppCommonPayMethodsStrategy(ISettingsHelperApp settingsHelper,
            IGooglePayPaymentProvider googlePay = null,
            ILogPayPaymentProvider logPay = null,
            IBraintreePaymentProvider braintree = null,
            IApplePayPaymentProvider applePay = null,
            IVASInvoicePaymentProvider vasInvoice = null,
            IKlarnaPaymentProvider klarna = null,
            PayPalPspType payPalPspType = PayPalPspType.None) : base(
            googlePay, logPay, braintree, applePay, vasInvoice, klarna, payPalPspType)
        {
            SettingsHelper = settingsHelper;
        }

        /// <summary>
        /// order must be non-null, since its product count is read while the model is built.
        /// </summary>
        public override async Task<IPayResult> MakePayment(Order order, IWebApiPayMethod payMethod,
            bool doNotCreateTicketOnPurchase = false,
            IAuthentication auth = null, CancellationToken ct = default(CancellationToken), object paymentData = null, 
            IEntitlementReference referenceData = null, EndpointStatistics endpointStatistic = null)
        {
            // MultipleProducts is true only for more than one product: 2 gives true, while 1 or 0
            // gives false. Ct in the model is the default token; the caller's ct travels
            // separately as an argument.
            var request = new PaymentProviderPayModel
            {
                PayMethod = payMethod,
                Order = order,
                MultipleProducts = order.NumberOfProducts > 1,
                DoNotCreateTicketOnPurchase = doNotCreateTicketOnPurchase,
                Ct = default(CancellationToken),
                PaymentData = paymentData,
                SendInvoice = await SettingsHelper.ShouldSendInvoice(order)
            };

            // auth, referenceData and endpointStatistic are not set on the model; they reach the
            // provider only through this call.
            return await MakePaymentOrReservation(order, payMethod, request, auth, ct, paymentData, referenceData,
                endpointStatistic);
        }

        /// <summary>
        /// Builds the same model as MakePayment; the only difference is the trailing true passed to
        /// MakePaymentOrReservation.
        /// </summary>
        public override async Task<IPayResult> MakeReservation(Order order, IWebApiPayMethod payMethod,
            bool doNotCreateTicketOnPurchase = false,
            IAuthentication auth = null, CancellationToken ct = default(CancellationToken), object paymentData = null, 
            IEntitlementReference referenceData = null, EndpointStatistics endpointStatistic = null)
        {
            var request = new PaymentProviderPayModel
            {
                PayMethod = payMethod,
                Order = order,
                MultipleProducts = order.NumberOfProducts > 1,
                DoNotCreateTicketOnPurchase = doNotCreateTicketOnPurchase,
                Ct = default(CancellationToken),
                PaymentData = paymentData,
                SendInvoice = await SettingsHelper.ShouldSendInvoice(order)
            };

            return await MakePaymentOrReservation(order, payMethod, request, auth, ct, paymentData, referenceData,
                endpointStatistic, true);
        }
    }
}
