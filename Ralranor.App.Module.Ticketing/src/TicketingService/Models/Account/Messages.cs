/*
 * Mutable data holder implementing IMessage, carrying a message's identity, timestamps, content
 * type, title and body text with no logic of its own.
 */
namespace Ralranor.App.Module.Ticketing.TicketingService.Models.Account
{
    using System;

    using Ralranor.App.Module.Ticketing.Contracts.Common;
    using Ralranor.App.Module.Ticketing.Contracts.Messaging;

    public class Messages : IMessage
    {
        public String      Id {get; set;}

        /// <summary>
        /// These are non-nullable DateTime values, so any timestamp left unset reads as
        /// DateTime.MinValue rather than null.
        /// </summary>
        public DateTime    CreationTime {get; set;}
        public DateTime    ReceiptTime {get; set;}
        public DateTime    ReadTime {get; set;}

        public ContentType ContentType {get; set;}

        public String      Title {get; set;}
        public String      MessageText {get; set;}
    }
}
