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
        LogPayPrepaidAccount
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
        All = 99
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
