using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ralranor.App.Core;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Definitions;
using Ralranor.App.Core.Extensions;
using Ralranor.App.Module.Payment;
using Ralranor.App.Module.Payment.BaseImplementations.ApplePay;
using Ralranor.App.Module.Payment.BaseImplementations.GooglePay;
using Ralranor.App.Module.Payment.Klarna;
using Ralranor.App.Module.Payment.LogPay;
using Ralranor.App.Module.Payment.Models;
using Ralranor.App.Module.Payment.VASInvoice;
using Ralranor.App.Module.Ticketing.Contracts;
using Ralranor.App.Module.Ticketing.Contracts.Common;
using Ralranor.App.Module.Ticketing.Contracts.Payment;
using Ralranor.App.Module.Ticketing.Contracts.Products;
using Ralranor.App.Module.Ticketing.TicketingService.Models.Shop;
using Ralranor.App.Module.Ticketing.TicketingService.Strategy.PayMethods;
using Ralranor.App.Module.Ticketing.TicketingService.Utilities;
using Ralranor.App.Module.VasWebApi.Contracts.Payment;
using Ralranor.App.Module.VasWebApi.Models.LogPay;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using IPayMethod = Ralranor.App.Module.Ticketing.Contracts.Payment.IPayMethod;
using WebApiAuthentication = Ralranor.App.Module.VasWebApi.WebApi.IAuthentication;
using Order = Ralranor.App.Module.VasWebApi.Models.ProductSearch.Order;

namespace Ralranor.App.Module.Ticketing.Strategy
{
    /// <summary>
    /// Pay method strategy shared by the apps: a subclass names the pay methods it offers, this
    /// class hands payment, reservation and registration to the provider for the pay method.
    /// Providers not passed in stay null.
    /// </summary>
    public abstract class CommonPayMethodsStrategy : IPayMethodsStrategy
    {
        protected IGooglePayPaymentProvider GooglePay { get; }
        protected ILogPayPaymentProvider LogPay { get; }
        protected IBraintreePaymentProvider Braintree { get; }
        protected IApplePayPaymentProvider ApplePay { get; }
        protected IVASInvoicePaymentProvider VasInvoice { get; }
        protected IKlarnaPaymentProvider Klarna { get; }
        protected PayPalPspType PayPalPspType { get; }

        protected CommonPayMethodsStrategy(IGooglePayPaymentProvider googlePay = null,
            ILogPayPaymentProvider logPay = null,
            IBraintreePaymentProvider braintree = null,
            IApplePayPaymentProvider applePay = null,
            IVASInvoicePaymentProvider vasInvoice = null,
            IKlarnaPaymentProvider klarna = null,
            PayPalPspType payPalPspType = PayPalPspType.None)
        {
            GooglePay = googlePay;
            LogPay = logPay;
            Braintree = braintree;
            ApplePay = applePay;
            VasInvoice = vasInvoice;
            Klarna = klarna;
            PayPalPspType = payPalPspType;
        }

        public abstract Task<IEnumerable<PayMethodMapping>> GetAvailablePayMethodTypesAndModesForPayment();

        /// <summary>
        /// Unless a subclass says otherwise, the methods that can be created are those that can pay.
        /// </summary>
        public virtual Task<IEnumerable<PayMethodMapping>> GetAvailablePayMethodTypesAndModesForCreation()
        {
            return GetAvailablePayMethodTypesAndModesForPayment();
        }

        public virtual Task<IPayResult> MakePayment(Order order, IWebApiPayMethod payMethod,
            bool doNotCreateTicketOnPurchase = false,
            WebApiAuthentication auth = null, CancellationToken ct = default, object paymentData = null,
            IEntitlementReference referenceData = null, EndpointStatistics endpointStatistic = null)
        {
            return MakePaymentOrReservation(order, payMethod, CreatePayModel(order, payMethod, doNotCreateTicketOnPurchase, paymentData),
                auth, ct, paymentData, referenceData, endpointStatistic);
        }

        public virtual Task<IPayResult> MakeReservation(Order order, IWebApiPayMethod payMethod,
            bool doNotCreateTicketOnPurchase = false,
            WebApiAuthentication auth = null, CancellationToken ct = default, object paymentData = null,
            IEntitlementReference referenceData = null, EndpointStatistics endpointStatistic = null)
        {
            return MakePaymentOrReservation(order, payMethod, CreatePayModel(order, payMethod, doNotCreateTicketOnPurchase, paymentData),
                auth, ct, paymentData, referenceData, endpointStatistic, true);
        }

        /// <summary>
        /// Completes the model with the call's authentication, reference data and statistics and
        /// lets the provider for the pay method pay or reserve. Without a provider the result is a
        /// failed payment with MissingPaymethodInApp.
        /// </summary>
        protected async Task<IPayResult> MakePaymentOrReservation(Order order, IWebApiPayMethod payMethod,
            IPaymentProviderPayModel request, WebApiAuthentication auth, CancellationToken ct, object paymentData,
            IEntitlementReference referenceData, EndpointStatistics endpointStatistic, bool reservation = false)
        {
            var provider = GetPaymentProvider(payMethod);
            if (provider == null)
            {
                return PaymentProviderResult.CreateError(null, "No payment provider for this pay method.", null, null,
                    PayError.MissingPaymethodInApp);
            }

            request.Order = order;
            request.PayMethod = payMethod;
            request.Auth = auth;
            request.PaymentData = paymentData;
            request.ReferenceData = referenceData;
            request.EndpointStatistic = endpointStatistic;
            if (ct.CanBeCanceled)
            {
                request.Ct = ct;
            }

            return reservation ? await provider.Reserve(request) : await provider.Pay(request);
        }

