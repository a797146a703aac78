/*
 * Extends PayResult with an optional BraintreeErrors value. The private constructor leaves two
 * factories as the only way to build one: Create for success and CreateError for failure.
 */
using System;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using Ralranor.App.Module.VasWebApi.Models.Shop;


namespace Ralranor.App.Module.Payment.Braintree
{
  public class BraintreePayResult : PayResult
  {
    /// <summary>
    /// Stays null on success; on failure it holds whatever error CreateError was given, which may
    /// itself be null.
    /// </summary>
    public BraintreeErrors? BraintreeError;

    private BraintreePayResult(bool success,
      PayError payError,
      string errorCode = null,
      string errorMessage = null,
      ITextResource errorMessageCode = null,
      BraintreeErrors? braintreeError = null,
      Order order = null,
      OnlineTicketRequest onlineTicket = null,
      Exception exception = null,
      string brainTreeErrorCode = null) : base(success, payError, errorCode, errorMessage, errorMessageCode, order, onlineTicket, exception, brainTreeErrorCode)
    {
      BraintreeError = braintreeError;
    }
    
    /// <summary>
    /// CreateTicketFailed wins over commonPayError. For example, error=CreateTicketFailed with
    /// commonPayError=TimeOut still yields PayError.CreateTicketFailed. Otherwise a missing
    /// commonPayError becomes UnknownError.
    /// </summary>
    public static PayResult CreateError(string errorCode, string errorMessage, ITextResource errorMessageCode, BraintreeErrors? error, Exception exception, PayError? commonPayError = null, string brainTreeErrorCode = null)
    {
      if (error == BraintreeErrors.CreateTicketFailed)
        return new BraintreePayResult(false, PayError.CreateTicketFailed, errorCode, errorMessage, errorMessageCode, error, exception: exception, brainTreeErrorCode: brainTreeErrorCode);

      if (!commonPayError.HasValue)
        return new BraintreePayResult(false, PayError.UnknownError, errorCode, errorMessage, errorMessageCode, error, exception: exception, brainTreeErrorCode: brainTreeErrorCode);
      else
        return new BraintreePayResult(false, commonPayError.Value, errorCode, errorMessage, errorMessageCode, error, exception: exception, brainTreeErrorCode: brainTreeErrorCode);
      }

    public static PayResult Create(Order order, OnlineTicketRequest onlineTicket)
    {
      // The online ticket is passed through so the caller gets back the same request object that
      // was sent with the order.
      return new BraintreePayResult(true, PayError.NoError, order: order, onlineTicket: onlineTicket);
    }
  }
}
