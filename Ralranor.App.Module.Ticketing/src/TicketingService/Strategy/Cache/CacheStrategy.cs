/*
 * Defines abstract cache strategies for pay methods, content and tariff points, all on
 * CacheStrategyBase, plus a handler that keeps them in a list and looks one up by type. Generic
 * strategies expose GetCache with a result type fixed per subclass, while each subclass adds its
 * own refresh or load operations.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralranor.App.Module.Ticketing.Contracts;
using Ralranor.App.Module.Ticketing.Contracts.Common;
using Ralranor.App.Module.Ticketing.Contracts.Payment;
using Ralranor.App.Module.Ticketing.Contracts.Strategy;
using Ralranor.App.Module.VasWebApi.WebApi;

namespace Ralranor.App.Module.Ticketing.TicketingService.Strategy.Cache
{
	/// <summary>
	/// T is the full result GetCache returns, here always a value paired with an error.
	/// MaxDaysAfterRefresh is left to subclasses to define.
	/// </summary>
	public abstract class CacheStrategy<T>: CacheStrategyBase
	{
		protected abstract int MaxDaysAfterRefresh { get; }
		public abstract Task<T> GetCache(ITicketingService ticketingService);
	}

	/// <summary>
	/// GetCache reports failure as RetrievalError, while UpdateCache returns the fresh collection
	/// with a CommonError. Auth is optional and defaults to null.
	/// </summary>
	public abstract class PayMethodsCacheStrategy : CacheStrategy<(ICollection<IPayMethod>, RetrievalError)>
	{
		public abstract Task<(ICollection<IPayMethod>, CommonError)> UpdateCache(ITicketingService ticketingService,
		                                                                         Ralranor.App.Module.VasWebApi.WebApi.IAuthentication auth = null);
	}

	/// <summary>
	/// GetCache returns the whole ContentsCache with a ContentError. GetContent then looks up a
	/// single item by language and file location.
	/// </summary>
	public abstract class ContentCacheStrategy : CacheStrategy<(ContentsCache, ContentError)>
	{
		/// <summary>
		/// Takes separate sub-paths for the cache and the server, plus an optional static URL path;
		/// all three default to null.
		/// </summary>
		public abstract Task<CommonError> LoadContent(ITicketingService ticketingService, ContentLanguageId languageId,
		                                              string fileName, string fileExtension, string folderName,
		                                              string subPathCache = null,
		                                              string subPathServer = null, string staticUrlPath = null);

		public abstract Task<IContent> GetContent(ContentLanguageId languageId, string fileName, string fileExtension,
		                                          string folderName, string subPath = null);
	}

	/// <summary>
	/// Derives straight from CacheStrategyBase, so it has no GetCache or MaxDaysAfterRefresh. It
	/// only offers an update that may target the ticketing API.
	/// </summary>
	public abstract class TariffPointsCacheStrategy : CacheStrategyBase
	{
		public abstract Task<CommonError> UpdateTariffPoints(bool isTicketingApi = false);
	}

	/// <summary>
	/// Registry of strategies. The constructor starts an empty list, so a lookup before
	/// registration returns null rather than throwing.
	/// </summary>
	public class CacheStrategyHandler
	{
		public CacheStrategyHandler()
		{
			CacheStrategies = new List<CacheStrategyBase>();
		}
		/// <summary>
		/// Setting this list to null makes GetCacheStrategy throw, because FirstOrDefault rejects a
		/// null source.
		/// </summary>
		public List<CacheStrategyBase> CacheStrategies {get;set;}

		/// <summary>
		/// Returns the first strategy with a matching Type, so with duplicates the earliest added
		/// wins, and it returns null when none match. Callers cast the result to the concrete
		/// subtype.
		/// </summary>
		public CacheStrategyBase GetCacheStrategy(CacheStrategyType cacheStrategyType) =>
			CacheStrategies.FirstOrDefault(cs => cs.Type == cacheStrategyType);
	}
}
