/*
 * Converts a ReductionParameter between its live form and a storable entry. ToParameterValue
 * passes Id and Title to the constructor and sets the shared display fields, ReductionIcon and
 * Explanation afterwards; FromParameterValue copies all of them back into a new entry. A property
 * added to the parameter has to be added to both mappings, or it is dropped when the entry is
 * saved and read again.
 */
namespace Ralranor.App.Common.Database.KeyValueEntries.Product.ProductParameter
{
    using Ralranor.App.Common.ProductPresentation.ProductParameter;
    using Ralranor.App.Core.Architecture;
    using Ralranor.Api.Core.Contracts;
    using Ralranor.App.Core.Contracts.UserInterface.Style;

    public class ReductionParameterDatabaseEntry : ParameterValueAppDatabaseEntry
    {
        public ITextResource Explanation { get; set; }

        public string Id { get; set; }

        /// <summary>
        /// Held as an IImage reference and passed across unchanged in both directions, with no
        /// conversion here.
        /// </summary>
        public IImage ReductionIcon { get; set; }

        public string Title { get; set; }

        public override ParameterValueApp ToParameterValue(ICoreApp coreApp)
        {
            return new ReductionParameter(Id, Title)
            {
                AdditionalActionImage = AdditionalActionImage,
                AdditionalActionImageVisibility = AdditionalActionImageVisibility,
                SelectedItemAsString = SelectedItemAsString,
                TestAutomationId = TestAutomationId,
                UserSelection = UserSelection,
                ValueAssigningInProgressVisibility = ValueAssigningInProgressVisibility,
                IsSelectedImage = IsSelectedImage,
                ReductionIcon = ReductionIcon,
                Explanation = Explanation
            };
        }

        /// <summary>
        /// A null parameter yields a null entry rather than an empty one, so callers storing the
        /// result must allow for null.
        /// </summary>
        public static ParameterValueAppDatabaseEntry FromParameterValue(ReductionParameter parameterValue)
        {
            if (parameterValue == null)
            {
                return null;
            }

            return new ReductionParameterDatabaseEntry()
            {
                AdditionalActionImage = parameterValue.AdditionalActionImage,
                AdditionalActionImageVisibility = parameterValue.AdditionalActionImageVisibility,
                SelectedItemAsString = parameterValue.SelectedItemAsString,
                TestAutomationId = parameterValue.TestAutomationId,
                UserSelection = parameterValue.UserSelection,
                ValueAssigningInProgressVisibility = parameterValue.ValueAssigningInProgressVisibility,
                IsSelectedImage = parameterValue.IsSelectedImage,
                ReductionIcon = parameterValue.ReductionIcon,
                Id = parameterValue.Id,
                Title = parameterValue.Title,
                Explanation = parameterValue.Explanation
            };
        }
    }
}
