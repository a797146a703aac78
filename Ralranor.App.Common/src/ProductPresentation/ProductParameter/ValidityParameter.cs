/*
 * A selectable validity option with an id, a title and a price, with Id kept in the base property
 * store. Setting a non-null Id also rewrites TestAutomationId with the id as a suffix. The Title
 * setter updates the displayed string, hides the progress indicator and announces
 * TitleAndPriceString. SetProductParameters passes the icon over and marks the product parameter
 * filled.
 */
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Module.Ticketing.ProductParameter;
using Ralranor.App.UITest.Shared;

namespace Ralranor.App.Common.ProductPresentation.ProductParameter
{
    public class ValidityParameter : ParameterValueApp
    {
        private string _title;

        public ValidityParameter(string validityId, string validityTitle, decimal price)
        {
            Id = validityId;
            GetCurrentSelectedItemStringColor = () => ParameterConfig.DefaultTextColor;
            Title = validityTitle;
            Price = price;

            // Assigned after Id, so it replaces the suffixed value the Id setter just wrote;
            // TestAutomationIdListSelection appends the id itself.
            TestAutomationId = UITestAutomation.Ticketing.ValidityParameterTestAutomationId;
        }

        public override string TestAutomationIdListSelection
        {
            get { return Id != null ? TestAutomationId + "_" + Id : TestAutomationId; }
        }

        public ITextResource Explanation { get; set; }

        public string Id
        {
            get { return Get<string>(); }
            set
            {
                base.Set(value);

                if (value != null)
                {
                    TestAutomationId = $"{UITestAutomation.Ticketing.ValidityParameterTestAutomationId}_{value}";
                }
            }
        }

        public decimal Price { get; set; }

        public string PriceString
        {
            // Culture-dependent N formatting followed by a non-breaking space before the euro
            // sign; in de-DE, 9.9 gives "9,90 €".
            get { return string.Format("{0:N}\u00A0€", Price); }
        }

        public string TitleAndPriceString
        {
            get { return Title + " - " + PriceString; }
        }

        public string Title
        {
            get { return _title; }
            set
            {
                _title = value;
                SelectedItemAsString = value;
                ValueAssigningInProgressVisibility = Core.Utilities.VisibilityState.Collapsed;
                // TitleAndPriceString depends on Title, so its change is announced here.
                OnPropertyChanged(nameof(TitleAndPriceString));
            }
        }

        public IImage ValidityIcon { get; set; }

        public override void SetProductParameters(ProductParameterApp productParameter)
        {
            productParameter.Icon = ValidityIcon;
            productParameter.IsEmpty = false;
        }

        public override bool Equals(object obj)
        {
            return obj is ValidityParameter parameter && Equals(parameter);
        }

        protected bool Equals(ValidityParameter other)
        {
            return base.Equals(other) && Id == other.Id && Price == other.Price && Title == other.Title &&
                   ValidityIcon == other.ValidityIcon;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = base.GetHashCode();
                // Null members add 0, and unchecked lets the multiplication by 397 wrap on
                // overflow.
                hashCode = (hashCode * 397) ^ (Id != null ? Id.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ Price.GetHashCode();
                hashCode = (hashCode * 397) ^ (Title != null ? Title.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (ValidityIcon != null ? ValidityIcon.GetHashCode() : 0);
                return hashCode;
            }
        }
    }
}
