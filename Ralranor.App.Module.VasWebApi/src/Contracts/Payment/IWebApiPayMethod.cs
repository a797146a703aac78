using System;

namespace Ralranor.App.Module.VasWebApi.Contracts.Payment
{
    /// <summary>
    /// Values are explicit and have gaps, so never renumber or reuse a gap. They differ from
    /// PaymethodType (Visa is 2 here and 1 there), so convert by name, never by casting.
    /// </summary>
    public enum ChargeCardTypeEnum
    {
        Mastercard = 1,
        Visa = 2,
        AmericanExpress = 3,
        Diners = 4,
        Jcb = 5,
        Ec = 6,
        BahnCard = 7,
        Ecoline = 8,
        GiroCard = 9,
        PayPal = 14,
        PayPalReferenceTransaction = 17,
        MnoBilling = 18,
        PrepaidExternal = 23,
        GooglePay = 24,
        ApplePay = 25,
        AmazonPayBillingAgreement = 26,
        Giropay = 27,
        Klarna = 29,
        /// <summary>
        /// Extern and Unknown sit at 98 and 99, well apart from the real card types.
        /// </summary>
        Extern = 98,
        Unknown = 99,
        LogPayPrepaidAccount,
        // Names the ticketing service (034 TicketingService/) uses; aliases share the value of the member they name.
        AmEx = AmericanExpress, MasterCard = Mastercard, CreditCard_AMERICAN_EXPRESS = AmericanExpress, CreditCard_DINERS = Diners, CreditCard_MasterCard = Mastercard, CreditCard_VISA = Visa, Undefined = Unknown, AtuxBonslip = 200, BANK_Direktueberweisung, ChipperZahlung, CreditCard_Internal_Voucher, CreditCard_MAESTRO, CreditCard_MPASS_MasterCard, CreditCard_MyOne, CreditCard_MyOne_HFU_Recruitment, CreditCard_MyOne_gallerie_Kooperation, CreditCard_Weekly_Invoicing, CreditCard_Western_Union, SofortOberweisung, WillkommenBonus, Boleto, CreditCard_DISCOVER, DebitCard, PayDirekt, Poland, RechnungKauf, Sepa_Lastschrift_Payment, Twint, VisaElectron, eps_Online,
        // Names the LogPay app provider (028) uses; aliases share the value of the member they name.
        CreditCard, Sepa = Sepa_Lastschrift_Payment, Prepaid = LogPayPrepaidAccount, Amex = AmericanExpress,
        // Names the shared screens (007) use.
        PrepaidCard = Prepaid, Cash = 300, BonGuthabenKonto,
        // Names the pay method helpers (007 Payment) use; aliases share the value of the member they name.
        VISA = Visa, VisaCard = Visa, AmericanExpress_AMEX = AmericanExpress, AmexCard = AmericanExpress, DinersClub = Diners, JCB = Jcb,
        Applepay = ApplePay, Googlepay = GooglePay, AmazonPay = AmazonPayBillingAgreement, LastSchrift = Sepa_Lastschrift_Payment,
        HandyRechnung = MnoBilling, Not_configured = Unknown, BankTransfer = BANK_Direktueberweisung, EPS = eps_Online,
        CreditCard_Generic = CreditCard, Invoice = RechnungKauf, PayPalECS = 500, StripePaypal, Internal,
        // Names the Android drop-in (021) uses for PayPal billing agreements; aliases share the value of the member they name.
        PayPalExpress = PayPalReferenceTransaction,
        // Names the brand's pay methods strategy and user tracker (005) use: the customer's preferred card is its own kind.
        AMEX = AmericanExpress, PayPalRecurring = PayPalReferenceTransaction, PerferredCard = 600,
        // Names the Dordalio brand (038) compares with: the LogPay prepaid account.
        Prepay = Prepaid, VasCoin = Prepaid
    }

    /// <summary>
    /// Gaps such as 14 to 16 are part of the contract; a new mode needs its own unused number.
    /// </summary>
    public enum PayMethodModeEnum
    {
        ApiUnknown = 0,
        Cash = 1,
        Card = 2,
        Transfer = 3,
        Debit = 4,
        BankDisc = 5,
        EbeCash = 6,
        ElectronicCash = 7,
        Telecash = 8,
        Unknown = 9,
        Voucher = 10,
        SafebagCash = 11,
        SafebagSlip = 12,
        Invoice = 13,
        InternetPayment = 17,
        /// <summary>
        /// All is a catch-all value, not a real mode of payment.
        /// </summary>
        All = 99,
        // Names the ticketing service (034 TicketingService/) uses; aliases share the value of the member they name.
        ATUX_BEON = 200, ATUX_BONSLIP, BANKTRANSFER, BMP_PCKN_HANDY, BMP_PCKN_HANDY2, BMP_PCKN_HANDY2_LASTSCHRIFT, BMP_PCKN_HANDY_LASTSCHRIFT, BMP_PCKN_MEL_AT_LASTSCHRIFT, BMP_PCKN_MEL_AT_Z_LASTSCHRIFT, BackgroundSettlement, CREDIT_CARD, ChargeRecurringPaymentAccount, ChargeToken, CompleteAuthorizationRegistrationOnly, CompletePayment, CorporateSilentOrderMode, CorporateSilentOrderModeNotForSPS, CreateRecurringPayToken, CreateRecurringPayTokenNotForSPS, CreateToken, GetSavedMethods, K1L1_UNDEFINED, PAYPAL_EXPRESS_CHECKOUT, SEPA_LASTSCHRIFT, SOFORT_ÜBERWEISUNG, SilentOrderMode, UNDEFINED, UseSaved, WEEKLY_INVOICE, WeroJsonExpress,
        // Modes the pay method helpers (007 Payment, Wallet) use.
        Private = 500, Company, InMemory, Corporate = Company
    }

    /// <summary>
    /// Describes one stored payment method. ChargeCardType and CardValidUntil are nullable, so code
    /// must handle their absence.
    /// </summary>
    public interface IWebApiPayMethod
    {
        ChargeCardTypeEnum? ChargeCardType { get; set; }
        string Holder { get; set; }
        DateTime? CardValidUntil { get; set; }
        string ExternalReferenceNumber { get; set; }
        string Info { get; set; }
        string Ident { get; set; }
        string ExternalCustomerNumber { get; set; }
        PayMethodModeEnum PayMethodMode { get; set; }
    }
}
