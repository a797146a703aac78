/*
 * Passenger kinds: 68 and 69 carry German descriptions, and MainPerson and Person follow as 70 and
 * 71.
 */
using System.ComponentModel;

namespace Ralranor.App.Module.VasWebApi.Models.ProductSearch
{
    public enum PassengerTypeEnum
    {
        [Description("Unknown")]
        Unknown = 0,
        [Description("Adresse Mitreisender")]
        FellowTravellers = 68, 
        [Description("Adresse Ticketinhaber")] 
        TicketHolder = 69,
        MainPerson, Person
    }
}
