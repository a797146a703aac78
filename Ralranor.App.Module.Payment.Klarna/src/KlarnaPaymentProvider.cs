/*
 * Pays Klarna orders through the web API and turns failures into payment results. Pay builds a
 * PayOrderRequest from overridable hooks, sends it with CommonPayOrder, and on success wraps the
 * returned order with the request's online ticket. On failure, HandlePayError maps timeouts,
 * connection losses and server error codes to error results that carry configured texts.
 * Registration goes to a web view hook that subclasses replace, and reservation is not supported.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Ralranor.App.Core.Logging;
using Ralranor.App.Module.Payment.Models;
using Ralranor.App.Module.VasWebApi;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.Models.Payment;
using Ralranor.App.Module.VasWebApi.Models.Shop;
using Ralranor.App.Module.VasWebApi.WebApi;

namespace Ralranor.App.Module.Payment.Klarna
{
	public class KlarnaPaymentProvider : IKlarnaPaymentProvider
	{
		// Fields
		protected readonly IVasWebApi _webApi;
		protected readonly KlarnaConfiguration _textConfig;
		protected readonly IAppLog _appLog;

		protected List<PaymethodType> _supportedPaymentMethodTypes;

		public PaymentProviderIdentifier Identifier => PaymentProviderIdentifier.Klarna;

		public KlarnaPaymentProvider(IAppLog appLog, KlarnaConfiguration textConfig, IVasWebApi webApi)
		{
			_webApi = webApi;
			_textConfig = textConfig;
			_appLog = appLog;

			_supportedPaymentMethodTypes = new List<PaymethodType>
			{
				PaymethodType.Klarna
			};
		}

		/// <summary>
		/// Returns the statistics already on the pay model unchanged; subclasses can override this
		/// to build their own.
		/// </summary>
		protected virtual EndpointStatistic CreateEndpointStatistic(IPaymentProviderPayModel payModel)
		{
			return payModel.WebApiEndpointStatistics;
		}

		protected virtual async Task<OnlineTicketRequest> CreateOnlineTicketRequest(IPaymentProviderPayModel payModel)
		{
			return await OnlineTicketRequestModelHelper.CreateOnlineTicketRequest(_webApi, payModel);
		}

		/// <summary>
		/// Null leaves SendOrderConfirmationMail unset in the request; a subclass can override this
		/// to return true or false.
		/// </summary>
		protected virtual Task<bool?> HasToSendOrderConfirmation()
		{
			return Task.FromResult((bool?)null);
		}

		/// <summary>
		/// The online ticket created here is the one Pay later passes to the success result, so the
		/// request and the result share the same ticket object.
		/// </summary>
		protected virtual async Task<PayOrderRequest> CreatePayOrderRequest(IPaymentProviderPayModel payModel)
		{
			var orderRequest = new PayOrderRequest
			{
				PaymethodId = payModel.PayMethod.Ident,
				ExternalReferenceNumber = payModel.PayMethod.ExternalReferenceNumber,
				OnlineTicket = await CreateOnlineTicketRequest(payModel),
				OrderNumber = payModel.Order.OrderNumber,
				EndpointStatistic = CreateEndpointStatistic(payModel),
				SendInvoice = payModel.SendInvoice,
				SendOrderConfirmationMail = await HasToSendOrderConfirmation()
			};

			return orderRequest;
		}
		
		/// <summary>
		/// builds a valid IPayResult from a CommonPayOrderResult
		/// </summary>
		private IPayResult HandlePayError(WebApiResponse<VasWebApi.Models.ProductSearch.Order, VasWebApiError> payOrderResult)
		{
			// Timeouts are checked before any server error code is read, so they always map to
			// TimeOut.
			if (HttpUrlTools.IsTimeoutError(payOrderResult))
			{
				return PaymentProviderResult.CreateError("", null, _textConfig.TimeOutError,
					payOrderResult.Exception, PayError.TimeOut);
			}

			// This is an exact type comparison, so a subclass of HttpRequestException is not
			// treated as a connection loss and falls through to the error-code mapping.
			if (payOrderResult.Exception?.GetType() == typeof(HttpRequestException))
			{
				return PaymentProviderResult.CreateError("", null, _textConfig.ConnectionLossError,
					payOrderResult.Exception, PayError.ConnectionLoss);
			}

			// A missing error body gives null, which matches no case and ends in the default
			// branch.
			var errorState = (PaymentErrors?) payOrderResult.Error?.Code;

			switch (errorState)
			{
				// Each known code is returned as its number in string form, together with a
				// configured text and a PayError category; several codes share a category.
				case PaymentErrors.NoOrderFound:
					return PaymentProviderResult.CreateError($"{payOrderResult.Error.Code}", null, _textConfig.UnknownError,
						payOrderResult.Exception, PayError.UnknownError);
				case PaymentErrors.PaymentOrConnectionLoss:
					return PaymentProviderResult.CreateError($"{payOrderResult.Error.Code}", null, _textConfig.ConnectionLossError,
						payOrderResult.Exception, PayError.ConnectionLoss);
				case PaymentErrors.PaymentTimeOut:
					return PaymentProviderResult.CreateError($"{payOrderResult.Error.Code}", null, _textConfig.UnknownError,
						payOrderResult.Exception, PayError.MissingPaymethodInApp);
				case PaymentErrors.PaymethodDeactivated:
				case PaymentErrors.PaymentDeactivated:
					return PaymentProviderResult.CreateError($"{payOrderResult.Error.Code}", null, _textConfig.UnknownError,
						payOrderResult.Exception, PayError.PaymethodDeactivated);
				case PaymentErrors.InvalidPaymethod:
				case PaymentErrors.CcNotFound:
				case PaymentErrors.CouponNotFound:
					return PaymentProviderResult.CreateError($"{payOrderResult.Error.Code}", null, _textConfig.InvalidPaymethod,
						payOrderResult.Exception, PayError.MissingPaymethodInApp);
				default:
					// Other codes are compared with the shop's invalid security code. For that
					// code, the server's own message is returned in place of a configured text.
					if (payOrderResult.Error?.Code == (int) ShopError.InvalidSecurityCode)
					{
						return PaymentProviderResult.CreateError($"{payOrderResult.Error.Code}", payOrderResult.Error.Message, null,
							payOrderResult.Exception, PayError.InvalidSecurityCode);
					}
					// Anything else, including a null error, becomes UnknownError with an empty
					// code string.
					return PaymentProviderResult.CreateError("", null, _textConfig.UnknownError,
						payOrderResult.Exception, PayError.UnknownError);
			}
		}

		/// <summary>
		/// Returns null when no pay method is set and when any exception is thrown. The exception
		/// is only logged, so callers see null in both cases.
		/// </summary>
		public async Task<IPayResult> Pay(IPaymentProviderPayModel payModel)
		{
			try
			{
				if (payModel.PayMethod != null)
				{
					var payOrderRequest = await CreatePayOrderRequest(payModel);

					var payOrderResult = await _webApi.CommonPayOrder(payOrderRequest, payModel.Auth, payModel.Ct);

					if (payOrderResult.Success)
					{
						return PaymentProviderResult.Create(payOrderResult.Content, payOrderRequest.OnlineTicket);
					}
					return HandlePayError(payOrderResult);
				}
			}
			catch (Exception e)
			{
				_appLog?.Ex(e);
			}

			return null;
		}

		/// <summary>
		/// Parameters of any other type return null without calling the web view hook.
		/// </summary>
		public async Task<IRegisterPayMethodResult> RegisterPayMethod(PayMethodParameters parameters, IAuthentication auth = null, CancellationToken ct = default(CancellationToken))
		{
			IRegisterPayMethodResult registerPayMethodResult = null;

			if (parameters is PaymentProviderPayMethodParameters parameters1)
			{
				registerPayMethodResult = await RegisterPayMethodViaWebView(parameters1, auth, ct);
			}

			return registerPayMethodResult;
		}

		/// <summary>
		/// The base version returns a faulted task, so awaiting it in RegisterPayMethod throws
		/// unless a subclass overrides it.
		/// </summary>
		protected virtual Task<IRegisterPayMethodResult> RegisterPayMethodViaWebView(PaymentProviderPayMethodParameters payMethodParameters, IAuthentication auth = null, CancellationToken ct = default(CancellationToken))
		{
			return Task.FromException<IRegisterPayMethodResult>(new Exception("WebviewTask not provided"));
		}

		public Task<IPayResult> Reserve(IPaymentProviderPayModel payModel)
		{
			// Throws synchronously, before any task is returned.
			throw new NotSupportedException();
		}
	}
}
