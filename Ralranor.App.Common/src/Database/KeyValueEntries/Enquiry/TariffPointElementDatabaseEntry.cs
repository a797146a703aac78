using Ralranor.Api.Core.Contracts;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;

namespace Ralranor.App.Common.Database.KeyValueEntries.Enquiry
{
    /// <summary>
    /// Flat copy of a tariff point element kept in the key-value store; each field maps one to one
    /// onto TariffPointElement and back.
    /// </summary>
    public class TariffPointElementDatabaseEntry : IKeyValueDatabaseEntry
    {
        /// <summary>
        /// Name or description of the station
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Short descriptions for the station
        /// </summary>
        public string ShortDescription { get; set; }

        /// <summary>
        /// unique station-id, IBNR Nr.
        /// </summary>
        public string Ident { get; set; }

        /// <summary>
        /// means of transport connected to the station
        /// </summary>
        public string MeansOfTransport { get; set; }

        /// <summary>
        /// official unique identifier
        /// </summary>
        public string Ifopt { get; set; }

        /// <summary>
        /// Shows the Push-relevant confirmation areas
        /// </summary>
        public string Pv { get; set; }

        /// <summary>
        /// Current longitude e.g.13.412958
        /// </summary>
        public double? XGeo { get; set; }

        /// <summary>
        /// Current latitude e.g.-52.468341
        /// </summary>
        public double? YGeo { get; set; }

        /// <summary>
        /// The position of a station in a direct comparison with other stations
        /// </summary>
        public int? Rank { get; set; }

        /// <summary>
        /// Builds a new domain object on every call, so changes to the result do not write back to
        /// this entry.
        /// </summary>
        public TariffPointElement ToTariffPointElement()
        {
            return new TariffPointElement
            {
                Description = Description,
                Ident = Ident,
                Ifopt = Ifopt,
                MeansOfTransport = MeansOfTransport,
                Pv = Pv,
                Rank = Rank,
                ShortDescription = ShortDescription,
                XGeo = XGeo,
                YGeo = YGeo
            };
        }

        /// <summary>
        /// Returns null for a null input instead of throwing, so callers can pass optional elements
        /// straight through.
        /// </summary>
        public static TariffPointElementDatabaseEntry FromTariffPointElement(TariffPointElement tariffPointElement)
        {
            // A null element gives a null entry, which a later read turns back into a missing
            // element.
            if (tariffPointElement == null) { return null; }
            
            return new TariffPointElementDatabaseEntry
            {
                Description = tariffPointElement.Description,
                Ident = tariffPointElement.Ident,
                Ifopt = tariffPointElement.Ifopt,
                MeansOfTransport = tariffPointElement.MeansOfTransport,
                Pv = tariffPointElement.Pv,
                Rank = tariffPointElement.Rank,
                ShortDescription = tariffPointElement.ShortDescription,
                XGeo = tariffPointElement.XGeo,
                YGeo = tariffPointElement.YGeo
            };
        }
    }
}
