/*
 * Sends an information system result string together with the positions of the connections
 * requested from it.
 */
using System.Collections.Generic;

namespace Ralranor.App.Module.VasWebApi.Models.ProductSearchInfo
{
    public class ConnectionsWithProductsByInfoResultRequest
    {
        public string InformationSystemResult { get; set; }
        public IEnumerable<int> RequestedConnectionPositions { get; set; }
    }
}
