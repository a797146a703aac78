/*
 * Configures the Braintree payment module for this app. It points each payment and ticket-delivery
 * message at a resource text key, turns on address requests for guest checkout, and selects the
 * Masterdata PayPal PSP type.
 */
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Definitions;
using Ralranor.App.Module.Payment.Braintree;
using Ralranor.App.Module.Ticketing;

namespace Ralranor.App.Dordalio.Settings
{
    public class DordalioBraintreePaymentsConfig : BraintreePaymentsConfig
    {
        public DordalioBraintreePaymentsConfig(IAppContext app) : base()
        {
            // These values are Text and DordalioText keys assigned as they are, with no
            // GetResString call in this constructor.
            DeclinedByPayPalErrorText = Text.PAYPAL_DECLINE_BY_PAYPAL_ERROR;
            DeclinedByProcessorErrorText = Text.PAYPAL_DECLINE_BY_PROCESSOR_ERROR;
            PayPalNullErrorText = Text.PAYPAL_NULL_ERROR;
            UserCanceledPayment = Text.ORDER_CONFIRM_ERROR_CHECKOUT_CANCELED;
            UnknownErrorText = Text.UNKNOWN_ERROR;
            ConnectionLossError = Text.NO_INTERNET_CONNECTION_DIALOG_CONTENT;
            TimeOutError = Text.INFO_NO_SERVER_CONNECTIONS;
            BackendNotReachable = Text.NO_ONLINE_SALE_STTAUS;
            DeliveringTicketText = Text.TICKETS_ISSUANCE_STATUS_POLLING_STATUS_DELIVERING_TICKET;
            DeliveringTicketsText = Text.TICKETS_ISSUANCE_STATUS_POLLING_STATUS_DELIVERING_TICKETS;
            BillingAgreementDescription = DordalioText.BILLING_AGREEMENT_DESCRIPTION;
            GuestCheckOutRequestAddress = true;
            PayPalPspType = PayPalPspType.Masterdata;
        }
    }
}
