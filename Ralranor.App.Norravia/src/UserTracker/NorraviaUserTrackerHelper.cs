/*
 * Turns purchase details into tracking labels: a price level id becomes a product category and a
 * payment card type becomes a payment method name. Both override base helper members, and the
 * constructor forwards every dependency to the base unchanged. Unknown price levels fall back to
 * "ticket", while unknown card types throw.
 */
using System;
using Ralranor.App.Common.UserTracker;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.UserTracking;
using Ralranor.App.Module.VasWebApi.Contracts.Payment;
using Ralranor.App.Core.Architecture;

namespace Ralranor.App.Norravia.UserTracker
{
    public class NorraviaUserTrackerHelper : BaseUserTrackerHelper
	{
        public NorraviaUserTrackerHelper(ICoreApp coreApp, IPresenter presenter, IResourcesCacheService resourcesCacheService,
            IFeatureFlags featureFlags, IUserTracker userTracker = null, IUserTrackerPageAssociation pageAssociation = null)
            : base(coreApp, presenter, resourcesCacheService, featureFlags, userTracker, pageAssociation)
		{
		}

        public override string GetUserTrackerPurchaseProductCategory(string priceLevelId)
        {
            // Matching is on exact strings, so null or "054" falls to the default "ticket". For
            // example, "80" yields "ticket_ab", the same as "55".
            switch (priceLevelId)
            {
                case "54":
                case "64":
                    return "ticket";

                case "55":
                case "80":
                    return "ticket_ab";

                case "56":
                    return "ticket_bc";

                case "57":
                    return "ticket_abc";

                default: 
                    return "ticket";
            }
        }

        public override string GetPayMethodName(ChargeCardTypeEnum type)
        {
            switch (type)
            {
                case ChargeCardTypeEnum.MasterCard: return "kreditkarte_mastercard";
                case ChargeCardTypeEnum.VISA: return "kreditkarte_visa";
                case ChargeCardTypeEnum.AMEX: return "kreditkarte_amex";
                case ChargeCardTypeEnum.DebitCard: return "lastschrift";
                case ChargeCardTypeEnum.PayPal: 
                // Both PayPal variants give "paypal", so one-off and recurring PayPal payments
                // look the same in tracking.
                case ChargeCardTypeEnum.PayPalRecurring: return "paypal";
                case ChargeCardTypeEnum.Prepaid: return "prepaid";
                case ChargeCardTypeEnum.GooglePay: return "googlepay";
                case ChargeCardTypeEnum.ApplePay: return "applepay";
                case ChargeCardTypeEnum.AmazonPay: return "amazonpay";
                case ChargeCardTypeEnum.Klarna: return "klarna";

                // Any value not listed here, including an undefined number cast to the enum,
                // raises this exception with that value attached.
                default: throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }
        }
	}
}
