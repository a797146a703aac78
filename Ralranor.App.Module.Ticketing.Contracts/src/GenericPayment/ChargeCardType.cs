namespace Ralranor.App.Module.Ticketing.Contracts.GenericPayment
{
    /// <summary>
    /// Values are not contiguous and must match the backend codes, so never renumber them.
    /// </summary>
    public enum ChargeCardType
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
        /// <summary>
        /// PayPal needs no stored card, while the reference transaction form needs a registered
        /// one.
        /// </summary>
        PayPal = 14, //no specific card will be required
        PayPalReferenceTransaction = 17, //this card will be required
        MnoBilling = 18,
        PrepaidExternal = 23,
        GooglePay = 24,
        ApplePay = 25,
        Klarna = 29,
        Unknown = 99,
        // Names the ticketing service (034 TicketingService/) uses; aliases share the value of the member they name.
        CreditCard_AMERICAN_EXPRESS = AmericanExpress, CreditCard_DINERS = Diners, CreditCard_MasterCard = Mastercard, CreditCard_VISA = Visa, AtuxBonslip = 200, BANK_Direktueberweisung, ChipperZahlung, CreditCard_Internal_Voucher, CreditCard_MAESTRO, CreditCard_MPASS_MasterCard, CreditCard_MyOne, CreditCard_MyOne_HFU_Recruitment, CreditCard_MyOne_gallerie_Kooperation, CreditCard_Weekly_Invoicing, CreditCard_Western_Union, SofortOberweisung, WillkommenBonus
    }
}
