/*
 * Extends the module's ticket holder configuration with two helpers. One checks a ticket holder
 * against an InputDataValidation. The other builds a default ticket holder from the stored user
 * or, failing that, from the session user.
 */
using System.Threading.Tasks;
using Ralranor.App.Core.InputValidation;
using Ralranor.App.Module.Ticketing.ProductParameter.TicketHolder;
using Ralranor.App.Module.TicketingApp;
using Ralranor.App.Module.TicketingApp.Contracts.User;

namespace Ralranor.App.Common.ProductPresentation.ProductParameter.TicketHolder
{
    public class TicketHolderConfig : Module.Ticketing.ProductParameter.TicketHolder.TicketHolderConfig
    {
        public TicketHolderConfig()
        {
        }

        public bool IsTicketHolderValid(Module.Ticketing.ProductParameter.TicketHolder.TicketHolder ticketHolderToCheck,
            InputDataValidation validation)
        {
            // A null holder fails, both names must pass CheckName, and a gender must be chosen. A
            // birth date is optional, but when present it is formatted with BirthDateFormat and
            // validated against that same format.
            return ticketHolderToCheck != null &&
                   validation.CheckName(ticketHolderToCheck.FirstName).Item1 &&
                   validation.CheckName(ticketHolderToCheck.LastName).Item1 &&
                   ticketHolderToCheck.TicketHolderGender != Module.Ticketing.Contracts.Common.Gender.NotSelected &&
                   (ticketHolderToCheck.BirthDate == null ||
                    validation.ValidateBirth(ticketHolderToCheck.BirthDate.Value.ToString(BirthDateFormat),
                        BirthDateFormat).Item1);
        }

        public async Task<Module.Ticketing.ProductParameter.TicketHolder.TicketHolder> GetDefaultTicketHolder(
            ITicketingServiceApp ticketingService, IUserStorage userStorage)
        {
            // A null storage or a null stored user falls back to the session user; when neither
            // exists, null is returned.
            var user = (userStorage != null ? await userStorage.GetUserAsync() : null) ??
                       ticketingService?.Session?.User;

            if (user == null) return null;

            return new Module.Ticketing.ProductParameter.TicketHolder.TicketHolder
            {
                FirstName = user.FirstName,
                LastName = user.LastName,
                BirthDate = user.BirthDate,
                TicketHolderGender = user.Gender ?? default
            };
        }
    }
}
