/*
 * Holds product presentation bytes and an optional time of last update.
 */
using System;

namespace Ralranor.App.Module.Ticketing.Resources
{
    public class ProductPresentationResource
    {
        public byte[] ProductPresentation { get; set; }
        public DateTimeOffset? LastUpdated { get; set; }
    }
}
