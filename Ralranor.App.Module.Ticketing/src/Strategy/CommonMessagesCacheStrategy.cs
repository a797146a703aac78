using System.Collections.Generic;
using System.Threading.Tasks;
using Ralranor.App.Module.Ticketing.Contracts;
using Ralranor.App.Module.Ticketing.Contracts.Common;
using Ralranor.App.Module.Ticketing.Contracts.Messaging;
using Ralranor.App.Module.Ticketing.Contracts.Strategy;
using Ralranor.App.Module.Ticketing.TicketingService.Strategy.Cache;
using Ralranor.App.Module.VasWebApi.Contracts;

namespace Ralranor.App.Module.Ticketing.Strategy
{
	/// <summary>
	/// Local cache strategy for messages in Common version.
	/// </summary>
	public class CommonMessagesCacheStrategy : MessagesCacheStrategy
	{
		private const string MessagesCacheKey = "MessagesKey";

		/// <summary>
		/// the maximum number of days a message is cached after it is loaded
		/// </summary>
		protected override int MaxDaysAfterRefresh { get; } = 10;

		/// <summary>
		/// The specific cache strategy type.
		/// </summary>
		public override CacheStrategyType Type => CacheStrategyType.Messages;

		/// <summary>
		/// Does nothing.
		/// </summary>
		public override Task<CommonError> UpdateCache(ITicketingService ticketingService)
		{
			// The result always reports success without loading anything, so callers cannot tell
			// that no messages were cached.
			return Task.FromResult(CommonError.None);
		}

		/// <summary>
		/// Does nothing.
		/// </summary>
		public override Task<IReadOnlyCollection<IMessage>> GetCache(ITicketingService ticketingService)
		{
			// This returns a completed task holding null, as nothing is cached.
			return Task.FromResult<IReadOnlyCollection<IMessage>>(null);
		}
		
		private Task<bool> ReloadMessages()
		{
			return Task.FromResult(true);
		}
	}
}
