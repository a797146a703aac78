/*
 * Pairs a connection identifier with its tariffication data entries.
 */
using System.Collections.Generic;

namespace Ralranor.App.Module.VasWebApi.Models.ProductSearchInfo
{
    public class Connection
    {
        public string connectionIdentifier { get; set; }
        public IEnumerable<TariffInfo> TarifficationData { get; set; }
    }
}
