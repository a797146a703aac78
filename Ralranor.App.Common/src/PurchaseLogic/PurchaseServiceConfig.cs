namespace Ralranor.App.Common.PurchaseLogic
{
    using Ralranor.App.Common.SpecialTickets;
    using Ralranor.App.Common.Utilities;
    using Ralranor.App.Common.Wallet;
    using Ralranor.App.Core.Architecture;
    using Ralranor.App.Core.Contracts;
    using Ralranor.App.Module.Ticketing.Contracts;
    using Ralranor.App.Module.Ticketing.ProductService;
    using Ralranor.App.Module.Ticketing.TicketingService.Strategy.PayMethods;
    using Ralranor.App.Module.VasWebApi.Contracts;

    /// <summary>
    /// Holds the services for the purchase process in one object. Every property is a plain
    /// settable value, none is checked for null here, and any of them can be left unset.
    /// </summary>
    public class PurchaseServiceConfig
    {
        /// <summary>
        ///     Gets or sets the app.
        /// </summary>
        public IAppContext App { get; set; }

        /// <summary>
        ///     Gets or sets the web api.
        /// </summary>
        public IVasWebApi WebApi { get; set; }

        /// <summary>
        ///     Gets or sets the connectivity checker.
        /// </summary>
        public IConnectivityChecker ConnectivityChecker { get; set; }

        /// <summary>
        ///     Gets or sets the time service.
        /// </summary>
        public ITimeService TimeService { get; set; }

        /// <summary>
        ///     Gets or sets the wallet service.
        /// </summary>
        public IWalletService WalletService { get; set; }

        /// <summary>
        ///     Gets or sets the pending transactions helper.
        /// </summary>
        public PendingTransactionsHelper PendingTransactionsHelper { get; set; }

        /// <summary>
        ///     Gets or sets the bundle ticket service.
        /// </summary>
        public IBundleTicketService BundleTicketService { get; set; }

        /// <summary>
        ///     Gets or sets the recent ticket service.
        /// </summary>
        public IRecentTicketService RecentTicketService { get; set; }

        /// <summary>
        ///     Gets or sets the product service.
        /// </summary>
        public IProductService ProductService { get; set; }

        /// <summary>
        ///     Gets or sets the ticket service.
        /// </summary>
        public ITicketingService TicketingService { get; set; }

        /// <summary>
        ///     Gets or sets the pay methods strategy.
        /// </summary>
        public IPayMethodsStrategy PayMethodsStrategy { get; set; }

        /// <summary>
        ///     Gets or sets the DuplexPurchase helper.
        /// </summary>
        public DuplexPurchaseHelper DuplexPurchaseHelper { get; set; }

        /// <summary>
        /// Gets or sets the ticket item helper.
        /// </summary>
        public ITicketItemHelper TicketItemHelper { get; set; }
    }
}
