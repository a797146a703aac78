/*
 * Request holding a single list of FsvTariffClassificationPvs strings to filter on.
 */
using System.Collections.Generic;

namespace Ralranor.App.Module.VasWebApi.Models.ProductSearch
{
    public class PvFilterRequestModel
    {
        public IEnumerable<string> FsvTariffClassificationPvs { get; set; }
    }
}
