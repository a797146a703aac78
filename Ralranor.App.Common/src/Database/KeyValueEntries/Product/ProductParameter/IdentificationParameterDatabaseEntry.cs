/*
 * Converts an IdentificationParameter between its live form and a storable entry that keeps the
 * required identification type and the entered number. ToParameterValue needs the ICoreApp because
 * the parameter's constructor takes it together with Type; IdentificationNumber and the shared
 * display fields are set after construction. FromParameterValue copies the same fields back into a
 * new entry, returning null for a null input.
 */
using System;

namespace Ralranor.App.Common.Database.KeyValueEntries.Product.ProductParameter
{
    using Ralranor.App.Common.ProductPresentation.ProductParameter;
    using Ralranor.App.Core.Architecture;
    using Ralranor.App.Module.PurchaseConfiguration;

    public class IdentificationParameterDatabaseEntry : ParameterValueAppDatabaseEntry
    {
        /// <summary>
        /// Passed to the constructor rather than set later, so a rebuilt parameter is created with
        /// this type before the stored number is applied.
        /// </summary>
        public PricedProductRefTypeOffEntitlementRequired Type { get; set; }

        /// <summary>
        /// Assigned in the initializer after the constructor has run, so it replaces any number the
        /// constructor set.
        /// </summary>
        public string IdentificationNumber { get; set; }

        public override ParameterValueApp ToParameterValue(ICoreApp coreApp)
        {
            return new IdentificationParameter(coreApp, Type)
            {
                AdditionalActionImage = AdditionalActionImage,
                AdditionalActionImageVisibility = AdditionalActionImageVisibility,
                SelectedItemAsString = SelectedItemAsString,
                TestAutomationId = TestAutomationId,
                UserSelection = UserSelection,
                ValueAssigningInProgressVisibility = ValueAssigningInProgressVisibility,
                IsSelectedImage = IsSelectedImage,
                IdentificationNumber = IdentificationNumber
            };
        }

        public static ParameterValueAppDatabaseEntry FromParameterValue(IdentificationParameter parameterValue)
        {
            if (parameterValue == null)
            {
                return null;
            }

            return new IdentificationParameterDatabaseEntry()
            {
                AdditionalActionImage = parameterValue.AdditionalActionImage,
                AdditionalActionImageVisibility = parameterValue.AdditionalActionImageVisibility,
                SelectedItemAsString = parameterValue.SelectedItemAsString,
                TestAutomationId = parameterValue.TestAutomationId,
                UserSelection = parameterValue.UserSelection,
                ValueAssigningInProgressVisibility = parameterValue.ValueAssigningInProgressVisibility,
                IsSelectedImage = parameterValue.IsSelectedImage,
                IdentificationNumber = parameterValue.IdentificationNumber,
                Type = parameterValue.Type
            };
        }
    }
}
