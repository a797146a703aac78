/*
 * Saves the state of a begin-date parameter value and restores it as a BeginParameter.
 * FromParameterValue copies the shared parameter fields declared on the base entry, then the date
 * range, selected date, time units, pre-selling rules and minimum rest validity. ToParameterValue
 * rebuilds the object from the same fields and needs an ICoreApp for the BeginParameter
 * constructor.
 */
using System;
using System.Collections.Generic;
using Ralranor.App.Common.ProductPresentation.ProductParameter;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Module.PurchaseConfiguration;

namespace Ralranor.App.Common.Database.KeyValueEntries.Product.ProductParameter
{
    public class BeginParameterDatabaseEntry : ParameterValueAppDatabaseEntry
    {
        #region Properties
        public int MaxCount { get; set; }
        public DateTime SelectedDate { get; set; }
        public TimeUnitType TimeUnit { get; set; }
        public DateTime MaxDate { get; set; }
        public DateTime MinDate { get; set; }
        public bool RequestStartsOnFirst { get; set; }
        public TimeUnitType RequestUnit { get; set; }
        /// <summary>
        /// Holds the same list instance as the parameter it came from, because List is a reference
        /// type. A change to the list through either object shows up in the other.
        /// </summary>
        public List<Ralranor.App.Module.Ticketing.ProductParameter.PreSellingRules> PreSellingRules { get; set; }
        public bool DateTimeNowSelected { get; set; }
        public ValidityValueTypeMinimumRestValidityTimeUnit MinimumRestValidityUnit { get; set; }
        public int MinimumRestValidityCount { get; set; }
        #endregion

        #region Methods

        /// <summary>
        /// MaxCount and TimeUnit reach the new BeginParameter only through the constructor.
        /// RequestUnit and RequestStartsOnFirst are passed to the constructor and then set again by
        /// the initializer. The initializer runs after the constructor body, so the object ends
        /// with the stored values.
        /// </summary>
        public override ParameterValueApp ToParameterValue(ICoreApp coreApp)
        {
            return new BeginParameter(coreApp, MaxCount, TimeUnit, RequestUnit, RequestStartsOnFirst)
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
                MinDate = MinDate,
                RequestStartsOnFirst = RequestStartsOnFirst,
                RequestUnit = RequestUnit,
                PreSellingRules = PreSellingRules,
                DateTimeNowSelected = DateTimeNowSelected,
                MinimumRestValidityCount = MinimumRestValidityCount,
                MinimumRestValidityUnit = MinimumRestValidityUnit
            };
        }

        /// <summary>
        /// Returns the base entry type so the result can sit in lists of mixed parameter entries. A
        /// null parameter yields null instead of an exception.
        /// </summary>
        public static ParameterValueAppDatabaseEntry FromParameterValue(BeginParameter parameterValue)
        {
            if (parameterValue == null)
                return null;

            return new BeginParameterDatabaseEntry()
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
                MinDate = parameterValue.MinDate,
                RequestStartsOnFirst = parameterValue.RequestStartsOnFirst,
                RequestUnit = parameterValue.RequestUnit,
                PreSellingRules = parameterValue.PreSellingRules,
                DateTimeNowSelected = parameterValue.DateTimeNowSelected,
                MinimumRestValidityCount = parameterValue.MinimumRestValidityCount,
                MinimumRestValidityUnit = parameterValue.MinimumRestValidityUnit
            };
        }
        #endregion
    }
}
