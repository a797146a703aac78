/*
 * Wraps a sequence of TextResource entries, which stays null unless assigned.
 */
using System.Collections.Generic;

namespace Ralranor.App.Module.Ticketing.Contracts.Resources
{
    public class AllResources
    {
        public IEnumerable<TextResource> Resources { get; set; }
    }
}
