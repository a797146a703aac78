using System;

namespace Ralranor.App.Module.Ticketing.Contracts.Payment
{
    /// <summary>
    /// Values must match the backend codes, so the gaps in the numbering stay.
    /// </summary>
    public enum PayMethodMode
    {
        ApiUnknown = 0,

        /// <summary>
        /// not in use in new api
        /// </summary>
        Cash = 1,

        /// <summary>
        /// Card(CreditCard or Debit) via PSP
        /// </summary>
        Card = 2,

        /// <summary>
        /// Credit transfer: not in use yet
        /// </summary>
        Transfer = 3,

        /// <summary>
        /// Debit via direct access (P/Direct, not via PSP): not in use yet
        /// </summary>
        Debit = 4,
        
        /// <summary>
        /// Members marked obsolete raise a compiler warning where used.
        /// </summary>
        [Obsolete("Not in use yet")]
        BankDisc = 5,

        [Obsolete("Not in use yet")]
        EbeCash = 6,

        [Obsolete("Not in use yet")]
        ElectronicCash = 7,

        [Obsolete("Not in use yet")]
        Telecash = 8,

        /// <summary>
        ///  not in use in new api
        /// </summary>
        Unknown = 9,

        [Obsolete("Not in use yet")]
        Voucher = 10,

        [Obsolete("Not in use yet")]
        SafebagCash = 11,

        [Obsolete("Not in use yet")]
        SafebagSlip = 12,
        
        /// <summary>
        /// Payment by invoice.
        /// </summary>
        Invoice = 13,

        /// <summary>
        /// New pay mode in new api
        /// Must Be (Card and Type MNO)
        /// </summary>
        InternetPayment =17,

        /// <summary>
        /// All selects every mode when filtering.
        /// </summary>
        All = 99,
        NORRAVIATicket,
        // Names the ticketing service (034 TicketingService/) uses; aliases share the value of the member they name.
        None = ApiUnknown, ATUX_BEON = 200, ATUX_BONSLIP, BANKTRANSFER, BMP_PCKN_HANDY, BMP_PCKN_HANDY2, BMP_PCKN_HANDY2_LASTSCHRIFT, BMP_PCKN_HANDY_LASTSCHRIFT, BMP_PCKN_MEL_AT_LASTSCHRIFT, BMP_PCKN_MEL_AT_Z_LASTSCHRIFT, BackgroundSettlement, CREDIT_CARD, ChargeRecurringPaymentAccount, ChargeToken, CompleteAuthorizationRegistrationOnly, CompletePayment, CorporateSilentOrderMode, CorporateSilentOrderModeNotForSPS, CreateRecurringPayToken, CreateRecurringPayTokenNotForSPS, CreateToken, GetSavedMethods, K1L1_UNDEFINED, PAYPAL_EXPRESS_CHECKOUT, SEPA_LASTSCHRIFT, SOFORT_ÜBERWEISUNG, SilentOrderMode, UNDEFINED, UseSaved, WEEKLY_INVOICE, WeroJsonExpress, Prepaid,
        // Names the pay method registration screens (007 ViewModels/Payment) use; aliases share the value of the member they name.
        Wallet = Prepaid, Sepa = SEPA_LASTSCHRIFT, ApplePay = 400, Creation, INTERACTIV,
        // The mode the PayPal creation of the pay method screen (007 Payment/PayPalHelper) asks for.
        Company = 500,
        // Names the Dordalio pay methods strategy (038) uses; aliases share the value of the member they name.
        SEPA = SEPA_LASTSCHRIFT, OpenInvoice = Invoice
    }
}
