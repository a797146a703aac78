/*
 * A selectable price level identified by Id, with a title, an explanation and icons. The
 * constructor sets the title, which also fills the displayed selection text and hides the loading
 * indicator. Applying it to a product parameter sets that parameter's icon and marks it as not
 * empty.
 */
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Module.Ticketing.ProductParameter;
using Ralranor.App.UITest.Shared;

namespace Ralranor.App.Common.ProductPresentation.ProductParameter
{
    public class PriceLevelParameter : ParameterValueApp
    {
        private string _title;

        public PriceLevelParameter(string priceLevelId, string priceLevelTitle)
        {
            Id = priceLevelId;
            // Shows the selected text in the default color, unlike the attention color that
            // passengers use.
            GetCurrentSelectedItemStringColor = () => ParameterConfig.DefaultTextColor;
            Title = priceLevelTitle;
            TestAutomationId = UITestAutomation.Ticketing.PriceLevelParameterTestAutomationId;
        }

        public override string TestAutomationIdListSelection
        {
            get
            {
                // With an Id, the test id becomes TestAutomationId + "_" + Id, so each price level
                // in a list can be told apart.
                if (Id != null)
                {
                    return TestAutomationId + "_" + Id;
                }
                return TestAutomationId;
            }
        }

        public ITextResource Explanation { get; set; }
        public string Id { get; set; }

        public IImage PriceLevelIcon { get; set; }

        public IImage InactivePriceLevelIcon { get; set; }

        public string Title
        {
            get => _title; set
            {
                _title = value;
                SelectedItemAsString = value;
                ValueAssigningInProgressVisibility = Core.Utilities.VisibilityState.InVisible;

            }
        }

        public override void SetProductParameters(ProductParameterApp productParameter)
        {
            // Unlike PassengerParameter, this does not check for null, so the caller must pass a
            // product parameter. A chosen price level is never treated as empty.
            productParameter.Icon = PriceLevelIcon;
            productParameter.IsEmpty = false;
        }

        public override bool Equals(object obj)
        {
            return obj is PriceLevelParameter other && Equals(other);
        }

        protected bool Equals(PriceLevelParameter other)
        {
            // The explanation and icon are compared by reference. InactivePriceLevelIcon is left
            // out of both equality and the hash.
            return base.Equals(other) && Id == other.Id && Explanation == other.Explanation && Title == other.Title
                   && PriceLevelIcon == other.PriceLevelIcon;
        }

        public override int GetHashCode()
        {
            int hashCode = base.GetHashCode();
            hashCode = (hashCode * 397) ^ (Id != null ? Id.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (Explanation != null ? Explanation.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (Title != null ? Title.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (PriceLevelIcon != null ? PriceLevelIcon.GetHashCode() : 0);
            return hashCode;
        }
    }
}
