/*
 * Converts a ReturnDateParameter between its live form and a storable entry holding the allowed
 * range and the chosen date. ToParameterValue builds the parameter from MaxCount and TimeUnit,
 * then sets SelectedDate, MaxDate and MinDate from the entry. FromParameterValue copies all five
 * values, plus the shared display fields, into a new entry.
 */
using System;

namespace Ralranor.App.Common.Database.KeyValueEntries.Product.ProductParameter
{
    using Ralranor.App.Common.ProductPresentation.ProductParameter;
    using Ralranor.App.Core.Architecture;
    using Ralranor.App.Module.PurchaseConfiguration;

    public class ReturnDateParameterDatabaseEntry : ParameterValueAppDatabaseEntry
    {
        /// <summary>
        /// Goes with TimeUnit into the constructor; these two are the only constructor arguments
        /// when the parameter is rebuilt.
        /// </summary>
        public int MaxCount { get; set; }

        /// <summary>
        /// DateTime properties hold default(DateTime) when never set, so an entry built without
        /// FromParameterValue restores that value rather than no date.
        /// </summary>
        public DateTime SelectedDate { get; set; }

        public TimeUnitType TimeUnit { get; set; }

        public DateTime MaxDate { get; set; }

        public DateTime MinDate { get; set; }

        public override ParameterValueApp ToParameterValue(ICoreApp coreApp)
        {
            // The stored dates are assigned after the constructor has run, so they replace any
            // dates the constructor set from MaxCount and TimeUnit.
            return new ReturnDateParameter(MaxCount, TimeUnit)
            {
                AdditionalActionImage = AdditionalActionImage,
                AdditionalActionImageVisibility = AdditionalActionImageVisibility,
                SelectedItemAsString = SelectedItemAsString,
                TestAutomationId = TestAutomationId,
                UserSelection = UserSelection,
                ValueAssigningInProgressVisibility = ValueAssigningInProgressVisibility,
                IsSelectedImage = IsSelectedImage,
                SelectedDate = SelectedDate,
                MaxDate = MaxDate,
                MinDate = MinDate
            };
        }

        public static ParameterValueAppDatabaseEntry FromParameterValue(ReturnDateParameter parameterValue)
        {
            if (parameterValue == null)
            {
                return null;
            }

            return new ReturnDateParameterDatabaseEntry()
            {
                AdditionalActionImage = parameterValue.AdditionalActionImage,
                AdditionalActionImageVisibility = parameterValue.AdditionalActionImageVisibility,
                SelectedItemAsString = parameterValue.SelectedItemAsString,
                TestAutomationId = parameterValue.TestAutomationId,
                UserSelection = parameterValue.UserSelection,
                ValueAssigningInProgressVisibility = parameterValue.ValueAssigningInProgressVisibility,
                IsSelectedImage = parameterValue.IsSelectedImage,
                TimeUnit = parameterValue.TimeUnit,
                MaxCount = parameterValue.MaxCount,
                SelectedDate = parameterValue.SelectedDate,
                MaxDate = parameterValue.MaxDate,
                MinDate = parameterValue.MinDate
            };
        }
    }
}
