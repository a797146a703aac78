using System.Collections.Generic;
using System;

namespace Ralranor.App.Module.VasWebApi.Models.ProductSearch
{
    /// <summary>
    /// Finds the products valid on TripDate for the given tariff zones.
    /// </summary>
    public class FindProductsByZoneRequest
    {
        /// <summary>
        /// The date to compute the valid products
        /// </summary>
        public DateTime TripDate { get; set; }

        /// <summary>
        /// Idents for the zones. At least one zoneIdent must be supplied.
        /// </summary>
        public IEnumerable<string> Zones { get; set; }
    }
}
