/*
 * Handles account, prepaid, order, data-export, message, customer and content requests for the
 * ticketing service by turning calls to VasWebApi or to injected strategies into
 * TicketingServiceResult values that carry either content, a CommonError or an operation-specific
 * error. Most methods follow the same order: await the connectivity checker, then ask
 * VasWebApi.CheckAuthentication about the converted authentication, and only then do the real
 * work. DeleteCustomer, DeregisterCustomer and LoadContent do not run these two checks. Failed
 * VasWebApi results go to HandleError together with a fallback lambda that supplies the method's
 * own error mapping.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Ralranor.App.Module.Ticketing.Contracts.Messaging;
using Ralranor.App.Module.Ticketing.Contracts.Payment;
using Ralranor.App.Module.Ticketing.Contracts.Common;
using Ralranor.App.Module.Ticketing.Contracts.Purchase;
using Ralranor.App.Module.Ticketing.Contracts.Orders;
using Ralranor.App.Module.Ticketing.TicketingService.Common;
using Ralranor.App.Module.Ticketing.TicketingService.Strategy.Orders;
using Ralranor.App.Module.Ticketing.TicketingService.Strategy.Cache;
using Ralranor.App.Module.Ticketing.TicketingService.Strategy.PayMethods;
using Ralranor.App.Module.Ticketing.TicketingService.Utilities;
using Ralranor.App.Module.Payment;
using Ralranor.App.Module.Ticketing.Contracts;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Module.VasWebApi.Models.Account;
using Ralranor.App.Module.VasWebApi.WebApi;
using Ralranor.App.Core.Logging;
using IAuthentication = Ralranor.App.Module.Ticketing.Contracts.Common.IAuthentication;
using IPayMethod = Ralranor.App.Module.Ticketing.Contracts.Payment.IPayMethod;
using Ralranor.App.Core.Contracts;

namespace Ralranor.App.Module.Ticketing.TicketingService
{
	public partial class TicketingService : ITicketingService
	{
		#region Account

		/// <summary>
		/// Hides a stored pay method on the server through HidePayMethod. A null, empty or
		/// whitespace Id returns NoPayMethodChange without any server call.
		/// </summary>
		public virtual async Task<IResult<EmptyContent, ExpirePayMethodError>> DeactivatePayMethod(IPayMethod payMethod, IAuthentication auth = null)
		{
			var connectivityError = await _connectivityChecker.CheckConnectionAsync();
			if (connectivityError == ConnectivityError.NoConnection)
			{
				return TicketingServiceResult<EmptyContent, ExpirePayMethodError>.CreateCommonError(CommonError.NoInternetConnection);
			}

			if (!(VasWebApi.CheckAuthentication(auth.ConvertAuthentication())))
			{
				return TicketingServiceResult<EmptyContent, ExpirePayMethodError>.CreateCommonError(CommonError.NotAuthenticated);
			}

			if (!string.IsNullOrWhiteSpace(payMethod.Id))
			{
				var result = await VasWebApi.HidePayMethod(
					new HidePayMethodRequestModel
					{
						PayMethodIdent = payMethod.Id
					}, auth.ConvertAuthentication());

				if (result.Success)
				{
					return TicketingServiceResult<EmptyContent, ExpirePayMethodError>.CreateSuccess(new EmptyContent());
				}
				else
				{
					// HandleError receives the failed result, this mapping lambda and true.
					return HandleError(result,
						() =>
						{
							// The HTTP status is checked before the API error code, so a 500
							// response that also carries code 5 maps to ServiceNotAvailable rather
							// than NoPayMethodChange.
							if (result.HttpStatus != null && result.HttpStatus == System.Net.HttpStatusCode.InternalServerError)
							{
								return TicketingServiceResult<EmptyContent, ExpirePayMethodError>.CreateSpecificError(ExpirePayMethodError.ServiceNotAvailable);
							}
							else if (result.Error.Code == 5)
							{
								return TicketingServiceResult<EmptyContent, ExpirePayMethodError>.CreateSpecificError(ExpirePayMethodError.NoPayMethodChange);
							}
							else
							{
								return TicketingServiceResult<EmptyContent, ExpirePayMethodError>.CreateCommonError(CommonError.Unknown);
							}
						}, true);
				}
			}
			else
			{
				return TicketingServiceResult<EmptyContent, ExpirePayMethodError>.CreateSpecificError(ExpirePayMethodError.NoPayMethodChange);
			}
		}

		#endregion

		#region Payment

		/// <summary>
		/// Tops up a prepaid credit card and returns that pay method as it appears in the refreshed
		/// pay-method cache.
		/// </summary>
		public async Task<IResult<IPayMethod, TopUpPrepaidError>> TopUpPrepaidPayMethod(ITopUpParameters parameters, IAuthentication auth = null)
		{
			var connectivityError = await _connectivityChecker.CheckConnectionAsync();
			if (connectivityError == ConnectivityError.NoConnection)
			{
				return TicketingServiceResult<IPayMethod, TopUpPrepaidError>.CreateCommonError(CommonError.NoInternetConnection);
			}

			if (!(VasWebApi.CheckAuthentication(auth.ConvertAuthentication())))
			{
				return TicketingServiceResult<IPayMethod, TopUpPrepaidError>.CreateCommonError(CommonError.NotAuthenticated);
			}

			// The top-up path opens only when the available definitions contain a
			// Creditcard/Prepaid pair. The match depends on how PayMethodDefinition compares
			// equal, because a new instance is passed to Contains. Without the pair, control falls
			// to the final Unknown result.
			var availablePayMethods = await GetAvailablePayMethodTypesAndModesForPayment();
			if (availablePayMethods.Contains(
				new PayMethodDefinition
				{
					Type = PayMethodType.Creditcard,
					Mode = PayMethodMode.Prepaid
				}))
			{
				// The general pay-methods strategy must also implement IPayMethodsPrepaidStrategy.
				// Otherwise the caller gets the AdyenComponent specific error and no top-up is
				// attempted.
				if (_payMethodsStrategy is IPayMethodsPrepaidStrategy)
				{
					var result = await (_payMethodsStrategy as IPayMethodsPrepaidStrategy).TopUpPrepaid(parameters);
					switch (result)
					{
						case TopUpError.Success:
							// On success the cache is refreshed first and then read back, so the
							// returned pay method is taken from data fetched after the top-up.
							var (payMethods1, commonError1) = await _payMethodsCacheStrategy.UpdateCache(this);
							if (commonError1 == CommonError.None)
							{
								var (payMethods2, commonError2) = await _payMethodsCacheStrategy.GetCache(this);
								if (commonError2 == RetrievalError.None)
								{
									// The pay method is matched by Id. If no cached entry has that
									// Id, FirstOrDefault yields null and the method still reports
									// success with null content.
									var updatedPayMethod = payMethods2.FirstOrDefault(pm => pm.Id == parameters.PayMethod.Id);
									return TicketingServiceResult<IPayMethod, TopUpPrepaidError>.CreateSuccess(updatedPayMethod);
								}
							}
							// If the cache refresh or the read fails, the switch is left here and
							// the method ends with CommonError.Unknown, even though the top-up
							// itself reported Success.
							break;
						// Server-side top-up failures map to the ServiceNotAvailable specific
						// error. InvalidModel maps to ToUpNotAllowed.
						case TopUpError.InteralServerError:
							return TicketingServiceResult<IPayMethod, TopUpPrepaidError>.CreateSpecificError(TopUpPrepaidError.ServiceNotAvailable);
						case TopUpError.InvalidModel:
							return TicketingServiceResult<IPayMethod, TopUpPrepaidError>.CreateSpecificError(TopUpPrepaidError.ToUpNotAllowed);
						case TopUpError.TooLittleCredit:
							return TicketingServiceResult<IPayMethod, TopUpPrepaidError>.CreateCommonError(CommonError.PayMethodCreditNotAvailable);
						case TopUpError.NoConnection:
							return TicketingServiceResult<IPayMethod, TopUpPrepaidError>.CreateCommonError(CommonError.NoInternetConnection);
						// Any TopUpError value not listed above also ends in the final
						// CommonError.Unknown.
						default:
							break;
					}
				}
				else
				{
					return TicketingServiceResult<IPayMethod, TopUpPrepaidError>.CreateSpecificError(TopUpPrepaidError.AdyenComponent);
				}
			}

			return TicketingServiceResult<IPayMethod, TopUpPrepaidError>.CreateCommonError(CommonError.Unknown);
		}

		/// <summary>
		/// Asks the prepaid strategy for a pay method's remaining credit, behind the same
		/// Creditcard/Prepaid availability gate and strategy type check as the top-up.
		/// </summary>
		public async Task<IResult<IPrepaidCredit, PrepaidError>> PrepaidCreditQuery(IPayMethod payMethod, IAuthentication auth = null)
		{
			var connectivityError = await _connectivityChecker.CheckConnectionAsync();

			if (connectivityError == ConnectivityError.NoConnection)
			{
				return TicketingServiceResult<IPrepaidCredit, PrepaidError>.CreateCommonError(CommonError.NoInternetConnection);
			}

			if (!(VasWebApi.CheckAuthentication(auth.ConvertAuthentication())))
			{
				return TicketingServiceResult<IPrepaidCredit, PrepaidError>.CreateCommonError(CommonError.NotAuthenticated);
			}

			var availablePayMethods = await GetAvailablePayMethodTypesAndModesForPayment();
			if (availablePayMethods.Contains(
				new PayMethodDefinition
				{
					Type = PayMethodType.Creditcard,
					Mode = PayMethodMode.Prepaid
				}))
			{
				if (_payMethodsStrategy is IPayMethodsPrepaidStrategy)
				{
					var result = await (_payMethodsStrategy as IPayMethodsPrepaidStrategy).PrepaidCreditQuery(payMethod, auth.ConvertAuthentication());
					// The strategy returns a tuple: Item1 is the credit and Item2 the CommonError.
					// A CommonError other than None is passed through unchanged.
					if (result.Item2 == CommonError.None)
					{
						return TicketingServiceResult<IPrepaidCredit, PrepaidError>.CreateSuccess(result.Item1);
					}
					else
					{
						return TicketingServiceResult<IPrepaidCredit, PrepaidError>.CreateCommonError(result.Item2);
					}
				}
				else
				{
					return TicketingServiceResult<IPrepaidCredit, PrepaidError>.CreateSpecificError(PrepaidError.AdyenComponent);
				}
			}

			return TicketingServiceResult<IPrepaidCredit, PrepaidError>.CreateCommonError(CommonError.Unknown);
		}

		#endregion

		#region Orders

		/// <summary>
		/// Pays for a shopping cart by copying every argument into a PayOrderRequest and handing
		/// it, together with this service, to the order strategy.
		/// </summary>
		public async Task<IResult<IOrderWrapper, IOrderingError>> OrderShoppingCart(
			Contracts.Purchase.IShoppingCart cart,
			IPayMethod payMethod,
			EndpointStatistics endpointStatistic = null,
			IAuthentication auth = null,
			string billingAddressId = null,
			bool DoNotCreateTicketOnPurchase = false,
			bool enableBuyingTicketInThePast = false,
			string additionalPaymentData = null)
		{
			var connectivityError = await _connectivityChecker.CheckConnectionAsync();
			if (connectivityError == ConnectivityError.NoConnection)
			{
				return TicketingServiceResult<IOrderWrapper, IOrderingError>.CreateCommonError(CommonError.NoInternetConnection);
			}

			if (!(VasWebApi.CheckAuthentication(auth.ConvertAuthentication())))
			{
				return TicketingServiceResult<IOrderWrapper, IOrderingError>.CreateCommonError(CommonError.NotAuthenticated);
			}

			var result = await _orderStrategy.PayOrder(this, new PayOrderRequest
			{
				ShoppingCart = cart,
				PayMethod = payMethod,
				Auth = auth.ConvertAuthentication(),
				BillingAddressId = billingAddressId,
				EndpointStatistic = endpointStatistic,
				DoNotCreateTicketOnPurchase = DoNotCreateTicketOnPurchase,
				EnableBuyingTicketInThePast = enableBuyingTicketInThePast,
				AdditionalPaymentData = additionalPaymentData
			});

			// A common error takes precedence over a specific one. A specific error is reported
			// only when its Error field differs from OrderErrors.None, and the whole SpecificError
			// object is then returned as the IOrderingError.
			if (result.CommonError != CommonError.None)
			{
				return TicketingServiceResult<IOrderWrapper, IOrderingError>.CreateCommonError(result.CommonError);
			}

			if (result.SpecificError.Error != OrderErrors.None)
			{
				return TicketingServiceResult<IOrderWrapper, IOrderingError>.CreateSpecificError(result.SpecificError);
			}

			return TicketingServiceResult<IOrderWrapper, IOrderingError>.CreateSuccess(result.Order);
		}

		#endregion

		#region Rights of Access

		/// <summary>
		/// Downloads the customer's right-of-access data as a stream taken directly from the
		/// VasWebApi result content.
		/// </summary>
		public async Task<IResult<System.IO.Stream, EmptyError>> RightOfAccessDownloadZip(IAuthentication auth)
		{
			var connectivityError = await _connectivityChecker.CheckConnectionAsync();
			if (connectivityError == ConnectivityError.NoConnection)
			{
				return TicketingServiceResult<System.IO.Stream, EmptyError>.CreateCommonError(CommonError.NoInternetConnection);
			}

			if (!(VasWebApi.CheckAuthentication(auth.ConvertAuthentication())))
			{
				return TicketingServiceResult<System.IO.Stream, EmptyError>.CreateCommonError(CommonError.NotAuthenticated);
			}

			var result = await VasWebApi.RightOfAccessDownloadZip(auth.ConvertAuthentication());

			if (result.Success)
			{
				return TicketingServiceResult<System.IO.Stream, EmptyError>.CreateSuccess(result.Content);
			}
			else
			{
				// The fallback given to HandleError maps failures of this download to
				// CommonError.ApiConnectionError.
				return HandleError(result, () =>
				{
					return TicketingServiceResult<System.IO.Stream, EmptyError>.CreateCommonError(CommonError.ApiConnectionError);
				}, true);
			}
		}

		#endregion

		#region Messages

		/// <summary>
		/// After the connectivity check this returns CommonError.Unknown; no message source is
		/// queried.
		/// </summary>
		public async Task<IResult<IEnumerable<IMessage>, RetrievalError>> GetMessages(IAuthentication auth = null)
		{
			var connectivityError = await _connectivityChecker.CheckConnectionAsync();
			if (connectivityError == ConnectivityError.NoConnection)
			{
				return TicketingServiceResult<IEnumerable<IMessage>, RetrievalError>.CreateCommonError(CommonError.NoInternetConnection);
			}

			return TicketingServiceResult<IEnumerable<IMessage>, RetrievalError>.CreateCommonError(CommonError.Unknown);
		}

		public void DeleteMessage(IMessage msg, IAuthentication auth = null)
		{
		}

		#endregion

		#region Customer

		/// <summary>
		/// Deletes the customer account identified by the email. A null or empty email returns
		/// InvalidEmail without a server call.
		/// </summary>
		public async Task<IResult<EmptyContent, DeleteCustomerError>> DeleteCustomer(string email, IAuthentication auth = null)
		{
			if (!string.IsNullOrEmpty(email))
			{
				var result = await VasWebApi.DeleteCustomer(
					new DeleteCustomerModel
					{
						Email = email
					}, auth.ConvertAuthentication());

				if (result.Success)
				{
					// Logout is awaited only when no explicit authentication was passed, so a call
					// made with a caller-supplied auth leaves the current session as it is.
					if (auth == null)
					{
						await Logout();
					}
					return TicketingServiceResult<EmptyContent, DeleteCustomerError>.CreateSuccess(new EmptyContent());
				}
			}
			else
			{
				return TicketingServiceResult<EmptyContent, DeleteCustomerError>.CreateSpecificError(DeleteCustomerError.InvalidEmail);
			}

			// Every unsuccessful server response ends here, so any failure cause is reported as
			// EmailNotFound.
			return TicketingServiceResult<EmptyContent, DeleteCustomerError>.CreateSpecificError(DeleteCustomerError.EmailNotFound);
		}

		/// <summary>
		/// Deregisters the authenticated customer. CancellationToken.None means the request cannot
		/// be cancelled from here. Unlike DeleteCustomer, a success does not trigger Logout, and
		/// failures pass through HandleError with EmailNotFound as the fallback.
		/// </summary>
		public async Task<IResult<EmptyContent, DeleteCustomerError>> DeregisterCustomer(IAuthentication auth = null)
		{
			var result = await VasWebApi.Deregister(auth.ConvertAuthentication(), System.Threading.CancellationToken.None);
			if (result.Success)
			{
				return TicketingServiceResult<EmptyContent, DeleteCustomerError>.CreateSuccess(new EmptyContent());
			}
			else
			{
				return HandleError(result, () =>
					{
						return TicketingServiceResult<EmptyContent, DeleteCustomerError>.CreateSpecificError(DeleteCustomerError.EmailNotFound);
					}, true);
			}
		}

		#endregion

		/// <summary>
		/// Delegates content loading to the content-cache strategy, passing this service as the
		/// first argument, and returns the strategy's CommonError unchanged.
		/// </summary>
		public async Task<CommonError> LoadContent(ContentLanguageId languageId, string fileName, string fileExtension, string folderName, string subPathCache = null, string subPathServer = null, string staticUrlPath = null)
		{
			var result = await _contentCacheStrategy.LoadContent(this, languageId, fileName, fileExtension, folderName, subPathCache, subPathServer, staticUrlPath);
			return result;
		}
	}
}
