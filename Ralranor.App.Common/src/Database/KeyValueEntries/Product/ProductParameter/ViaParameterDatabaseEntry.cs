/*
 * Saves a via parameter through the fields inherited from the price level entry and rebuilds it on
 * load. ToParameterValue wraps a new PriceLevelParameter, made from the stored Id and Title,
 * inside a ViaParameter, then copies the display properties back. FromParameterValue reads the
 * same properties from a ViaParameter and returns null when given null.
 */
using Ralranor.App.Core.Architecture;
using Ralranor.App.Common.ProductPresentation.ProductParameter;

namespace Ralranor.App.Common.Database.KeyValueEntries.Product.ProductParameter
{
    /// <summary>
    /// Via parameter database entry.
    /// </summary>
    public class ViaParameterDatabaseEntry : PriceLevelParameterDatabaseEntry
    {
        /// <summary>
        /// Converts to parametervalue.
        /// </summary>
        /// <returns>The parameter value.</returns>
        /// <param name="coreApp">Core app.</param>
        public override ParameterValueApp ToParameterValue(ICoreApp coreApp)
        {
            // Title is passed twice, once to the inner PriceLevelParameter and once as the
            // ViaParameter's second constructor argument, because the entry stores only one title.
            return new ViaParameter(new PriceLevelParameter(Id, Title), Title)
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

        /// <summary>
        /// Froms the parameter value.
        /// </summary>
        /// <returns>The parameter value.</returns>
        /// <param name="parameterValue">Parameter value.</param>
        public static ParameterValueAppDatabaseEntry FromParameterValue(ViaParameter parameterValue)
        {
            // A null parameter gives a null entry rather than an empty one.
            if (parameterValue == null) { return null; }

            // The result is typed as the base entry. The Id, Title, images, visibilities, icons
            // and Explanation copied here are exactly the values ToParameterValue reads back, so
            // loading restores each of them.
            return new ViaParameterDatabaseEntry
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
