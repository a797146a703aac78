/*
 * Converts a TicketHolderParameter between its live form and a storable entry holding a title, the
 * holder configuration and the current holder. The holder itself is saved through
 * TicketHolderDatabaseEntry, so ToParameterValue turns it back into a TicketHolder before building
 * the parameter, and FromParameterValue turns the live holder into an entry; all other fields are
 * copied as they are.
 */
namespace Ralranor.App.Common.Database.KeyValueEntries.Product.ProductParameter
{
    using Ralranor.App.Common.ProductPresentation.ProductParameter;
    using Ralranor.App.Common.ProductPresentation.ProductParameter.TicketHolder;
    using Ralranor.App.Core.Architecture;

    public class TicketHolderParameterDatabaseEntry : ParameterValueAppDatabaseEntry
    {
        public string Title { get; set; }
        public TicketHolderConfig TicketHolderConfig { get; set; }
        /// <summary>
        /// May be null; ToParameterValue then passes a null holder to the constructor instead of
        /// calling ToTicketHolder on null.
        /// </summary>
        public TicketHolderDatabaseEntry CurrentTicketHolder { get; set; }

        public override ParameterValueApp ToParameterValue(ICoreApp coreApp)
        {
            // The holder and TicketHolderConfig go to the constructor, while Title is assigned
            // afterwards in the initializer, so the stored title replaces any title the
            // constructor set.
            return new TicketHolderParameter(coreApp, CurrentTicketHolder?.ToTicketHolder(), TicketHolderConfig)
            {
                AdditionalActionImage = AdditionalActionImage,
                AdditionalActionImageVisibility = AdditionalActionImageVisibility,
                SelectedItemAsString = SelectedItemAsString,
                TestAutomationId = TestAutomationId,
                UserSelection = UserSelection,
                ValueAssigningInProgressVisibility = ValueAssigningInProgressVisibility,
                IsSelectedImage = IsSelectedImage,
                Title = Title
            };
        }

        public static ParameterValueAppDatabaseEntry FromParameterValue(TicketHolderParameter parameterValue)
        {
            if (parameterValue == null)
            {
                return null;
            }

            return new TicketHolderParameterDatabaseEntry()
            {
                AdditionalActionImage = parameterValue.AdditionalActionImage,
                AdditionalActionImageVisibility = parameterValue.AdditionalActionImageVisibility,
                SelectedItemAsString = parameterValue.SelectedItemAsString,
                TestAutomationId = parameterValue.TestAutomationId,
                UserSelection = parameterValue.UserSelection,
                ValueAssigningInProgressVisibility = parameterValue.ValueAssigningInProgressVisibility,
                IsSelectedImage = parameterValue.IsSelectedImage,
                Title = parameterValue.Title,
                CurrentTicketHolder = TicketHolderDatabaseEntry.FromTicketHolder(parameterValue.CurrentTicketHolder),
                TicketHolderConfig = parameterValue.TicketHolderConfig
            };
        }
    }
}
