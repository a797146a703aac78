using Ralranor.Api.Core.Contracts;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Common.ProductPresentation.ProductParameter;

namespace Ralranor.App.Common.Database.KeyValueEntries.Product.ProductParameter
{
    /// <summary>
    /// Validity parameter database entry.
    /// </summary>
    public class ValidityParameterDatabaseEntry : ParameterValueAppDatabaseEntry
    {
        /// <summary>
        /// Gets or sets the explanation.
        /// </summary>
        /// <value>The explanation.</value>
        public ITextResource Explanation { get; set; }

        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>The identifier.</value>
        public string Id { get; set; }

        /// <summary>
        /// Gets or sets the validity icon.
        /// </summary>
        /// <value>The validity icon.</value>
        public IImage ValidityIcon { get; set; }

        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        /// <value>The title.</value>
        public string Title { get; set; }

        /// <summary>
        /// Gets or sets the price.
        /// </summary>
        /// <value>The price.</value>
        public decimal Price { get; set; }

        /// <summary>
        /// Converts to parametervalue.
        /// </summary>
        /// <returns>The parameter value.</returns>
        /// <param name="coreApp">Core app.</param>
        public override ParameterValueApp ToParameterValue(ICoreApp coreApp)
        {
            // Rebuilds the runtime parameter from the stored fields. Id, Title and Price go
            // through the constructor and everything else through initializers, so a new stored
            // property has to be added both here and in FromParameterValue or it is lost on a
            // round trip.
            return new ValidityParameter(Id, Title, Price)
            {
                AdditionalActionImage = AdditionalActionImage,
                AdditionalActionImageVisibility = AdditionalActionImageVisibility,
                SelectedItemAsString = SelectedItemAsString,
                TestAutomationId = TestAutomationId,
                UserSelection = UserSelection,
                ValueAssigningInProgressVisibility = ValueAssigningInProgressVisibility,
                IsSelectedImage = IsSelectedImage,
                ValidityIcon = ValidityIcon,
                Explanation = Explanation
            };
        }

        /// <summary>
        /// Froms the parameter value.
        /// </summary>
        /// <returns>The parameter value.</returns>
        /// <param name="parameterValue">Parameter value.</param>
        public static ParameterValueAppDatabaseEntry FromParameterValue(ValidityParameter parameterValue)
        {
            // A null parameter gives a null entry instead of an empty one, so callers that store
            // or convert the result must allow for null.
            if (parameterValue == null) { return null; }

            // Copies every field that ToParameterValue reads back. Price is a decimal and is
            // carried over exactly, with no rounding.
            return new ValidityParameterDatabaseEntry
            {
                AdditionalActionImage = parameterValue.AdditionalActionImage,
                AdditionalActionImageVisibility = parameterValue.AdditionalActionImageVisibility,
                SelectedItemAsString = parameterValue.SelectedItemAsString,
                TestAutomationId = parameterValue.TestAutomationId,
                UserSelection = parameterValue.UserSelection,
                ValueAssigningInProgressVisibility = parameterValue.ValueAssigningInProgressVisibility,
                IsSelectedImage = parameterValue.IsSelectedImage,
                ValidityIcon = parameterValue.ValidityIcon,
                Id = parameterValue.Id,
                Title = parameterValue.Title,
                Explanation = parameterValue.Explanation,
                Price = parameterValue.Price
            };
        }
    }
}
