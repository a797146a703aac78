/*
 * Copies a payment method model into a variant that adds a right-arrow indicator image. The
 * constructor passes five values to the base, then SetPayMethod copies them again along with the
 * rest.
 */
using Ralranor.App.Common.Payment;
using Ralranor.App.Common.Theme;
using Ralranor.App.Core.Contracts.UserInterface.Style;

namespace Ralranor.App.Dordalio.Models
{
    public class DordalioPayMethodModel : PayMethodModel
    {
        public DordalioPayMethodModel(PayMethodModel basePayMethod)
            : base(
                basePayMethod.Type,
                basePayMethod.Mode, 
                basePayMethod.Title, 
                basePayMethod.SubTitle, 
                basePayMethod.ReferenceNumber)
        {
            SetPayMethod(basePayMethod);
        }

        /// <summary>
        /// Can be called again to refresh this instance from another model. ReferenceNumber is not
        /// copied here, so it keeps the value given at construction.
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

        public IImage IndicatorImage => CommonImageRessource.ICON_ARROW_RIGHT;

        /// <summary>
        /// Stored through the base's Get/Set under the key IsActivatedPayment.
        /// </summary>
        public bool IsActivatedPayment
        {
            get => Get<bool>("IsActivatedPayment");
            set => Set(value, "IsActivatedPayment");
        }
    }
}
