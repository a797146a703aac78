/*
 * A selectable tariff class option carrying an id, a title and a price, with a combined
 * title-and-price text for display. The Title setter mirrors the title into the displayed string,
 * hides the progress indicator and announces TitleAndPriceString. SetProductParameters passes the
 * icon to the product parameter and marks it filled. Equality and hashing cover Id, Price, Title
 * and the icon.
 */
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Module.Ticketing.ProductParameter;
using Ralranor.App.UITest.Shared;

namespace Ralranor.App.Common.ProductPresentation.ProductParameter
{
    public class TariffClassParameter : ParameterValueApp
    {
        private string _title;

        public TariffClassParameter(string tariffClassId, string tariffClassTitle, decimal price)
        {
            Id = tariffClassId;
            GetCurrentSelectedItemStringColor = () => ParameterConfig.DefaultTextColor;
            Title = tariffClassTitle;
            Price = price;
            TestAutomationId = UITestAutomation.Ticketing.TariffClassParameterTestAutomationId;
        }

        public override string TestAutomationIdListSelection
        {
            get { return Id != null ? TestAutomationId + "_" + Id : TestAutomationId; }
        }

        public ITextResource Explanation { get; set; }

        public string Id { get; set; }

        public decimal Price { get; set; }

        public string PriceString
        {
            // The N format uses the current culture's grouping and decimal digits, and the
            // non-breaking space keeps the euro sign on the same line as the amount; in en-US,
            // 1234.5 gives "1,234.50 €".
            get { return string.Format("{0:N}\u00A0€", Price); }
        }

        public string TitleAndPriceString
        {
            get { return Title + " - " + PriceString; }
        }

        public IImage TariffClassIcon { get; set; }

        public string Title
        {
            get { return _title; }
            set
            {
                _title = value;
                SelectedItemAsString = value;
                ValueAssigningInProgressVisibility = Core.Utilities.VisibilityState.Collapsed;
                // Raised here because TitleAndPriceString is built from Title.
                OnPropertyChanged(nameof(TitleAndPriceString));
            }
        }
        
        public override void SetProductParameters(ProductParameterApp productParameter)
        {
            productParameter.Icon = TariffClassIcon;
            productParameter.IsEmpty = false;
        }

        public override bool Equals(object obj)
        {
            return obj is TariffClassParameter parameter && Equals(parameter);
        }

        protected bool Equals(TariffClassParameter other)
        {
            return base.Equals(other) && Id == other.Id && Price == other.Price && Title == other.Title &&
                   TariffClassIcon == other.TariffClassIcon;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = base.GetHashCode();
                // Null members add 0, and unchecked lets the multiplication by 397 wrap on
                // overflow.
                hashCode = (hashCode * 397) ^ (Id?.GetHashCode() ?? 0);
                hashCode = (hashCode * 397) ^ Price.GetHashCode();
                hashCode = (hashCode * 397) ^ (Title?.GetHashCode() ?? 0);
                hashCode = (hashCode * 397) ^ (TariffClassIcon?.GetHashCode() ?? 0);
                return hashCode;
            }
        }
    }
}
