/*
 * Converts a TariffClassParameter between its live form and a storable entry that also keeps a
 * price. ToParameterValue passes Id, Title and Price to the constructor, then sets the shared
 * display fields, TariffClassIcon and Explanation; FromParameterValue reads all of these back into
 * a new entry and returns null for a null input. Both mappings must list the same properties, or a
 * value is dropped across a save and reload.
 */
namespace Ralranor.App.Common.Database.KeyValueEntries.Product.ProductParameter
{
    using Ralranor.Api.Core.Contracts;
    using Ralranor.App.Common.ProductPresentation.ProductParameter;
    using Ralranor.App.Core.Architecture;
    using Ralranor.App.Core.Contracts.UserInterface.Style;

    public class TariffClassParameterDatabaseEntry : ParameterValueAppDatabaseEntry
    {
        public ITextResource Explanation { get; set; }

        public string Id { get; set; }

        public IImage TariffClassIcon { get; set; }

        public string Title { get; set; }

        /// <summary>
        /// Stored as decimal, so the amount comes back exactly as captured, with no binary
        /// rounding; it defaults to 0 when an entry is built without FromParameterValue.
        /// </summary>
        public decimal Price { get; set; }

        public override ParameterValueApp ToParameterValue(ICoreApp coreApp)
        {
            // Price is a constructor argument alongside Id and Title, so it is set before any
            // initializer assignment.
            return new TariffClassParameter(Id, Title, Price)
            {
                AdditionalActionImage = AdditionalActionImage,
                AdditionalActionImageVisibility = AdditionalActionImageVisibility,
                SelectedItemAsString = SelectedItemAsString,
                TestAutomationId = TestAutomationId,
                UserSelection = UserSelection,
                ValueAssigningInProgressVisibility = ValueAssigningInProgressVisibility,
                IsSelectedImage = IsSelectedImage,
                TariffClassIcon = TariffClassIcon,
                Explanation = Explanation
            };
        }

        public static ParameterValueAppDatabaseEntry FromParameterValue(TariffClassParameter parameterValue)
        {
            if (parameterValue == null)
            {
                return null;
            }

            return new TariffClassParameterDatabaseEntry()
            {
                AdditionalActionImage = parameterValue.AdditionalActionImage,
                AdditionalActionImageVisibility = parameterValue.AdditionalActionImageVisibility,
                SelectedItemAsString = parameterValue.SelectedItemAsString,
                TestAutomationId = parameterValue.TestAutomationId,
                UserSelection = parameterValue.UserSelection,
                ValueAssigningInProgressVisibility = parameterValue.ValueAssigningInProgressVisibility,
                IsSelectedImage = parameterValue.IsSelectedImage,
                TariffClassIcon = parameterValue.TariffClassIcon,
                Id = parameterValue.Id,
                Title = parameterValue.Title,
                Explanation = parameterValue.Explanation,
                Price = parameterValue.Price
            };
        }
    }
}
