/*
 * Data holder implementing IDeleteCustomerToken that carries only an email, with an explicit
 * parameterless constructor.
 */
using Ralranor.App.Module.Ticketing.Contracts;

namespace Ralranor.App.Module.Ticketing.TicketingService.Models.Account {
    public class DeleteCustomerToken : IDeleteCustomerToken {
        public string Email { get; set; }
        public DeleteCustomerToken() { }
    }
}
