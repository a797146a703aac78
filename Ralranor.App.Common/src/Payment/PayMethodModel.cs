/*
 * Holds one payment method as a menu entry, keeping its display texts, colours, prepaid balance
 * and the images that follow from its state. Type and Mode are stored through the base Get/Set
 * store, and each of their setters recomputes CardTypeImage, so the icon matches whichever value
 * arrives last. IsActivatedPayment swaps IndicatorImage in the same way. SetPayMethod copies
 * another instance's settable state onto this one, and ReferenceNumber and Hint keep the values
 * given at construction.
 */
using Newtonsoft.Json;
using Ralranor.App.Common.BarcodeImplemantation;
using Ralranor.App.Common.Theme;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Module.VasWebApi.Contracts.Payment;
using Ralranor.App.Module.VasWebApi.Models.Shop;

namespace Ralranor.App.Common.Payment
{
    public class PayMethodModel : MenuItem
    {
        public PayMethodModel()
        {

        }

        /// <summary>
        /// Type is assigned before Mode, so the image picked in Type's setter still sees the
        /// default Mode; Mode's setter then recomputes it. Hint joins the two texts with a space,
        /// so "VISA" and "1234" give "VISA 1234", and a null subTitle leaves a trailing space.
        /// </summary>
        public PayMethodModel(ChargeCardTypeEnum type, PayMethodModeEnum mode, string infoText, string subTitle, string referenceNumber)
        {
            Type = type;
            Mode = mode;
            Title = infoText;
            SubTitle = subTitle;
            Hint = infoText + " " + subTitle;
            ReferenceNumber = referenceNumber;
            // Assigning false, although it is already the default, runs the setter, which sets
            // IndicatorImage to the inactive checkmark instead of leaving it null.
            IsActivatedPayment = false;
        }

        /// <summary>
        /// These are get-only, so only the parameterised constructor sets them; SetPayMethod cannot
        /// copy them, and the parameterless constructor leaves them null.
        /// </summary>
        public string ReferenceNumber { get; }
        public string Hint { get; }

        /// <summary>
        /// The image properties are left out of Newtonsoft.Json serialisation. Their setters are
        /// private, so they change only as a side effect of IsActivatedPayment, Type or Mode.
        /// </summary>
        [JsonIgnore]
        public IImage IndicatorImage
        {
            get => Get<IImage>();
            private set => Set(value);
        }

        [JsonIgnore]
        public IImage CardTypeImage
        {
            get => Get<IImage>();
            private set => Set(value);
        }

        public bool IsActivatedPayment
        {
            get => Get<bool>();
            set 
            {
                Set(value);
                IndicatorImage = value ? CommonImageRessource.ICON_CHECKMARK_ACTIVE : CommonImageRessource.ICON_CHECKMARK_INACTIVE;
            }
        }

        public decimal? PrepaidAmount
        {
            // The getter reads the stored value as decimal?, the same type the setter stores.
            get => Get<decimal?>();
            set => Set(value);
        }

        public string PrepaidCurrency
        {
            get => Get<string>();
            set => Set(value);
        }

        [JsonIgnore]
        public IImage TopUpImage => CommonImageRessource.ICON_PAYMENTS_TOP_UP;

        /// <summary>
        /// This is computed on each read: Visible only for Prepaid methods and collapsed for every
        /// other type.
        /// </summary>
        public VisibilityState TopUpImageVisibility => Type == ChargeCardTypeEnum.Prepaid ? VisibilityState.Visible : VisibilityState.Collabsed;

        public IColor ColorBackground
        {
            get => Get<IColor>();
            set => Set(value);
        }

        public IColor ColorForeground
        {
            get => Get<IColor>();
            set => Set(value);
        }

        public IColor ColorForegroundSecondary
        {
            get => Get<IColor>();
            set => Set(value);
        }

        public ChargeCardTypeEnum Type
        {
            get => Get<ChargeCardTypeEnum>();
            set
            {
                Set(value);
                CardTypeImage = ConvertPaymentMethodToImage();
            }
        }

