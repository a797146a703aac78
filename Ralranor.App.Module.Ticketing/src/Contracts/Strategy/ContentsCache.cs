namespace Ralranor.App.Module.Ticketing.Contracts.Strategy
{
    using Ralranor.Api.Core.Contracts;
    using Ralranor.App.Module.Ticketing.Contracts.Common;
    using System.Collections.Generic;

    /// <summary>
    /// Represents a cache container for contents.
    /// </summary>
    public class ContentsCache : IKeyValueDatabaseEntry
    {
        /// <summary>
        /// Gets or sets the contents.
        /// </summary>
        public Dictionary<ContentLanguageId, HashSet<IContent>> Contents { get; set; }
    }
}
