/*
 * Key-value database record of the social pass and apprentice card numbers kept in user storage.
 */
using Ralranor.Api.Core.Contracts;

namespace Ralranor.App.Module.TicketingApp.TicketingService
{
    public class LocalOnlyUserData : IKeyValueDatabaseEntry
    {
        public string SocialPassNumber { get; set; }
        
        public string ApprenticeCardNumber { get; set; }
    }
}
