/*
 * Pairs a set of cached text resources with an optional time of their last update.
 */
using System;
using System.Collections.Generic;

namespace Ralranor.App.Core.Contracts
{
    public class CachedResources
    {
        public IEnumerable<CachedTextResource> Resources { get; set; }

        public DateTimeOffset? LastUpdated { get; set; }
    }
}
