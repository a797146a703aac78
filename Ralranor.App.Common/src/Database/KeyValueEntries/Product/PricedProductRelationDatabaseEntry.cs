/*
 * Stores the From, To and Via tariff points, the via text, the TxIdent value and the
 * GetFlatProducts flag of a priced product's relation. The nested points and the text are
 * converted through their own entry types in both directions, and the remaining fields are copied
 * as they are.
 */
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Common.Database.KeyValueEntries.Enquiry;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;

namespace Ralranor.App.Common.Database.KeyValueEntries.Product
{
    public class PricedProductRelationDatabaseEntry : IKeyValueDatabaseEntry
    {
        #region Public Properties
        
        public TariffPointDatabaseEntry Via { get; set; }
        public TariffPointDatabaseEntry From { get; set; }
        public TariffPointDatabaseEntry To { get; set; }
        public ViaTextDatabaseEntry ViaText { get; set; }
        public string TxIdent { get; set; }
        public bool GetFlatProducts { get; set; }

        #endregion // Public Properties

        #region Public Methods
        
        /// <summary>
        /// Members missing from the stored entry stay null through ?. calls. For example, an entry
        /// with only From and To set restores a relation whose Via and ViaText are null.
        /// </summary>
        public Relation ToRelation()
        {
            return new Relation
            {
                From = From?.ToTariffPoint(),
                GetFlatProducts = GetFlatProducts,
                To = To?.ToTariffPoint(),
                TxIdent = TxIdent,
                Via = Via?.ToTariffPoint(),
                ViaText = ViaText?.ToViaText()
            };
        }

        public static PricedProductRelationDatabaseEntry FromRelation(
            Relation relation)
        {
            // A relation equal to default(Relation), which is null for a class type, gives a null
            // entry, so the owning product's stored Relation stays null after a round trip.
            if (relation == default(Relation))
            {
                return null;
            }

            // The three tariff points and the via text are passed to their entries' converters
            // without a null check here, so those converters' handling of missing values decides
            // what gets stored.
            return new PricedProductRelationDatabaseEntry
            {
                From = TariffPointDatabaseEntry.FromTariffPoint(relation.From),
                GetFlatProducts = relation.GetFlatProducts,
                To = TariffPointDatabaseEntry.FromTariffPoint(relation.To),
                TxIdent = relation.TxIdent,
                Via = TariffPointDatabaseEntry.FromTariffPoint(relation.Via),
                ViaText = ViaTextDatabaseEntry.FromViaText(relation.ViaText)
            };
        }

        #endregion // Public Methods
    }
}
