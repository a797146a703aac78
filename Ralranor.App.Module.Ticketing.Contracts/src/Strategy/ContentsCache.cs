/*
 * Groups content items by language id, with one hash set of items per language.
 */
using Ralranor.App.Module.Ticketing.Contracts.Common;
using System.Collections.Generic;

namespace Ralranor.App.Module.Ticketing.Contracts.Strategy
{
    public class ContentsCache
    {
        public Dictionary<ContentLanguageId, HashSet<IContent>> Contents { get; set; }
    }
}
