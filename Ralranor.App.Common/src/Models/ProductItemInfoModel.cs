/*
 * Carries the data of one product item: price level, GattungId, start and destination station,
 * tariff zone and IFOPT identifiers, tariff identity and version, a tuple order number and the
 * priced web API products.
 */
using System;
using System.Collections.Generic;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;

namespace Ralranor.App.Common.Models
{
    public class ProductItemInfoModel
    {
        public string PriceLevelId { get; set; }
        public string GattungId { get; set; }
        public string StartStationId { get; set; }
        public string StartTariffZoneId { get; set; }
        public string StartStationIfopt { get; set; }
        public string DestinationStationId { get; set; }
        public string DestinationTariffZoneId { get; set; }
        public string DestinationStationIfopt { get; set; }
        public string TariffId { get; set; }
        public DateTime TariffVersion { get; set; }
        public long TupleOrderNumber { get; set; }
        /// <summary>
        /// Null until set, like the string properties; TariffVersion defaults to DateTime.MinValue
        /// and TupleOrderNumber to 0.
        /// </summary>
        public IEnumerable<PricedProduct> WebApiProducts { get; set; }
    }
}
