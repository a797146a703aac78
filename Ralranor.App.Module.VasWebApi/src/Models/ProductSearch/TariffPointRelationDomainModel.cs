/*
 * Describes a relation between start, end and via tariff points, with its via text, a display
 * sequence number, and TxIdent and VasRelationIdent strings.
 */
using Ralranor.App.Module.VasWebApi.Domain.Models;

namespace Ralranor.App.Module.VasWebApi.Models.ProductSearch
{
    public class TariffPointRelationDomainModel
    {
        public TariffPoint TariffPointVia { get; set; }
        public TariffPoint TariffPointStart { get; set; }
        public TariffPoint TariffPointEnd { get; set; }
        public ViaTextResponseDomainModel ViaText { get; set; }
        public uint DisplaySequenceNumber { get; set; }
        public string TxIdent { get; set; }
        public string VasRelationIdent { get; set; }
    }
}
