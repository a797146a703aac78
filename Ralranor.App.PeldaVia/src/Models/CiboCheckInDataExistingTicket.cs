/*
 * Carries an existing ticket's text, id and area number as strings. DoCopy takes them in the order
 * ticket, ticket id, area number, which is not the order the properties are declared in.
 */
namespace Ralranor.App.PeldaVia.Models
{
    public class CiboCheckInDataExistingTicket
    {
        public string AreaNumber { get; set; }

        public string Ticket { get; set; }

        public string TicketID { get; set; }

        internal CiboCheckInDataExistingTicket() { }

        public static CiboCheckInDataExistingTicket DoCopy(string ticket, string ticketID, string areaNumber)
        {
            return new CiboCheckInDataExistingTicket()
            {
                Ticket = ticket,
                TicketID = ticketID,
                AreaNumber = areaNumber
            };
        }
    }
}
