/*
 * Small shapes for a named tariff point and for a via text. The tariff point's type is nullable
 * and read through the named converter. The via text has a name and a display number.
 */
using Newtonsoft.Json;
using Ralranor.App.Module.VasWebApi.Contracts;

namespace Ralranor.App.Module.VasWebApi.Models.ProductSearch
{
    public class TariffPoint
    {
        public string TariffPointIdent { get; set; }
        public string TariffPointName { get; set; }
        [JsonConverter(typeof(TolerantEnumConverter))]
        public TariffPointType? TariffPointType { get; set; }
    }

    public class ViaTextResponseDomainModel
    {
        public string Name { get; set; }
        public string AlphaDisplayNumber { get; set; }
    }
}
