// Stand-in for the ticket-shop web API's pay-method routes (Braintree client tokens and registrations, LogPay registrations, prepaid top-up and credit) and for the outside payment service's pages, where nothing is registered or paid.
using System;
using System.Linq;
using Microsoft.AspNetCore.Http;
using Ralranor.App.Module.VasWebApi;
using Ralranor.App.Module.VasWebApi.Models.Braintree;
using Ralranor.App.Module.VasWebApi.Models.LogPay;
using Ralranor.App.Module.VasWebApi.Models.Shop;

namespace VasServer
{
    internal sealed partial class Api
    {
        // The backend's numbers of BraintreeErrors and LogPayErrors.
        private const int BraintreeCreatePayMethodFailed = 26;
        private const int LogPayTopUpPrepaidPayMethodNotFound = 31;
        private const int LogPayPrepaidPaymethodNotFoundInAccount = 33;
        private const int LogPayRegisterPayMethodRejected = 42;
        private const int LogPayCompletePayMethodRegistrationFailed = 43;

        private static ApiError LogPayFault(int code, string message) => Bad(VasWebApiErrorCodeType.LogPay, code, message);

        /// <summary>
        /// The outside payment service's page for a registration or a top-up: the customer
        /// completes nothing there, so it sends them back to the shop's cancel address.
        /// </summary>
        public static IResult PaymentPage(string back) =>
            Uri.TryCreate(back, UriKind.Absolute, out var address) ? Results.Redirect(address.AbsoluteUri) : Results.BadRequest();

        private void AddPayMethods()
        {
            // A client token lets the payment SDK start; a guest check-out asks for one before
            // any account exists.
            _routes["Payments/Braintree/ClientToken"] = _ => new ClientTokenResponseModel { ClientToken = NewClientToken() };
            _routes["Payments/Braintree/FullAccountClientToken"] = call =>
            {
                _ = call.User;
                return new ClientTokenResponseModel { ClientToken = NewClientToken() };
            };

            // The payment service confirms no nonce of its SDK, so no PayPal account is vaulted.
            foreach (var path in new[] { "Payments/Braintree/RegisterPayMethod", "Payments/LogPay/RegisterPayMethodPayPal" })
            {
                _routes[path] = call =>
                {
                    _ = call.User;
                    call.Body<BraintreeRegisterPayMethodModel>();
                    throw Bad(VasWebApiErrorCodeType.Braintree, BraintreeCreatePayMethodFailed, "The payment service did not confirm the pay method.");
                };
            }

            _routes["Payments/LogPay/RegisterPayMethod"] = call =>
            {
                _ = call.User;
                call.Body<LogpayRegisterPaymethodRequest>();
                throw LogPayFault(LogPayRegisterPayMethodRejected, "The payment service did not confirm the pay method.");
            };
            _routes["Payments/LogPay/RegisterPayMethodLogPayDirect"] = call =>
            {
                _ = call.User;
                call.Body<RegisterPayMethodLogPayDirectRequest>();
                throw LogPayFault(LogPayRegisterPayMethodRejected, "The payment service did not confirm the pay method.");
            };

            // A registration starts on the payment service's page, which returns to the cancel
            // address; completing one therefore finds nothing confirmed.
            _routes["Payments/LogPay/CreditCardStartRegistration"] = call =>
            {
                var request = call.Body<LogPayStartRegistrationRequest>();
                return StartRegistration(call, new LogPayStartRegistrationResponse(), request.CancelUrl ?? request.ErrorUrl);
            };
            _routes["Payments/LogPay/StartPayMethodRegistration"] = call =>
            {
                var request = call.Body<LogPayStartPayMethodRegistrationRequest>();
                return StartRegistration(call, new LogPayStartRegistrationResponse(), request.CancelUrl ?? request.ErrorUrl);
            };
            _routes["Payments/LogPay/PrepaidStartRegistration"] = call =>
            {
                var request = call.Body<LogPayStartRegistrationRequest>();
                return StartRegistration(call, new PrepaidStartRegistrationResponse { RegistrationToken = Guid.NewGuid().ToString("N") },
                    request.CancelUrl ?? request.ErrorUrl);
            };
            foreach (var path in new[] { "Payments/LogPay/CreditCardCompleteRegistration", "Payments/LogPay/PrepaidCompleteRegistration", "Payments/LogPay/CompletePayMethodRegistration" })
            {
                _routes[path] = call =>
                {
                    _ = call.User;
                    throw LogPayFault(LogPayCompletePayMethodRegistrationFailed, "The payment service has not confirmed the registration.");
                };
            }

            // Nothing is ever topped up: the top-up page returns to the cancel address and the
            // balance stays 0.
            _routes["Payments/LogPay/PrepaidTopUp"] = call =>
            {
                var request = call.Body<PrepaidTopUpRequest>();
                PrepaidPayMethod(call, request.PayMethodId, LogPayTopUpPrepaidPayMethodNotFound);
                return new PrepaidTopUpResponse { TopUpUrl = PaymentPageUrl(call, request.CancelUrl) };
            };
            _routes["Payments/LogPay/PrepaidCreditQuery"] = call =>
            {
                PrepaidPayMethod(call, call.Body<PrepaidCreditQueryRequest>().PayMethodId, LogPayPrepaidPaymethodNotFoundInAccount);
                return new PrepaidCreditQueryResponse { Credit = 0m, Currency = "EUR" };
            };
        }

        private static string NewClientToken() =>
            Convert.ToBase64String(Guid.NewGuid().ToByteArray().Concat(Guid.NewGuid().ToByteArray()).ToArray());

        private static T StartRegistration<T>(Call call, T response, string back) where T : LogPayStartRegistrationResponse
        {
            _ = call.User;
            response.LogpayCustomerId = "LP" + Guid.NewGuid().ToString("N").Substring(0, 12);
            response.InitialRegistrationUrl = PaymentPageUrl(call, back);
            return response;
        }

        private static string PaymentPageUrl(Call call, string back) =>
            call.Server + "/payment/page?back=" + Uri.EscapeDataString(back ?? "");

        private static void PrepaidPayMethod(Call call, string payMethodId, int notFound)
        {
            if (!call.User.PayMethods.Any(p => p.Ident == payMethodId))
            {
                throw LogPayFault(notFound, $"No prepaid pay method {payMethodId}.");
            }
        }
    }
}
