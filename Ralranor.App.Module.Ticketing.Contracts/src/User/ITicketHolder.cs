using System;

namespace Ralranor.App.Module.Ticketing.Contracts.User
{
    /// <summary>
    /// interface representing a ticket holders personalization. E.g. when stripping a 'My Ticket' with personalization on a ticket.  
    /// </summary>
    public interface ITicketHolder
    {
        /// <summary>
        /// Personal data printed on a personalised ticket.
        /// </summary>
        string FirstName { get; set; }

        string LastName { get; set; }

        DateTime BirthDate { get; set; }

        Salutations Salutation { get; set; }
    }
}
