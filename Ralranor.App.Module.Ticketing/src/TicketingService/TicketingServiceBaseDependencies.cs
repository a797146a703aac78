using System;
using System.Collections.Generic;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Logging;
using Ralranor.App.Core.UserTracking;
using Ralranor.App.Module.GenericPaymentProvider;
using Ralranor.App.Module.Ticketing.Contracts;
using Ralranor.App.Module.Ticketing.Contracts.Common;
using Ralranor.App.Module.Ticketing.Contracts.User;
using Ralranor.App.Module.Ticketing.ProductService;
using Ralranor.App.Module.Ticketing.Stations;
using Ralranor.App.Module.Ticketing.TicketingService.Configs;
using Ralranor.App.Module.Ticketing.TicketingService.Strategy.Account;
using Ralranor.App.Module.Ticketing.TicketingService.Strategy.Cache;
using Ralranor.App.Module.Ticketing.TicketingService.Strategy.Orders;
using Ralranor.App.Module.Ticketing.TicketingService.Strategy.PayMethods;
using Ralranor.App.Module.Ticketing.TicketingService.Strategy.TariffPoints;
using Ralranor.App.Module.VasWebApi.Contracts;


namespace Ralranor.App.Module.Ticketing.TicketingService
{
	/// <summary>
	/// Contains references to the Dependencies needed for the TicketingService.
	/// </summary>
	public class TicketingServiceBaseDependencies
	{
		/// <summary>
		/// An instance of the application logger that should be used by the module.
		/// </summary>
		public IAppLog AppLogger { get; set; }


		/// <summary>
		/// An instance of the web api that should be used by the ticketing service.
		/// </summary>
		public IVasWebApi WebApi { get; set; }

		/// <summary>
		/// An instance of the key value database that should be used by the Ticketing service.
		/// </summary>
		public IKeyValueDatabase KeyValueDatabase { get; set; }

		/// <summary>
		/// An instance of the station cache that should be used by the Ticketing service.
		/// </summary>
		public IStationCache StationCache { get; set; }

		/// <summary>
		/// An instance of the Strategy needed for tariffpoints.
		/// </summary>
		public ITariffPointsStrategy TariffPointStrategy { get; set; }

		/// <summary>
		/// An instance of Login Strategy.
		/// </summary>
		public ILoginStrategy LoginStrategy { get; set; }

		/// <summary>
		/// An intstance of logout strategy.
		/// </summary>
		public ILogoutStrategy LogoutStrategy { get; set; }

		/// <summary>
		/// An intstance of customer data strategy.
		/// </summary>
		public ICustomerDataStrategy CustomerDataStrategy { get; set; }

		/// <summary>
		/// An instance of the Session loader which should be used by the TicketingService.
		/// </summary>
		public ISessionLoader SessionLoader { get; set; }

		/// <summary>
		/// An instance of the local cache strategy
		/// </summary>
		public CacheStrategyHandler CacheStrategyHandler { get; set; }

		/// <summary>
		/// An instance of the PayMethodsStrategy
		/// </summary>
		public IPayMethodsStrategy PayMethodsStrategy { get; set; }

		/// <summary>
		/// An instance of the GenericPaymenProvider this will be used for payments.
		/// </summary>
		public IGenericPaymentProvider GenericPaymenProvider { get; set; }

		/// <summary>
		/// An instance of IUserTracker that will be used for tracking analytics.
		/// </summary>
		public IUserTracker UserTracker { get; set; }

		/// <summary>
		/// An instance of IProudctService that will be used for productselection.
		/// </summary>
		public IProductService ProductService { get; set; }

		/// <summary>
		/// An instance of ITimeService that will be used for timezone datetime conversion.
		/// </summary>
		public ITimeService TimeService { get; set; }

		/// <summary>
		/// An instance of IWebViewTask that will be used for webview.
		/// </summary>
		public IWebViewTask WebViewTask { get; set; }

		/// <summary>
		/// A collection of types which represent the list of text resources that should be available to the module.
		/// </summary>
		public IEnumerable<Type> TextResTypes { get; set; }

		/// <summary>
		/// A collection of types which represent the list of image resources that should be available to the module.
		/// </summary>
		public IEnumerable<Type> ImageResTypes { get; set; }

		/// <summary>
		/// a reference to the user storage
		/// </summary>
		public IUserStorage UserStorage { get; set; }

		/// <summary>
		///  A ConnectivityChecker which determines the connectivity of the device
		/// </summary>
		public IConnectivityChecker ConnectivityChecker { get; set; }

		/// <summary>
		/// FlatProduct (group-id) which should be displayed also as there own section on the home page.
		/// </summary>
		public IEnumerable<String> FlatProductIds { get; set; }

		/// <summary>
		/// A AddressCharacterLimitConfig which determines character limit and (optional) summary line width.
		/// </summary>
		public AddressCharacterLimitConfig AddressCharacterLimitConfig { get; set; }

		/// <summary>
		/// The configuration of the TicketingService—the service and the instances{@link Ralranor.App.Module.Ticketing.Contracts.ITicketingService#TicketingServiceConfig)
		/// with the same TicketingServiceConfurationId will share session and tariffpoints.
		/// </summary>
		public TicketingServiceConfig TicketingServiceConfig { get; set; }

		/// <summary>
		/// Func for creating OrderStrategy objects.
		/// Used when getting tariffpoints on the account.
		/// </summary>
		public Func<ITicketingService, IOrderStrategy> OrderStrategyFactory { get; set; }

		/// <summary>
		/// The default is to not filter related products from flat products,
		/// set to true so that you can instead return all tree steps as flat products.
		/// </summary>
		public Boolean FilterRelationProductsFromFlatProducts { get; set; }
	}
}
