/*
 * Settings for the Braintree providers: texts that PayOrReserve returns, the PayPal PSP choice
 * that routes RegisterPayMethod, PayPal defaults and e-mail masking.
 */
using System;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Core.Definitions;
using Ralranor.App.Module.VasWebApi.Models.Payment;


namespace Ralranor.App.Module.Payment.Braintree
{
  public class BraintreePaymentsConfig
  {
    public ITextResource UserCanceledPayment { get; set; }
    public ITextResource UnknownErrorText { get; set; }

    public ITextResource BackendNotReachable { get; set; }
    public ITextResource DeliveringTicketText { get; set; }
    public ITextResource DeliveringTicketsText { get; set; }

    /// <summary>
    /// Only the exact PayPal code "Declined" gets the PayPal text; every other non-empty PayPal
    /// code gets the processor text.
    /// </summary>
    public ITextResource DeclinedByPayPalErrorText { get; set; }
    public ITextResource DeclinedByProcessorErrorText { get; set; }

    public ITextResource PayPalNullErrorText { get; set; }

    /// <summary>
    /// Used only by PayOrReserve; registration failures carry no text.
    /// </summary>
    public ITextResource TimeOutError { get; set; }
    public ITextResource ConnectionLossError { get; set; }

    /// <summary>
    /// With LogPay, PayPal parameters register through LogPay and need street and city.
    /// </summary>
    public PayPalPspType PayPalPspType { get; set; }

    /// <summary>
    /// Locale and currency sent to PayPal unless set otherwise.
    /// </summary>
    public string InvokeLocalCode { get; set; } = "de_DE";
    public string InvokeCurrency { get; set; } = "EUR";
    
    public ITextResource BillingAgreementDescription { get; set; }
    public ITextResource SinglePaymentDescription { get; set; }

    /// <summary>
    /// When true, guest checkout asks for an address.
    /// </summary>
    public bool GuestCheckOutRequestAddress { get; set; }

    public Func<Task<PayMethodBillingAddress>> LoadLogPayBillingAddress { get; set; }

    public Func<string, string> MaskEmail { get; set; } = email =>
    {
      return Regex.Replace(email, "(?<=[\\w]{1})[\\w-\\._\\+%]*(?=[\\w]{1}@)", m => new string('*', m.Length));
    };
  }
}
