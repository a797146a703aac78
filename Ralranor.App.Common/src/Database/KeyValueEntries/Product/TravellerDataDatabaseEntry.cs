/*
 * Stores a traveller's names, birth date and gender and rebuilds the TravellerDataModel from them.
 * The names and birth date are copied unchanged. Gender goes through DatabaseEntryEnumConverters
 * in both directions, so the database keeps its own gender enum.
 */
using System;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Common.Database.KeyValueEntries.Enums;
using Ralranor.App.Module.VasWebApi.Models.Shop;

namespace Ralranor.App.Common.Database.KeyValueEntries.Product
{
    public class TravellerDataDatabaseEntry : IKeyValueDatabaseEntry
    {
        #region Properties
        public string FamilyName { get; set; }

        public string GivenName { get; set; }

        public DateTime? BirthDate { get; set; }

        /// <summary>
        /// Nullable and handed to ToGender as it is, so that converter's mapping for null decides
        /// what the model gets.
        /// </summary>
        public DatabaseEntryGenders? Gender { get; set; }
        #endregion

        #region Methods
        public TravellerDataModel ToTravellerData()
        {
            return new TravellerDataModel()
            {
                BirthDate = BirthDate,
                FamilyName = FamilyName,
                Gender = DatabaseEntryEnumConverters.ToGender(Gender),
                GivenName = GivenName
            };
        }

        /// <summary>
        /// Creates a database entry from the memory object
        /// </summary>
        /// <param name="travellerData">The memory object</param>
        /// <returns>The database entry, or null if the memory object is null</returns>
        public static TravellerDataDatabaseEntry FromTravellerData(TravellerDataModel travellerData)
        {
            // A null model gives a null entry instead of an exception.
            if (travellerData == null)
                return null;

            return new TravellerDataDatabaseEntry()
            {
                BirthDate = travellerData.BirthDate,
                FamilyName = travellerData.FamilyName,
                Gender = DatabaseEntryEnumConverters.FromGenders(travellerData.Gender),
                GivenName = travellerData.GivenName
            };
        }
        #endregion
    }
}
