/*
 * Converts a PriceLevelParameter between its live form and a storable entry. ToParameterValue
 * passes Id and Title to the constructor and then sets the shared display fields, both icons and
 * the explanation; FromParameterValue reads the same values back into a new entry and returns null
 * for a null input. The two mappings must stay in step, because a property left out of either is
 * lost across a save and reload.
 */
namespace Ralranor.App.Common.Database.KeyValueEntries.Product.ProductParameter
{
    using Ralranor.App.Common.ProductPresentation.ProductParameter;
    using Ralranor.App.Core.Architecture;
    using Ralranor.Api.Core.Contracts;
    using Ralranor.App.Core.Contracts.UserInterface.Style;

    public class PriceLevelParameterDatabaseEntry : ParameterValueAppDatabaseEntry
    {
        public ITextResource Explanation { get; set; }

        public string Id { get; set; }

        public string Title { get; set; }

        /// <summary>
        /// PriceLevelIcon and InactivePriceLevelIcon are mapped separately in both directions, so
        /// each must appear in both ToParameterValue and FromParameterValue.
        /// </summary>
        public IImage PriceLevelIcon { get; set; }

        public IImage InactivePriceLevelIcon { get; set; }

        public override ParameterValueApp ToParameterValue(ICoreApp coreApp)
        {
            // Id and Title go to the constructor, so they are in place before any initializer
            // assignment runs.
            return new PriceLevelParameter(Id, Title)
            {
                AdditionalActionImage = AdditionalActionImage,
                AdditionalActionImageVisibility = AdditionalActionImageVisibility,
                SelectedItemAsString = SelectedItemAsString,
                TestAutomationId = TestAutomationId,
                UserSelection = UserSelection,
                ValueAssigningInProgressVisibility = ValueAssigningInProgressVisibility,
                IsSelectedImage = IsSelectedImage,
                PriceLevelIcon = PriceLevelIcon,
                InactivePriceLevelIcon = InactivePriceLevelIcon,
                Explanation = Explanation
            };
        }

        public static ParameterValueAppDatabaseEntry FromParameterValue(PriceLevelParameter parameterValue)
        {
            if (parameterValue == null)
            {
                return null;
            }

            return new PriceLevelParameterDatabaseEntry()
            {
                AdditionalActionImage = parameterValue.AdditionalActionImage,
                AdditionalActionImageVisibility = parameterValue.AdditionalActionImageVisibility,
                SelectedItemAsString = parameterValue.SelectedItemAsString,
                TestAutomationId = parameterValue.TestAutomationId,
                UserSelection = parameterValue.UserSelection,
                ValueAssigningInProgressVisibility = parameterValue.ValueAssigningInProgressVisibility,
                IsSelectedImage = parameterValue.IsSelectedImage,
                PriceLevelIcon = parameterValue.PriceLevelIcon,
                InactivePriceLevelIcon = parameterValue.InactivePriceLevelIcon,
                Id = parameterValue.Id,
                Title = parameterValue.Title,
                Explanation = parameterValue.Explanation
            };
        }
    }
}
