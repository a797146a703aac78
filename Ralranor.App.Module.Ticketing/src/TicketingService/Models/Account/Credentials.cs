/*
 * Plain property bag implementing ICredentials; it carries an email, a password and a token
 * together.
 */
using Ralranor.App.Module.Ticketing.Contracts.User;
// ReSharper disable ClassNeverInstantiated.Global

namespace Ralranor.App.Module.Ticketing.TicketingService.Models.Account
{
	public class Credentials : ICredentials
	{
		public string Email { get; set; }
		public string Password { get; set; }
		public string Token { get; set; }
	}
}
