/*
 * A selectable service class option. The constructor fills the id, the title and a default text
 * color. The Title setter mirrors the title into the displayed string and hides the progress
 * indicator, and SetProductParameters passes the icon to the product parameter and marks it
 * filled. Equality and hashing cover Id, Explanation and Title on top of the base state.
 */
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Module.Ticketing.ProductParameter;
using Ralranor.App.UITest.Shared;

namespace Ralranor.App.Common.ProductPresentation.ProductParameter
{
    public class ServiceClassParameter : ParameterValueApp
    {
        private string _title;

        public ServiceClassParameter(string gattungsId, string gattungsTitle)
        {
            Id = gattungsId;
            GetCurrentSelectedItemStringColor = () => ParameterConfig.DefaultTextColor;
            Title = gattungsTitle;
            TestAutomationId = UITestAutomation.Ticketing.ServiceClassParameterTestAutomationId;
        }

        public override string TestAutomationIdListSelection
        {
            // Appends "_" and the id so each option in a selection list gets its own automation
            // id; a null Id leaves the plain automation id.
            get { return Id != null ? TestAutomationId + "_" + Id : TestAutomationId; }
        }

        public ITextResource Explanation { get; set; }

        public string Id { get; set; }

        public IImage ServiceClassIcon { get; set; }

        public string Title
        {
            get { return _title; }
            set
            {
                _title = value;
                SelectedItemAsString = value;
                ValueAssigningInProgressVisibility = Core.Utilities.VisibilityState.Collapsed;
            }
        }

        public override void SetProductParameters(ProductParameterApp productParameter)
        {
            productParameter.Icon = ServiceClassIcon;
            productParameter.IsEmpty = false;
        }

        public override bool Equals(object obj)
        {
            return obj is ServiceClassParameter parameter && Equals(parameter);
        }

        protected bool Equals(ServiceClassParameter other)
        {
            return base.Equals(other) && Id == other.Id && Explanation == other.Explanation && Title == other.Title;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Multiplying by 397 inside unchecked lets the combination wrap on overflow, and
                // null members add 0.
                var hashCode = base.GetHashCode();
                hashCode = (hashCode * 397) ^ (Id != null ? Id.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Explanation != null ? Explanation.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Title != null ? Title.GetHashCode() : 0);
                return hashCode;
            }
        }
    }
}
