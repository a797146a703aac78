/*
 * A parameter value for a reduction option, identified by Id and shown by its title. When it is
 * selected, it puts its ReductionIcon on the owning slot and marks that slot as filled. Equality
 * and hashing combine the base comparison with Id, explanation, title and icon.
 */
using Ralranor.Api.Core.Contracts;

using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Module.Ticketing.ProductParameter;
using Ralranor.App.UITest.Shared;

namespace Ralranor.App.Common.ProductPresentation.ProductParameter
{
    public class ReductionParameter : ParameterValueApp
    {
        public ReductionParameter(string gattungsId, string gattungsTitle)
        {
            Id = gattungsId;
            // The colour delegate is set before Title, whose setter also fills
            // SelectedItemAsString and hides the value-loading indicator.
            GetCurrentSelectedItemStringColor = () => ParameterConfig.DefaultTextColor;
            Title = gattungsTitle;
            TestAutomationId = UITestAutomation.Ticketing.ReductionParameterTestAutomationId;
        }

        /// <summary>
        /// Items in a selection list get distinct automation ids by appending "_" and the Id, for
        /// example "_7" for Id "7"; a null Id leaves the plain id.
        /// </summary>
        public override string TestAutomationIdListSelection => Id != null ? $"{TestAutomationId}_{Id}" :
            TestAutomationId;

        public ITextResource Explanation { get; set; }
        public string Id { get; set; }

        public IImage ReductionIcon { get; set; }

        private string _title;

        public string Title
        {
            get => _title;
            set
            {
                // Title and SelectedItemAsString are kept in step, because only this setter writes
                // both.
                _title = value;
                SelectedItemAsString = value;
                ValueAssigningInProgressVisibility = VisibilityState.GoneOut;
            }
        }

        public override void SetProductParameters(ProductParameterApp productParameter)
        {
            // A null ReductionIcon clears the slot icon instead of restoring EmptyIcon.
            productParameter.Icon = ReductionIcon;
            // Marking the slot filled lets ProductItem.AllParametersSet count it as set.
            productParameter.IsEmpty = false;
        }

        /// <summary>
        /// Only another ReductionParameter can be equal; every other type returns false.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj is ReductionParameter other && Equals(other);
        }

        protected bool Equals(ReductionParameter other)
        {
            return base.Equals(other) && Id == other.Id && Explanation == other.Explanation && Title == other.Title && ReductionIcon == other.ReductionIcon;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // The hash is built from the same fields that Equals compares, each combined with
                // the 397 multiply-and-xor step, so objects that are equal also hash the same.
                int hashCode = base.GetHashCode();
                hashCode = (hashCode * 397) ^ (Id?.GetHashCode() ?? 0);
                hashCode = (hashCode * 397) ^ (Explanation?.GetHashCode() ?? 0);
                hashCode = (hashCode * 397) ^ (Title?.GetHashCode() ?? 0);
                hashCode = (hashCode * 397) ^ (ReductionIcon?.GetHashCode() ?? 0);
                return hashCode;
            }
        }
    }
}
