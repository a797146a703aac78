/*
 * Holds hint texts and a birth-date format for entering a ticket holder and decides whether a
 * holder is acceptable.
 */
using System.Threading.Tasks;
using Ralranor.App.Module.Ticketing.Contracts;

namespace Ralranor.App.Module.Ticketing.ProductParameter.TicketHolder
{
    public class TicketHolderConfig
    {
        public TicketHolderConfig()
        {
        }

        #region Text

        public string FirstNameHint { get; set; }
        public string LastNameHint { get; set; }
        public string BirthDateHint { get; set; }
        public string BirthDateFormat { get; set; } // https://docs.microsoft.com/en-us/dotnet/api/system.globalization.datetimeformatinfo

        #endregion Text


        /// <summary>
        /// Only null and a NotProvided gender are rejected; names and birth date are not checked.
        /// </summary>
        public bool IsTicketHolderValid(TicketHolder ticketHolderToCheck)
        {
            if (ticketHolderToCheck != null && ticketHolderToCheck.TicketHolderGender != Contracts.Common.Gender.NotProvided)
                return true;
            return false;
        }

        /// <summary>
        /// The service argument is not used; the result is always a completed task holding null.
        /// </summary>
        public Task<TicketHolder> GetDefaultTicketHolder(ITicketingService ticketingService)
        {
            return Task.FromResult((TicketHolder)null);
        }
    }
}
