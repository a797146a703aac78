/*
 * Holds one match result as string key and value pairs.
 */
using System.Collections.Generic;

namespace Ralranor.App.Module.VasWebApi.Models.ProductSearchInfo
{
    public class TariffInfo
    {
        public IDictionary<string, string> MatchResult { get; set; }
    }
}
