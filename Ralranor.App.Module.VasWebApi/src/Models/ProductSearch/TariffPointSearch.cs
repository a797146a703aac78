/*
 * Search input holding free-text search terms and ident hashes, both as string lists.
 */
using System.Collections.Generic;

namespace Ralranor.App.Module.VasWebApi.Models.ProductSearch
{
    public class TariffPointSearch
    {
        public IEnumerable<string> SearchTerms { get; set; }

        public IEnumerable<string> IdentHashes { get; set; }
    }
}
