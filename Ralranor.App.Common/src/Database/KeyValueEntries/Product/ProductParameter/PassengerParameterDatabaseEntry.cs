/*
 * Converts a PassengerParameter between its live form and a storable entry holding its
 * configuration and passenger count. ToParameterValue builds the parameter from the stored
 * PassengerConfig, sets the shared display fields, and only then restores the count through
 * SetPassengerCount. FromParameterValue reads PassengerConfig and PassengerCount back into a new
 * entry.
 */
using Ralranor.App.Common.ProductPresentation.ProductParameter;
using Ralranor.App.Core.Architecture;

namespace Ralranor.App.Common.Database.KeyValueEntries.Product.ProductParameter
{
    public class PassengerParameterDatabaseEntry : ParameterValueAppDatabaseEntry
    {
        public string Title { get; set; }
        public PassengerConfig PassengerConfig { get; set; }
        /// <summary>
        /// An int that defaults to 0, so an entry created without a count restores a count of zero.
        /// </summary>
        public int PassengerCount { get; set; }

        public override ParameterValueApp ToParameterValue(ICoreApp coreApp)
        {
            var parameterValue = new PassengerParameter(coreApp, PassengerConfig)
            {
                AdditionalActionImage = AdditionalActionImage,
                AdditionalActionImageVisibility = AdditionalActionImageVisibility,
                SelectedItemAsString = SelectedItemAsString,
                TestAutomationId = TestAutomationId,
                UserSelection = UserSelection,
                ValueAssigningInProgressVisibility = ValueAssigningInProgressVisibility,
                IsSelectedImage = IsSelectedImage
            };
            // Runs after the object initializer, so the count is applied once the configuration
            // and display fields are in place; the count goes through the method rather than a
            // property assignment.
            parameterValue.SetPassengerCount(PassengerCount);
            return parameterValue;
        }

        public static ParameterValueAppDatabaseEntry FromParameterValue(PassengerParameter parameterValue)
        {
            if (parameterValue == null)
            {
                return null;
            }

            return new PassengerParameterDatabaseEntry()
            {
                AdditionalActionImage = parameterValue.AdditionalActionImage,
                AdditionalActionImageVisibility = parameterValue.AdditionalActionImageVisibility,
                SelectedItemAsString = parameterValue.SelectedItemAsString,
                TestAutomationId = parameterValue.TestAutomationId,
                UserSelection = parameterValue.UserSelection,
                ValueAssigningInProgressVisibility = parameterValue.ValueAssigningInProgressVisibility,
                IsSelectedImage = parameterValue.IsSelectedImage,
                PassengerConfig = parameterValue.PassengerConfig,
                PassengerCount = parameterValue.PassengerCount
            };
        }
    }
}
