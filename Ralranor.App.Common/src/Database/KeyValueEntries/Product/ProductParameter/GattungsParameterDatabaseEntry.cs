/*
 * Converts a GattungsParameter between its live form and a storable entry. ToParameterValue
 * rebuilds the parameter, passing Id and Title to its constructor and setting the shared display
 * fields, the icon and the explanation afterwards; FromParameterValue reads them back into a new
 * entry. Both mappings must list the same properties, since any property left out of either is
 * dropped on a save and reload.
 */
namespace Ralranor.App.Common.Database.KeyValueEntries.Product.ProductParameter
{
    using Ralranor.App.Common.ProductPresentation.ProductParameter;
    using Ralranor.App.Core.Architecture;
    using Ralranor.Api.Core.Contracts;
    using Ralranor.App.Core.Contracts.UserInterface.Style;

    public class GattungsParameterDatabaseEntry : ParameterValueAppDatabaseEntry
    {
        /// <summary>
        /// Kept as an interface reference; the entry holds whatever text resource the live
        /// parameter had, with no conversion in either direction.
        /// </summary>
        public ITextResource Explanation { get; set; }

        public string Id { get; set; }

        public IImage GattungsIcon { get; set; }

        public string Title { get; set; }

        public override ParameterValueApp ToParameterValue(ICoreApp coreApp)
        {
            return new GattungsParameter(Id, Title)
            {
                AdditionalActionImage = AdditionalActionImage,
                AdditionalActionImageVisibility = AdditionalActionImageVisibility,
                SelectedItemAsString = SelectedItemAsString,
                TestAutomationId = TestAutomationId,
                UserSelection = UserSelection,
                ValueAssigningInProgressVisibility = ValueAssigningInProgressVisibility,
                IsSelectedImage = IsSelectedImage,
                GattungsIcon = GattungsIcon,
                Explanation = Explanation
            };
        }

        /// <summary>
        /// Returns null for a null parameter, so callers must handle a null entry; the result is
        /// typed as the base entry class.
        /// </summary>
        public static ParameterValueAppDatabaseEntry FromParameterValue(GattungsParameter parameterValue)
        {
            if (parameterValue == null)
            {
                return null;
            }

            return new GattungsParameterDatabaseEntry()
            {
                AdditionalActionImage = parameterValue.AdditionalActionImage,
                AdditionalActionImageVisibility = parameterValue.AdditionalActionImageVisibility,
                SelectedItemAsString = parameterValue.SelectedItemAsString,
                TestAutomationId = parameterValue.TestAutomationId,
                UserSelection = parameterValue.UserSelection,
                ValueAssigningInProgressVisibility = parameterValue.ValueAssigningInProgressVisibility,
                IsSelectedImage = parameterValue.IsSelectedImage,
                GattungsIcon = parameterValue.GattungsIcon,
                Id = parameterValue.Id,
                Title = parameterValue.Title,
                Explanation = parameterValue.Explanation
            };
        }
    }
}
