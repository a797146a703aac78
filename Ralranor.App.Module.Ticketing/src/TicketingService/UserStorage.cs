using System;
using System.Threading.Tasks;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Module.Ticketing.Contracts;
using Ralranor.App.Module.Ticketing.Contracts.User;
using Ralranor.App.Module.Ticketing.TicketingService.Models.Account;
using User = Ralranor.App.Module.Ticketing.TicketingService.Models.Account.User;

namespace Ralranor.App.Module.Ticketing.TicketingService
{
	/// <summary>
	/// Handle the storage of the user
	/// </summary>
	public class UserStorage : IUserStorage
	{
		/// <summary>
		/// Database key of the user when in pseudonymous mode.
		/// </summary>
		private const string UserDatabaseKey = "PseudonymousUser";

		/// <summary>
		/// Database key for the local only storage in <see cref="LocalOnlyUserData"/>.
		/// </summary>
		private const string LocalOnlyUserDataDatabaseKey = "LocalOnlyUserData";

		/// <summary>
		/// Update local model from server after some time in between
		/// </summary>
		private DateTime _lastServerUpdateDate = DateTime.MinValue;

		/// <summary>
		/// Key value database.
		/// </summary>
		private readonly IKeyValueDatabase _keyValueDatabase;

		/// <summary>
		/// Function to create the ticketing service object on demand.
		/// </summary>
		private readonly Func<ITicketingService> _ticketingServiceFunc;

		/// <summary>
		/// Specifies whether the server should be used. This means 
		/// that most calls are send to the server.
		/// </summary>
		private readonly bool _useServer;

		/// <summary>
		/// The ticketing service.
		/// </summary>
		private ITicketingService _ticketingService;

		/// <summary>
		/// The ticketing service.
		/// </summary>
		private ITicketingService TicketingService => _ticketingService ?? (_ticketingService = _ticketingServiceFunc?.Invoke());

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="keyValueDatabase">Key value database.</param>
		/// <param name="ticketingServiceFunc">Function to create the ticketing service object on demand.</param>
		/// <param name="useServer"></param>
		public UserStorage(
			IKeyValueDatabase keyValueDatabase,
			Func<ITicketingService> ticketingServiceFunc,
			bool useServer)
		{
			_keyValueDatabase = keyValueDatabase;
			_ticketingServiceFunc = ticketingServiceFunc;
			_useServer = useServer;
		}

		/// <summary>
		/// Returns user data that is only stored locally.
		/// </summary>
		/// <returns></returns>
		public async Task<LocalOnlyUserData> GetLocalOnlyUserDataAsync()
		{
			LocalOnlyUserData retVal = await _keyValueDatabase.GetValueAsync<LocalOnlyUserData>(LocalOnlyUserDataDatabaseKey);
			return retVal;
		}

		/// <summary>
		/// Sets local data to the provided data. Use as a setter!
		/// </summary>
		/// <param name="data"></param>
		/// <returns></returns>
		public async Task SetLocalOnlyUserDataAsync(LocalOnlyUserData data)
		{
			await _keyValueDatabase.SetValueAsync(LocalOnlyUserDataDatabaseKey, data);
		}

		/// <summary>
		/// Save a pseudonymous user 
		/// </summary>
		/// <param name="user"></param>
		public async Task SavePseudonymousUser(IUser user)
		{
			// The value is cast to the concrete User type, so any other IUser implementation is
			// stored as null.
			await _keyValueDatabase.SetValueAsync(UserDatabaseKey, user as User);
		}

		/// <summary>
		/// Get the user
		/// </summary>
		/// <returns></returns>
		public async Task<IUser> GetUserAsync()
		{
			// Pseudonymous sessions read the user from the local database only and never reach the
			// server; the stored entry is the one that SavePseudonymousUser writes.
			if (TicketingService.Session?.IsPseudonymous ?? false)
			{
				User pseudonymousUser = await _keyValueDatabase.GetValueAsync<User>(UserDatabaseKey);
				return pseudonymousUser;
			}

			var retVal = TicketingService.Session?.User;

			// When the server is turned off or no user is in the session, the session value is
			// returned without a refresh.
			if (!_useServer || retVal == null)
			{
				return retVal;
			}

			// The server is asked again at most once a minute. For example, a refresh at 10:00:00
			// means calls up to 10:01:00 return the cached session user.
			var timeLimit = DateTime.Now;
			timeLimit = timeLimit.AddMinutes(-1);
			if (timeLimit.CompareTo(_lastServerUpdateDate) <= 0)
			{
				return retVal;
			}

			try
			{
				var custResult = await TicketingService.GetCustomer();
				// A null result or null content keeps the session user, and the refresh time is
				// still updated, so the next attempt waits another minute.
				retVal = custResult?.Content ?? retVal;
				_lastServerUpdateDate = DateTime.Now;
				return retVal;
			}
			catch
			{
				return retVal;
			}
		}
	}
}