        /// <summary>
        /// Mode's setter also recomputes the image because the generic-card branch in
        /// ConvertPaymentMethodToImage depends on Mode.
        /// </summary>
        public PayMethodModeEnum Mode
        {
            get => Get<PayMethodModeEnum>();
            set
            {
                Set(value);
                CardTypeImage = ConvertPaymentMethodToImage();
            }
        }

        public VasWebApiPayMethod WebApiPayMethod { get; set; }

        /// <summary>
        /// Copies state from basePayMethod through the normal setters, so IndicatorImage and
        /// CardTypeImage are rebuilt. Because Type is set before Mode, the final image reflects
        /// both values. basePayMethod must not be null.
        /// </summary>
        public void SetPayMethod(PayMethodModel basePayMethod)
        {
            ColorBackground = basePayMethod.ColorBackground;
            ColorForeground = basePayMethod.ColorForeground;
            ColorForegroundSecondary = basePayMethod.ColorForegroundSecondary;
            IsActivatedPayment = basePayMethod.IsActivatedPayment;
            IsEnabled = basePayMethod.IsEnabled;
            IsVisible = basePayMethod.IsVisible;
            PrepaidAmount = basePayMethod.PrepaidAmount;
            PrepaidCurrency = basePayMethod.PrepaidCurrency;
            ShowDivider = basePayMethod.ShowDivider;
            SubTitle = basePayMethod.SubTitle;
            Title = basePayMethod.Title;
            Type = basePayMethod.Type;
            Mode = basePayMethod.Mode;
            WebApiPayMethod = basePayMethod.WebApiPayMethod;
        }

        /// <summary>
        /// Maps the card type to its icon, and both PayPal types share one icon. For the generic
        /// group, Mode decides: DinersClub with Corporate gives the company icon, while DinersClub
        /// with any other mode gives the card icon. Unlisted types fall to the card icon whatever
        /// the Mode.
        /// </summary>
        private IImage ConvertPaymentMethodToImage()
        {
            switch (Type)
            {
                case ChargeCardTypeEnum.MasterCard:
                    return CommonImageRessource.ICON_PAYMENTS_MASTERCARD;
                case ChargeCardTypeEnum.VISA:
                    return CommonImageRessource.ICON_PAYMENTS_VISA;
                case ChargeCardTypeEnum.AmericanExpress_AMEX:
                    return CommonImageRessource.ICON_PAYMENTS_AMEX;
                case ChargeCardTypeEnum.LastSchrift:
                    return CommonImageRessource.ICON_PAYMENTS_SEPA;
                case ChargeCardTypeEnum.PayPalECS:
                    return CommonImageRessource.ICON_PAYMENTS_PAYPAL;
                case ChargeCardTypeEnum.PayPal:
                    return CommonImageRessource.ICON_PAYMENTS_PAYPAL;
                case ChargeCardTypeEnum.HandyRechnung:
                    return CommonImageRessource.ICON_PAYMENTS_HANDYRECHNUNG;
                case ChargeCardTypeEnum.GooglePay:
                    return CommonImageRessource.ICON_PAYMENTS_GOOGLE_PAY;
                case ChargeCardTypeEnum.Prepaid:
                    return CommonImageRessource.ICON_PAYMENTS_PREPAY;
                case ChargeCardTypeEnum.AmazonPay:
                    return CommonImageRessource.ICON_PAYMENTS_AMAZON_PAY;
                case ChargeCardTypeEnum.ApplePay:
                    return CommonImageRessource.ICON_PAYMENTS_APPLEPAY;
                case ChargeCardTypeEnum.Klarna:
                    return CommonImageRessource.ICON_PAYMENTS_KLARNA;
                case ChargeCardTypeEnum.Not_configured:
                case ChargeCardTypeEnum.DinersClub:
                case ChargeCardTypeEnum.JCB:
                case ChargeCardTypeEnum.BankTransfer:
                case ChargeCardTypeEnum.EPS:
                case ChargeCardTypeEnum.CreditCard_Generic:
                    if (Mode == PayMethodModeEnum.Corporate)
                    {
                        return CommonImageRessource.ICON_PAYMENTS_COMPANY;
                    }
                    else
                    {
                        return CommonImageRessource.ICON_PAYMENTS_CARD;
                    }
                default:
                    return CommonImageRessource.ICON_PAYMENTS_CARD;
            }
        }
    }
}
