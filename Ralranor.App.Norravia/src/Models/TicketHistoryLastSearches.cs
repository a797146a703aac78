/*
 * Key-value database entry that holds a single saved ticket-history search text.
 */
using Ralranor.Api.Core.Contracts;

namespace Ralranor.App.Norravia.Models
{
    public class TicketHistoryLastSearches : IKeyValueDatabaseEntry
    {
        public TicketHistoryLastSearches() { }

        public string SearchText { get; set; }
    }
}
