/*
 * Pay method kinds: 0 to 20 form the base block, ending with Unknown, and a second block starts at
 * 100. The numbering differs from ChargeCardTypeEnum (Visa is 1 here and 2 there), so casting one
 * enum to the other by number gives the wrong member.
 */
namespace Ralranor.App.Module.VasWebApi.Models.Payment
{
    public enum PaymethodType
    {
        Mastercard = 0,
        Visa = 1,
        AmericanExpress = 2,
        Diners = 3,
        Jcb = 4,
        Ec = 5,
        BahnCard = 6,
        Ecoline = 7,
        GiroCard = 8,
        PayPal = 9,
        MnoBilling = 10,
        PayPalReferenceTransaction = 11,
        SEPA = 12,
        Giropay = 13,
        AmazonPayOneTime = 14,
        AmazonPayBillingAgreement = 15,
        PrepaidExternal = 16,
        GooglePay = 17,
        ApplePay = 18,
        Klarna = 19,
        Unknown = 20,

        /// <summary>
        /// The second block leaves 21 to 99 unused.
        /// </summary>
        PayPalHostedSys = 100,
        PayGiro = 101,
        PayCC = 102,
        PayDirectDebit = 103,
        BreBoxCharge = 104,
        ISEPayCC = 105,
        PayWorldLinePos = 106,
        PayPrePaidCard = 107,
        PayTouCardCredit = 108,
        PaySafteyPayIDeal = 109,
        AliPayGateway = 110,
        GoogleWallet = 111
    }
}
