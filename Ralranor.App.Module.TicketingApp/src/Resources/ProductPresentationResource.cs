/*
 * Key-value database entry holding raw product-presentation bytes and their last update time.
 */
using System;
using Ralranor.Api.Core.Contracts;

namespace Ralranor.App.Module.TicketingApp.Resources
{
    public class ProductPresentationResource : IKeyValueDatabaseEntry
    {
        public byte[] ProductPresentation { get; set; }
        public DateTimeOffset? LastUpdated { get; set; }
    }
}
