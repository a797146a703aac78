/*
 * Result of saving customer data: a session on success, plus a common error and a change-specific
 * error, either of which may describe a failure.
 */
using Ralranor.App.Module.Ticketing.Contracts.Common;
using Ralranor.App.Module.Ticketing.Contracts.User;
// ReSharper disable ClassNeverInstantiated.Global

namespace Ralranor.App.Module.Ticketing.TicketingService.Strategy.Account
{
	public class SaveCustomerDataResult
	{
		public ISession Session { get; set; }
		public CommonError CommonError { get; set; }
		public ChangeUserDataError ChangeUserDataError { get; set; }
	}
}
