/*
 * Maps a payment method's charge card type to the text resource shown for it. For invoice or
 * internal payments it also uses the pay method mode to pick the text. Any combination without a
 * mapping throws ArgumentOutOfRangeException.
 */
using System.Runtime.CompilerServices;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Module.VasWebApi.Contracts.Payment;

namespace Ralranor.App.Common.Payment
{
    public static class PaymentChargeCardTypeConverter
    {
        /// <summary>
        /// Extension form that reads both values from the pay method and delegates to the
        /// two-argument overload.
        /// </summary>
        public static ITextResource ConvertToText(this IWebApiPayMethod payMethod)
        {
            return ConvertToText(payMethod.ChargeCardType, payMethod.PayMethodMode);
        }
        
        public static ITextResource ConvertToText(ChargeCardTypeEnum? chargeCardType,
            PayMethodModeEnum payMethodMode)
        {
            switch (chargeCardType)
            {
                case ChargeCardTypeEnum.ApplePay:
                    return Text.APPLEPAY;
                case ChargeCardTypeEnum.MasterCard:
                    return Text.MASTER_CARD;
                case ChargeCardTypeEnum.Visa:
                    return Text.VISA;
                case ChargeCardTypeEnum.Amex:
                    return Text.AMEX;
                case ChargeCardTypeEnum.Sepa:
                    return Text.SEPA;
                case ChargeCardTypeEnum.PayPal:
                    return Text.PAYPAL;
                // Shares the PayPal text with the plain PayPal case, so both card types display
                // the same label.
                case ChargeCardTypeEnum.StripePaypal:
                    return Text.PAYPAL;
                case ChargeCardTypeEnum.GooglePay:
                    return Text.GOOGLEPAY;
                case ChargeCardTypeEnum.Prepaid:
                    return Text.PREPAID;
                case ChargeCardTypeEnum.AmazonPay:
                    return Text.AMAZONPAY;
                case ChargeCardTypeEnum.Klarna:
                    return Text.KLARNA;
                case ChargeCardTypeEnum.Invoice:
                case ChargeCardTypeEnum.Internal:
                    // Only these two card types consult the mode: company mode yields the company
                    // pay text, and private yields the generic payment method text.
                    switch (payMethodMode)
                    {
                        case PayMethodModeEnum.Company:
                            return Text.COMPANYPAY;
                        case PayMethodModeEnum.Private:
                            return Text.PAYMENT_METHOD;
                        default:
                            throw new System.ArgumentOutOfRangeException(nameof(payMethodMode), payMethodMode, null);
                    }
            }

            // Reached when chargeCardType is null or holds a value with no case above, such as an
            // undefined enum number.
            throw new System.ArgumentOutOfRangeException(nameof(chargeCardType), chargeCardType, null);
        }
    }
}
