using Ralranor.Api.Core.Contracts;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;

namespace Ralranor.App.Common.Database.KeyValueEntries.Enquiry
{
    /// <summary>
    /// Stored form of a start, via and end relation; the nested points and via text are stored as
    /// their own entry types.
    /// </summary>
    public class TariffPointRelationDatabaseEntry : IKeyValueDatabaseEntry
    {
        /// <summary>
        /// Shows a via-station.
        /// </summary>
        public TariffPointDatabaseEntry? TariffPointVia { get; set; }

        /// <summary>
        /// Shows the departure station.
        /// </summary>
        public TariffPointDatabaseEntry? TariffPointStart { get; set; }

        /// <summary>
        /// Shows the destination station.
        /// </summary>
        public TariffPointDatabaseEntry? TariffPointEnd { get; set; }

        /// <summary>
        /// Summarises the natural language name of the via route if a train number must be specified on the route section, but cannot be unambiguously derived from the ToRead.
        /// </summary>
        public ViaTextDatabaseEntry ViaText { get; set; }

        /// <summary>
        /// Indicate the position of the element in the list for output
        /// </summary>
        public uint DisplaySequenceNumber { get; set; }

        /// <summary>
        /// Unique identifier for a stop (Ifopt)
        /// </summary>
        public string? TxIdent { get; set; }

        /// <summary>
        /// Cross product relation
        /// </summary>
        public string? VasRelationIdent { get; set; }

        /// <summary>
        /// Each nested part is converted only when present; a missing start, end, via or via text
        /// stays null in the domain model.
        /// </summary>
        public TariffPointRelationDomainModel ToTariffPointRelation()
        {
            return new TariffPointRelationDomainModel
            {
                DisplaySequenceNumber = DisplaySequenceNumber,
                TariffPointEnd = TariffPointEnd?.ToTariffPoint(),
                TariffPointStart = TariffPointStart?.ToTariffPoint(),
                TariffPointVia = TariffPointVia?.ToTariffPoint(),
                TxIdent = TxIdent,
                VasRelationIdent = VasRelationIdent,
                ViaText = ViaText?.ToViaText()
            };
        }

        /// <summary>
        /// Null in, null out; the nested factories are called even when a part is null, so they
        /// must accept null too.
        /// </summary>
        public static TariffPointRelationDatabaseEntry FromTariffPointRelation(TariffPointRelationDomainModel tariffPointRelation)
        {
            if (tariffPointRelation == null) { return null; }
            
            // DisplaySequenceNumber is copied as is, so the output order of relations survives a
            // store and reload.
            return new TariffPointRelationDatabaseEntry
            {
                DisplaySequenceNumber = tariffPointRelation.DisplaySequenceNumber,
                TariffPointEnd = TariffPointDatabaseEntry.FromTariffPoint(tariffPointRelation.TariffPointEnd),
                TariffPointStart = TariffPointDatabaseEntry.FromTariffPoint(tariffPointRelation.TariffPointStart),
                TariffPointVia = TariffPointDatabaseEntry.FromTariffPoint(tariffPointRelation.TariffPointVia),
                TxIdent = tariffPointRelation.TxIdent,
                VasRelationIdent = tariffPointRelation.VasRelationIdent,
                ViaText = ViaTextDatabaseEntry.FromViaText(tariffPointRelation.ViaText)
            };
        }
    }
}
