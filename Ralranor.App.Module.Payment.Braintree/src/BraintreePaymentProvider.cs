/*
 * Drives Braintree and PayPal payments against the backend web API. Subclasses build the platform
 * requests through two abstract hooks, and this class sends those requests and turns each response
 * into a result object. Registration ends in HandleRegisterPayMethodResponse, and guest checkout
 * is split into a collecting call and a registering call. Pay and Reserve share PayOrReserve,
 * which maps backend, network and PayPal errors to BraintreePayResult. Exceptions are logged and
 * turned into an unknown-error result instead of propagating.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Ralranor.App.Core.Definitions;
using Ralranor.App.Core.Logging;
using Ralranor.App.Module.Payment.Braintree.PayMethods;
using Ralranor.App.Module.Ticketing.Contracts.Payment;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.Contracts.Payment;
using Ralranor.App.Module.VasWebApi.Models.Payment;
using Ralranor.App.Module.VasWebApi.Models.Shop;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Module.VasWebApi;
using Ralranor.App.Module.VasWebApi.WebApi;


namespace Ralranor.App.Module.Payment.Braintree
{
  public abstract class BraintreePaymentProvider : IBraintreePaymentProvider
  {
    public PaymentProviderIdentifier Identifier { get; } = PaymentProviderIdentifier.Braintree;

    protected readonly IAppLog Logger;
    protected readonly IVasWebApi WebApi;

    protected BraintreePaymentProvider(IVasWebApi webApi, IAppLog logger, BraintreePaymentsConfig config)
    {
      Config = config;
      WebApi = webApi;
      Logger = logger;
    }

    protected BraintreePaymentsConfig Config { get; }

    /// <summary>
    /// Returns either a pay order, or a null pay order with guestCheckoutError explaining why; both
    /// may be null, which PayOrReserve reports as an unknown error.
    /// </summary>
    protected abstract Task<(PayOrderBraintree payOrder, PayPalPayOrderError? guestCheckoutError)> OnCreatePayOrderRequest(IWebApiPayMethod payMethod, long orderNumber, decimal amount, CancellationToken ct);
    /// <summary>
    /// A null result means registration cannot proceed; both GuestCheckoutStart and
    /// RegisterPayMethod treat null as an error.
    /// </summary>
    protected abstract Task<BraintreeRegisterPayMethodModel> OnCreateRegistrationRequest(PayMethodParameters parameters, CancellationToken ct);

    /// <summary>
    /// Runs the same registration hook as RegisterPayMethod but makes no backend call; it only
    /// copies the data into a BraintreeGuestCheckoutRegisterPayMethodInfo for a later
    /// GuestCheckoutFinish.
    /// </summary>
    public async Task<IGuestCheckOutPayMethodResult> GuestCheckoutStart(PayMethodParameters parameters, CancellationToken ct = default(CancellationToken))
    {
      var paypalGuestCheckoutRequest = await OnCreateRegistrationRequest(parameters, ct);

      if (paypalGuestCheckoutRequest != null)
      {
        var registerData = new BraintreeGuestCheckoutRegisterPayMethodInfo()
        {
          Info = paypalGuestCheckoutRequest.Info,
          Email = paypalGuestCheckoutRequest.ExternalCustomerEmail,
          FirstName = paypalGuestCheckoutRequest.Firstname,
          LastName = paypalGuestCheckoutRequest.Lastname,
          PayMethodNonce = paypalGuestCheckoutRequest.ExternalPaymentMethodNonce,
          Type = paypalGuestCheckoutRequest.ChargeCardType,
          BillingAddress = paypalGuestCheckoutRequest.BillingAddress,
        };

        return GuestCheckOutPayMethodResult.Create(registerData);
      }

      return GuestCheckOutPayMethodResult.CreateError(GuestCheckOutError.NoPaymentMethodParams);
    }

    /// <summary>
    /// Order matters: success first, then timeout, then network exception, then a backend Error,
    /// and finally a generic failure.
    /// </summary>
    private IRegisterPayMethodResult HandleRegisterPayMethodResponse(WebApiResponse<VasWebApiPayMethod, VasWebApiError> registerPayMethodResponse)
    {
      if (registerPayMethodResponse.Success)
        return RegisterPayMethodResult.Create(registerPayMethodResponse.Content);
      // A response that failed with an exception carries no Error, so message and code may be null.
      if (HttpUrlTools.IsTimeoutError(registerPayMethodResponse))
        return RegisterPayMethodResult.CreateError(RegisterPayMethodError.TimeOut, registerPayMethodResponse.Error?.Message, null, registerPayMethodResponse.Error?.Code);
      // The exact type is compared, so a subclass of HttpRequestException is not treated as
      // connection loss and falls through to the Error check.
      if (registerPayMethodResponse.Exception?.GetType() == typeof(System.Net.Http.HttpRequestException))
        return RegisterPayMethodResult.CreateError(RegisterPayMethodError.ConnectionLoss, registerPayMethodResponse.Error?.Message, null, registerPayMethodResponse.Error?.Code);

      // handle errors send by the backend
      if (registerPayMethodResponse.Error != null)
      {
        return RegisterPayMethodResult.CreateError(RegisterPayMethodError.UnknownError, registerPayMethodResponse.Error.Message, null, registerPayMethodResponse.Error.Code);
      }

      // Reached when the call failed with no Error and no timeout or connection exception, so no
      // message or code is available.
      return RegisterPayMethodResult.CreateError(RegisterPayMethodError.UnknownError, "", null);
    }

    /// <summary>
    /// Sends the data collected by GuestCheckoutStart to RegisterPayMethodBraintree without
    /// authentication; only the name, email, card type, nonce and Info fields are carried over.
    /// </summary>
    public async Task<IRegisterPayMethodResult> GuestCheckoutFinish(IGuestCheckoutRegisterPayMethodInfo payMethodParams, CancellationToken ct = default(CancellationToken))
    {
      try
      {
        if (payMethodParams != null)
        {
          // Null input, or any other implementation of the interface, skips the call and ends in
          // the unknown error below.
          var paypalGuestCheckoutRequest = payMethodParams as BraintreeGuestCheckoutRegisterPayMethodInfo;
          if (paypalGuestCheckoutRequest != null)
          {
            var registerPayMethod = new BraintreeRegisterPayMethodModel
            {
              // Login or create
              ExternalCustomerEmail = paypalGuestCheckoutRequest.Email,
              Lastname = paypalGuestCheckoutRequest.LastName,
              Firstname = paypalGuestCheckoutRequest.FirstName,
              // pay method
              ChargeCardType = paypalGuestCheckoutRequest.Type,
              ExternalPaymentMethodNonce = paypalGuestCheckoutRequest.PayMethodNonce,
              Info = paypalGuestCheckoutRequest.Info
            };

            var registerPayMethodResponse = await WebApi.RegisterPayMethodBraintree(registerPayMethod, ct: ct);
            return HandleRegisterPayMethodResponse(registerPayMethodResponse);
          }
        }
      }
      catch (Exception e)
      {
        Logger?.Ex(e);
      }

      return RegisterPayMethodResult.CreateError(RegisterPayMethodError.UnknownError, "", null);
    }

    /// <summary>
    /// Returns null by default. When a LogPay PayPal registration lacks street or city, a null here
    /// makes that registration fail, so subclasses override it to supply an address.
    /// </summary>
    protected virtual Task<PayMethodBillingAddress> GetBillingAddress()
    {
      return Task.FromResult<PayMethodBillingAddress>(null);
    }

    /// <summary>
    /// Unlike guest checkout, this passes auth to the backend and can route PayPal to a separate
    /// LogPay endpoint.
    /// </summary>
    public async Task<IRegisterPayMethodResult> RegisterPayMethod(PayMethodParameters parameters, IAuthentication auth = null, CancellationToken ct = default(CancellationToken))
    {
      try
      {
        var registrationData = await OnCreateRegistrationRequest(parameters, ct);

        if (registrationData != null)
        {
          WebApiResponse<VasWebApiPayMethod, VasWebApiError> registerPayMethodResponse = null;

          // Only the two PayPal parameter types can take the LogPay route; every other type always
          // goes to RegisterPayMethodBraintree.
          if (parameters is PayPalFuturePaymentPayMethodParameters || parameters is PayPalSinglePaymentPayMethodParameters)
          {
            if (Config.PayPalPspType == PayPalPspType.LogPay)
            {
              // A missing street or city replaces the whole billing address with the one from
              // GetBillingAddress, not just the missing fields.
              if (string.IsNullOrEmpty(registrationData.BillingAddress?.Street) || string.IsNullOrEmpty(registrationData.BillingAddress?.City))
              {
                registrationData.BillingAddress = await GetBillingAddress();

                if (registrationData.BillingAddress == null)
                  return RegisterPayMethodResult.CreateError(default(RegisterPayMethodError), "", null);
              }

              registerPayMethodResponse = await WebApi.RegisterPayMethodLogPayPayPal(registrationData, auth, ct);
            }
            else
              registerPayMethodResponse = await WebApi.RegisterPayMethodBraintree(registrationData, auth, ct);
          }
          else
            registerPayMethodResponse = await WebApi.RegisterPayMethodBraintree(registrationData, auth, ct);

          return HandleRegisterPayMethodResponse(registerPayMethodResponse);
        }
      }
      catch (Exception e)
      {
        Logger?.Ex(e);
      }

      return RegisterPayMethodResult.CreateError(RegisterPayMethodError.UnknownError, "", null);
    }

    /// <summary>
    /// Pay and Reserve take the same path; the flag is passed along but does not change the
    /// request.
    /// </summary>
    public async Task<IPayResult> Pay(IPaymentProviderPayModel payModel)
    {
      return await PayOrReserve(payModel, false);
    }

    public async Task<IPayResult> Reserve(IPaymentProviderPayModel payModel)
    {
      return await PayOrReserve(payModel, true);
    }

    /// <summary>
    /// Uses the statistics carried by the pay model; subclasses can override this to build their
    /// own.
    /// </summary>
    protected virtual EndpointStatistic CreateEndpointStatistic(IPaymentProviderPayModel payModel)
    {
      return payModel.WebApiEndpointStatistics;
    }

    protected virtual async Task<OnlineTicketRequest> CreateOnlineTicketRequest(IPaymentProviderPayModel payModel)
    {
      return await OnlineTicketRequestModelHelper.CreateOnlineTicketRequest(WebApi, payModel);
    }

    /// <summary>
    /// Null by default, which leaves SendOrderConfirmationMail unset on the request.
    /// </summary>
    protected virtual Task<bool?> HasToSendOrderConfirmation()
    {
      return Task.FromResult<bool?>(null);
    }

    /// <summary>
    /// Pays or reserves a order.
    /// </summary>
    /// <param name="payModel"></param>
    /// <param name="isReservation">not evaluated, the order is always sent by calling <see cref="WebApi"/>.PayOrderBraintree</param>
    /// <returns>Result of a payment or reservation</returns>
    private async Task<IPayResult> PayOrReserve(IPaymentProviderPayModel payModel, bool isReservation)
    {
      try
      {
        // The missing amount is thrown here and caught below, where it is logged and returned as
        // an unknown error.
        if (!payModel.Order.TotalAmount.HasValue)
          throw new ArgumentNullException(nameof(payModel.Order.TotalAmount));

        var payOrderRequest = await OnCreatePayOrderRequest(payModel.PayMethod, payModel.Order.OrderNumber, payModel.Order.TotalAmount.Value, payModel.Ct);

        if (payOrderRequest.payOrder != null)
        {
          payOrderRequest.payOrder.SendInvoice = payModel.SendInvoice;
          // These fields are set on the request object the hook returned, so they overwrite any
          // values the subclass put there.
          payOrderRequest.payOrder.SendOrderConfirmationMail = await HasToSendOrderConfirmation();
          payOrderRequest.payOrder.EndpointStatistic = CreateEndpointStatistic(payModel);
          
          // Kept on the request so the success path can return the same OnlineTicket object in the
          // result.
          payOrderRequest.payOrder.OnlineTicket = await CreateOnlineTicketRequest(payModel);

          var orderResponse = await WebApi.PayOrderBraintree(payOrderRequest.payOrder, payModel.Auth, payModel.Ct);

          if (orderResponse.Success)
            return BraintreePayResult.Create(orderResponse.Content, payOrderRequest.payOrder.OnlineTicket);

          // Timeout and connection loss carry config texts and a PayError but no BraintreeErrors
          // value.
          if (HttpUrlTools.IsTimeoutError(orderResponse))
            return BraintreePayResult.CreateError("", null, Config.TimeOutError, null, orderResponse.Exception, PayError.TimeOut);
          if (orderResponse.Exception?.GetType() == typeof(System.Net.Http.HttpRequestException))
            return BraintreePayResult.CreateError("", null, Config.ConnectionLossError, null, orderResponse.Exception, PayError.ConnectionLoss);

          if (orderResponse.Error != null)
          {
            var paypalError = orderResponse.Error.ThirdPartyErrorCode;
            var brainTreeError = orderResponse.Error.ThirdPartyErrorCodeBT;

            // Code 51 is checked before the PayPal text, so a ticket failure is reported as
            // CreateTicketFailed even if a PayPal error text is present.
            if (orderResponse.Error.Code == (int)BraintreeErrors.CreateTicketFailed)
              return BraintreePayResult.CreateError(paypalError, orderResponse.Error.Message, null, null, orderResponse.Exception, PayError.CreateTicketFailed, brainTreeError);

            ITextResource errorMessage;

            // we need that for german, we have no Braintree API error definitions so far...so we parse the raw paypal error texts
            if (!string.IsNullOrWhiteSpace(paypalError))
            {
              // Only the exact text "Declined" gets the PayPal-declined message; any other
              // non-blank PayPal text, including the processor message, gets
              // DeclinedByProcessorErrorText.
              if (paypalError.Equals("Declined", StringComparison.Ordinal))
                errorMessage = Config.DeclinedByPayPalErrorText;
              else if (paypalError.Equals("Funding Instrument In The PayPal Account Was Declined By The Processor Or Bank, Or It Can't Be Used For This Payment", StringComparison.Ordinal))
                errorMessage = Config.DeclinedByProcessorErrorText;
              else
                errorMessage = Config.DeclinedByProcessorErrorText;


              // PayPal errors pass no BraintreeErrors value and no common PayError, so CreateError
              // turns them into PayError.UnknownError.
              return BraintreePayResult.CreateError(paypalError,  null, errorMessage, null, orderResponse.Exception, null, brainTreeError);
            }

            // Success was already handled above, so this always takes the cast; for example,
            // Error.Code 16 becomes BraintreeTransactionSaleError.
            var braintreeError = orderResponse.Success ? (BraintreeErrors?)null : (BraintreeErrors)orderResponse.Error.Code;

            return BraintreePayResult.CreateError(orderResponse.Error.ThirdPartyErrorCode, null, Config.UnknownErrorText, braintreeError, orderResponse.Exception, brainTreeErrorCode: brainTreeError);
          } 

          // The request failed but carried no Error and no timeout or connection exception.
          return BraintreePayResult.CreateError("", null, Config.UnknownErrorText, BraintreeErrors.Unknown, orderResponse.Exception);
        }

        // Reached only when the hook returned no pay order; token and unknown errors share a
        // message, and a cancel gets its own.
        if (payOrderRequest.guestCheckoutError.HasValue)
        {
          switch (payOrderRequest.guestCheckoutError)
          {
            case PayPalPayOrderError.TokenError:
            case PayPalPayOrderError.UnknownError:
              return BraintreePayResult.CreateError("", null, Config.UnknownErrorText, BraintreeErrors.Unknown, null);
            case PayPalPayOrderError.UserCanceled:
              return BraintreePayResult.CreateError("", null, Config.UserCanceledPayment, BraintreeErrors.Unknown, null);
            default:
              // The aliases share values with the three named members, so only an undefined cast
              // value lands here; the throw is caught below and becomes an unknown error.
              throw new ArgumentOutOfRangeException();
          }
        }
        // No pay order and no reason given.
        return BraintreePayResult.CreateError("", null, Config.UnknownErrorText, BraintreeErrors.Unknown, null);
      }
      catch (Exception e)
      {
        Logger?.Ex(e);
      }

      // Reached only after an exception was logged.
      return BraintreePayResult.CreateError("", null, Config.UnknownErrorText, BraintreeErrors.Unknown, null);
    }

    /// <summary>
    /// The creation parameters are ignored; a fresh parameter object is returned on each call.
    /// </summary>
    public PayMethodParameters CreatePayPalOneTimeParameters(IPayMethodCreationParameters creationParameters)
    {
      return new PayPalSinglePaymentPayMethodParameters();
    }

    public PayMethodParameters CreatePayPalFuturePaymentsParameters(IPayMethodCreationParameters creationParameters)
    {
      return new PayPalFuturePaymentPayMethodParameters();
    }
  }
}
