using Ralranor.App.Module.Payment.Braintree;
using Ralranor.App.Module.Ticketing;

namespace Ralranor.App.Norravia.Settings;

/// <summary>
/// Norravia error and status texts for Braintree/PayPal payments. Most are shared app texts; the
/// billing agreement description is specific to Norravia.
/// </summary>
public class NorraviaBraintreePaymentsConfig : BraintreePaymentsConfig
{
    public NorraviaBraintreePaymentsConfig()
    {
        DeclinedByPayPalErrorText = Text.BRAINTREE_DECLINED;
        DeclinedByProcessorErrorText = Text.BRAINTREE_DECLINED_BY_PROCESSOR;
        PayPalNullErrorText = Text.BRAINTREE_NULL_ERROR;
        UserCanceledPayment = Text.USER_CANCELED_PAYMENT;
        UnknownErrorText = Text.ALERT_UNKNOWN_ERROR;
        ConnectionLossError = Text.CONNECTION_LOSS;
        TimeOutError = Text.TIMEOUT;
        BackendNotReachable = Text.ALERT_CONNECTION_ERROR;
        DeliveringTicketText = Text.DELIVER_TICKET_IN_PROGRESS;
        DeliveringTicketsText = Text.DELIVER_TICKETS_IN_PROGRESS;
        BillingAgreementDescription = NorraviaText.BILLING_AGREEMENT_DESCRIPTION;
        // Asks PayPal for the customer's address during guest checkout.
        GuestCheckOutRequestAddress = true;
    }
}
