/*
 * Saves a birth-date parameter value and restores it as a BirthDateParameter. Both directions copy
 * the shared parameter fields from the base entry plus the optional birth date.
 */
using System;
using Ralranor.App.Common.Database.KeyValueEntries.Enums;
using Ralranor.App.Common.ProductPresentation.ProductParameter;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Module.VasWebApi.Models.Shop;

namespace Ralranor.App.Common.Database.KeyValueEntries.Product.ProductParameter
{
    public class BirthDateParameterDatabaseEntry: ParameterValueAppDatabaseEntry
    {
        #region Properties
        /// <summary>
        /// Null is copied through unchanged in both directions, so an unset date is still unset
        /// after a save and load.
        /// </summary>
        public Nullable<System.DateTime> BirthDate { get; set; }
        #endregion

        #region Methods

        /// <summary>
        /// Needs coreApp only for the BirthDateParameter constructor. Every stored field, including
        /// the birth date, is set by the initializer afterwards.
        /// </summary>
        public override ParameterValueApp ToParameterValue(ICoreApp coreApp)
        {
            return new BirthDateParameter(coreApp)
            {
                AdditionalActionImage = AdditionalActionImage,
                AdditionalActionImageVisibility = AdditionalActionImageVisibility,
                SelectedItemAsString = SelectedItemAsString,
                TestAutomationId = TestAutomationId,
                UserSelection = UserSelection,
                ValueAssigningInProgressVisibility = ValueAssigningInProgressVisibility,
                IsSelectedImage = IsSelectedImage,
                BirthDate = BirthDate
            };
        }

        /// <summary>
        /// A null parameter gives null. The result is typed as the base entry so it fits a list of
        /// mixed parameter entries.
        /// </summary>
        public static ParameterValueAppDatabaseEntry FromParameterValue(BirthDateParameter parameterValue)
        {
            if (parameterValue == null)
                return null;

            return new BirthDateParameterDatabaseEntry()
            {
                AdditionalActionImage = parameterValue.AdditionalActionImage,
                AdditionalActionImageVisibility = parameterValue.AdditionalActionImageVisibility,
                SelectedItemAsString = parameterValue.SelectedItemAsString,
                TestAutomationId = parameterValue.TestAutomationId,
                UserSelection = parameterValue.UserSelection,
                ValueAssigningInProgressVisibility = parameterValue.ValueAssigningInProgressVisibility,
                IsSelectedImage = parameterValue.IsSelectedImage,
                BirthDate = parameterValue.BirthDate
            };
        }
        #endregion
    }
}