        /// <summary>
        /// Picks the provider by the card type of the pay method; PayPal goes to LogPay only when
        /// PayPalPspType says so, invoices go to the invoice provider, everything else to LogPay.
        /// </summary>
        protected virtual IPaymentProvider GetPaymentProvider(IWebApiPayMethod payMethod)
        {
            switch (payMethod?.ChargeCardType)
            {
                case ChargeCardTypeEnum.GooglePay:
                    return GooglePay;
                case ChargeCardTypeEnum.ApplePay:
                    return ApplePay;
                case ChargeCardTypeEnum.Klarna:
                    return Klarna;
                case ChargeCardTypeEnum.PayPal:
                case ChargeCardTypeEnum.PayPalReferenceTransaction:
                    return PayPalPspType == PayPalPspType.LogPay ? (IPaymentProvider) LogPay : Braintree;
            }

            if (payMethod?.PayMethodMode == PayMethodModeEnum.Invoice)
            {
                return VasInvoice;
            }

            return LogPay;
        }

        /// <summary>
        /// Registers a pay method with the provider mapped to the requested type (the screens ask
        /// for their own modes). A type the strategy does not offer gives IllegalType.
        /// </summary>
        public virtual async Task<(IPayMethod, ICreatePayMethodError, CommonError)> CreatePayMethod(
            IPayMethodCreationParameters creationParameters, IAuthentication auth = null)
        {
            var mappings = await GetAvailablePayMethodTypesAndModesForCreation();
            var mapping = mappings?.FirstOrDefault(m => m.PayMethodType == creationParameters?.Type);
            if (mapping?.PaymentProvider == null)
            {
                return (null, new CreatePayMethodError {Error = CreatePayMethodErrors.IllegalType}, CommonError.NoError);
            }

            var result = await mapping.PaymentProvider.RegisterPayMethod(CreatePayMethodParameters(mapping.PaymentProvider, creationParameters), auth);
            if (result == null || !result.Success)
            {
                // A provider that names its message by a text key (LogPay) gets its text here, as the
                // screens show the message as it is.
                var message = result?.ErrorMessage ?? CoreApp.Resolve<IResourcesCacheService>()?.GetResString((result as RegisterPayMethodResult)?.ErrorMessageCode);
                return (null, new CreatePayMethodError {Error = CreatePayMethodErrors.Declined, Message = message}, CommonError.NoError);
            }

            return (result.PayMethod != null ? WebApiModelsToTicketingServiceModelsConverter.ConvertPayMethod(result.PayMethod) : null, null, CommonError.NoError);
        }

        /// <summary>
        /// The provider's own parameters for the screen's creation parameters: LogPay and Braintree
        /// build theirs, Google Pay and Apple Pay take the holder's name.
        /// </summary>
        protected virtual PayMethodParameters CreatePayMethodParameters(IPaymentProvider provider, IPayMethodCreationParameters creationParameters)
        {
            var logPay = provider as ILogPayPayMethodParameterCreator;
            switch (creationParameters)
            {
                case PrepaidCreationParameters _ when logPay != null:
                    return logPay.CreatePrePaidParameter(creationParameters);
                case AmazonPayCreationParameters _ when logPay != null:
                    return logPay.CreateAmazonPayParameter(creationParameters);
                case CreditCardCreationParameters _ when logPay != null:
                    return logPay.CreateCreditCardWebViewParameter(creationParameters);
                case SepaCreationParameters _ when logPay != null:
                    return logPay.CreateSepaWebViewParameter(creationParameters);
                case PayPalCreationParameters payPal when provider is IBraintreePaymentProvider braintree:
                    return payPal.Type == PayMethodType.PayPal_ExpressCheckoutSingePay
                        ? braintree.CreatePayPalOneTimeParameters(creationParameters)
                        : braintree.CreatePayPalFuturePaymentsParameters(creationParameters);
                case GooglePayCreationParameters googlePay:
                    return new GooglePayPayMethodParameters { FirstName = googlePay.FirstName, LastName = googlePay.LastName };
                case ApplePayCreationParameters applePay:
                    return new ApplePayPayMethodParameter { FirstName = applePay.FirstName, LastName = applePay.LastName };
                default:
                    return creationParameters as PayMethodParameters;
            }
        }

        /// <summary>
        /// SEPA is registered through LogPay, so LogPay builds the request.
        /// </summary>
        public virtual LogPayStartPayMethodRegistrationRequest GetSepaStartRegistrationModel(LogPaySepaStartRegistrationRequest request)
        {
            return LogPay.GetSepaStartRegistrationModel(request);
        }

        private static IPaymentProviderPayModel CreatePayModel(Order order, IWebApiPayMethod payMethod, bool doNotCreateTicketOnPurchase, object paymentData)
        {
            return new PaymentProviderPayModel
            {
                PayMethod = payMethod,
                Order = order,
                MultipleProducts = order?.NumberOfProducts > 1,
                DoNotCreateTicketOnPurchase = doNotCreateTicketOnPurchase,
                PaymentData = paymentData
            };
        }
    }
}
