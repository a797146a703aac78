/*
 * Converts a ServiceClassParameter between its live form and a storable entry. ToParameterValue
 * passes Id and Title to the constructor, then sets the shared display fields, ServiceClassIcon
 * and Explanation; FromParameterValue reads the same values back into a new entry. Any property
 * missing from one of the two mappings is lost on a round trip through storage.
 */
namespace Ralranor.App.Common.Database.KeyValueEntries.Product.ProductParameter
{
    using Ralranor.Api.Core.Contracts;
    using Ralranor.App.Common.ProductPresentation.ProductParameter;
    using Ralranor.App.Core.Architecture;
    using Ralranor.App.Core.Contracts.UserInterface.Style;

    public class ServiceClassParameterDatabaseEntry : ParameterValueAppDatabaseEntry
    {
        public ITextResource Explanation { get; set; }

        /// <summary>
        /// Handed to the constructor together with Title when the parameter is rebuilt, so both are
        /// set before the initializer assignments run.
        /// </summary>
        public string Id { get; set; }

        public IImage ServiceClassIcon { get; set; }

        public string Title { get; set; }

        public override ParameterValueApp ToParameterValue(ICoreApp coreApp)
        {
            return new ServiceClassParameter(Id, Title)
            {
                AdditionalActionImage = AdditionalActionImage,
                AdditionalActionImageVisibility = AdditionalActionImageVisibility,
                SelectedItemAsString = SelectedItemAsString,
                TestAutomationId = TestAutomationId,
                UserSelection = UserSelection,
                ValueAssigningInProgressVisibility = ValueAssigningInProgressVisibility,
                IsSelectedImage = IsSelectedImage,
                ServiceClassIcon = ServiceClassIcon,
                Explanation = Explanation
            };
        }

        /// <summary>
        /// Returns null for a null parameter instead of an empty entry; the result is typed as the
        /// base entry class, so callers needing ServiceClassParameterDatabaseEntry members must
        /// cast.
        /// </summary>
        public static ParameterValueAppDatabaseEntry FromParameterValue(ServiceClassParameter parameterValue)
        {
            if (parameterValue == null)
            {
                return null;
            }

            return new ServiceClassParameterDatabaseEntry()
            {
                AdditionalActionImage = parameterValue.AdditionalActionImage,
                AdditionalActionImageVisibility = parameterValue.AdditionalActionImageVisibility,
                SelectedItemAsString = parameterValue.SelectedItemAsString,
                TestAutomationId = parameterValue.TestAutomationId,
                UserSelection = parameterValue.UserSelection,
                ValueAssigningInProgressVisibility = parameterValue.ValueAssigningInProgressVisibility,
                IsSelectedImage = parameterValue.IsSelectedImage,
                ServiceClassIcon = parameterValue.ServiceClassIcon,
                Id = parameterValue.Id,
                Title = parameterValue.Title,
                Explanation = parameterValue.Explanation
            };
        }
    }
}
