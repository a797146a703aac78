/*
 * Builds the signed-in user's expired-ticket history by first handing the locally stored expired
 * items to the optional updater, then requesting order history from the web API in two-month
 * windows that walk backward from the latest purchasable date down to a configured floor date.
 * Each successful window is converted into wallet items, stored through the wallet database helper
 * and passed to the updater. A failing window does not stop the loop; its error replaces any
 * earlier one, so the result reports the last failure seen. Conversion flattens orders, sales and
 * entitlements, reusing stored items matched by ticket id and otherwise creating new items marked
 * expired. Subclasses can replace the fetching and the item-type classification.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Ralranor.Api.Core.Contracts;
using Ralranor.Api.Core.Extensions;
using Ralranor.App.Common.Utilities.Interfaces;
using Ralranor.App.Common.Wallet;
using Ralranor.App.Common.Wallet.Helper;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Module.Payment;
using Ralranor.App.Module.Ticketing.ProductService;
using Ralranor.App.Module.Ticketing.TicketingService.Utilities;
using Ralranor.App.Module.TicketingApp;
using Ralranor.App.Module.VasWebApi;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.Models.Shop;

namespace Ralranor.App.Common.Tickets.TicketHistory
{
    public class TicketHistoryService : ITicketHistoryService
    {
        #region Private Fields

        public const int MinimumItemCount = 10;
        private readonly ICoreApp _coreApp;
        private IProductService _productService;
		private IVasWebApi _vasWebApi;
        private IWalletServiceDataBaseHelper _walletDbHelper;
		private ITicketingServiceApp _ticketingService;
        private TicketHistoryServiceConfig _ticketHistoryServiceConfig;
        #endregion Private Fields

        public TicketHistoryService(
			ICoreApp coreApp,
            ITicketingServiceApp ticketingServiceApp,
            IVasWebApi vasWebApi,
            ITimeService timeService,
            IPendingTransactionsHelper pendingTransactionsHelper,
            IProductService productService,
			IWalletItemValidator walletItemValidator,
			IWalletServiceDataBaseHelper walletServiceDataBaseHelper,
            TicketHistoryServiceConfig ticketHistoryServiceConfig = null)
		{
			_coreApp = coreApp;
			_ticketingService = ticketingServiceApp;
			_vasWebApi = vasWebApi;
            _timeService = timeService;
			_pendingTransactionsHelper = pendingTransactionsHelper;
			_productService = productService;
		    // A missing config falls back to the default floor date for history requests.
		    _ticketHistoryServiceConfig = ticketHistoryServiceConfig ?? new TicketHistoryServiceConfig();
		    _walletItemValidator = walletItemValidator;
		    _walletDbHelper = walletServiceDataBaseHelper;
		}

	    #region Properties

	    /// <summary>
	    /// UpdateHistory and GetItems both check this, so no database read or web request is made
	    /// without a session user.
	    /// </summary>
	    private bool IsUserLoggedIn => _ticketingService.Session?.User != null;

	    protected TargetSystem CurrentTargetSystem =>
	        TicketingServiceModelsToWebApiModelsConverter.ConvertBackgroundSystemType(_ticketingService
	            .BackgroundSystemType);


        /// <summary>
        /// Null when there is no session or no credentials; this value keys the database lookups
        /// and is stamped on new items as their owner.
        /// </summary>
        protected string CurrentUser => _ticketingService
	        .Session?
	        .Credentials?
	        .Email;

	    /// <summary>
	    /// Optional; when null, fetched items are only written to the database.
	    /// </summary>
	    public ITicketHistoryUpdater TicketHistoryUpdater { get; set; }

	    #endregion

	    #region ITicketHistoryService implementation

	    public async Task<UpdateTicketsResult> UpdateHistory(CancellationToken cancellationToken)
	    {
	        // These stay at no error unless some window fails, and a later failing window
	        // overwrites an earlier one.
	        WalletUpdateError error = WalletUpdateError.NoError;
			string explicitError = "";

			if (IsUserLoggedIn)
	        {
			    var ticketHistoryItems = await _walletDbHelper.GetExpiredItemsAsync(CurrentUser);

				TicketHistoryUpdater?.UpdateTicketHistoryList(ticketHistoryItems, cancellationToken);

		        // Upper bound is server time plus the longest advance-purchase span, so tickets
		        // bought for future dates fall inside the first window.
		        var maximumDateForAllItemTypes = _timeService.CurrentServerTime +
												  _productService
                                                      .GetMaximumPurchaseInAdvance(default, default, default);

				// Windows are two months wide; if the upper bound is 15 June, the first window
				// runs from 15 April to 15 June.
				var dateTicketsFrom = maximumDateForAllItemTypes.AddMonths(-2);

				if (dateTicketsFrom < _ticketHistoryServiceConfig.MinimumRequestDate)
				{
					dateTicketsFrom = _ticketHistoryServiceConfig.MinimumRequestDate;
				}

				// Ends when a window reaches the floor: once the start is clamped to the floor,
				// the next upper bound becomes the floor, the next start clamps to it too, and
				// start < end is false. Cancellation is only checked between windows, never inside
				// a running request.
				while (!cancellationToken.IsCancellationRequested &&
					   dateTicketsFrom < maximumDateForAllItemTypes)
			    {
				    var (items, itemsError, itemsExplicitError) = await GetItems(dateTicketsFrom, maximumDateForAllItemTypes);

				    if (itemsError == WalletUpdateError.NoError)
				    {
						var tickets = items;

						// An empty window writes nothing and does not notify the updater.
						if (tickets.Any())
						{
							await _walletDbHelper.AddExpiredItemsToDbAsync(tickets);

							if (TicketHistoryUpdater != null)
							{
								await TicketHistoryUpdater.UpdateTicketHistoryList(tickets, cancellationToken);
							}
					    }
				    }
				    else
				    {
					    error = itemsError;
					    explicitError = itemsExplicitError;
				    }

					// Slide back: the old start becomes the new end, giving contiguous,
					// non-overlapping windows.
					maximumDateForAllItemTypes = dateTicketsFrom;
					dateTicketsFrom = maximumDateForAllItemTypes.AddMonths(-2);

					if (dateTicketsFrom < _ticketHistoryServiceConfig.MinimumRequestDate)
                    {
                        dateTicketsFrom = _ticketHistoryServiceConfig.MinimumRequestDate;
                    }
                }
			}
			else
			{
				error = WalletUpdateError.NotLoggedIn;
			}

			return new UpdateTicketsResult(error, explicitError);
		}

		/// <summary>
		/// Reads only from the local database for the current user; no web request.
		/// </summary>
		public async Task<List<WalletItem>> GetTicketHistoryItems()
		{
			return await _walletDbHelper.GetExpiredItemsAsync(CurrentUser);
		}
		
		/// <summary>
		/// Items are null whenever the error is not NoError, and the message is set only for a
		/// generic web API failure.
		/// </summary>
		protected virtual async Task<ValueTuple<IEnumerable<WalletItem>, WalletUpdateError, string>>
			GetItems(DateTime from, DateTime until)
		{
			if (!IsUserLoggedIn)
			{
				return (null, WalletUpdateError.NotLoggedIn, null);
			}

			OrderHistoryRequest request = new OrderHistoryRequest
			{
				MultitripTicketsExternalProductIdents = _productService.GetBundleTicketGattungIds(),
				From = from,
				Until = until,
            };

		    var response = await _vasWebApi.OrdersHistory(request);

			if (response.Success)
			{
                var historyItems = await CreateWalletHistoryItems(response.Content);

                return (historyItems, WalletUpdateError.NoError, null);
            }

		    // Exact type comparison, so a type derived from HttpRequestException falls through to
		    // the timeout and generic checks.
		    if (response.Exception?.GetType() == typeof(HttpRequestException))
		    {
                return (null, WalletUpdateError.NoConnectivity, null);
            }

			if (HttpUrlTools.IsTimeoutError(response))
			{
				return (null, WalletUpdateError.TimeOut, null);
			}

			// Fallback for any other failure, carrying the API's error message when one is
			// present.
			return (null, WalletUpdateError.WebApiError, response.Error?.Message);
		}

		/// <summary>
		/// Base mapping always gives DEFAULT. Subclasses override this to classify layouts.
		/// </summary>
		protected virtual WalletItemType GetWalletItemType(Module.VasWebApi.Models.ProductSearch.CommonLayoutData layoutData)
		{
			return WalletItemType.DEFAULT;
		}

	    #endregion

		/// <summary>
		/// Stored items are loaded once per call and searched for every entitlement, so each
		/// entitlement costs a scan of that list.
		/// </summary>
		protected async Task<IEnumerable<WalletItem>> CreateWalletHistoryItems(IEnumerable<Module.VasWebApi.Models.ProductSearch.OrderHistory> orderHistory)
		{
			var allExistingExpiredWalletItems = await GetTicketHistoryItems();
			var walletItems = new List<WalletItem>();

            foreach (var oHistory in orderHistory)
            {
                foreach (var sale in oHistory.SaleHistory)
                {
                    // The index is kept so each item records its 1-based position among the sale's
                    // entitlements.
                    foreach (var (entry, i) in sale.EntitlementHistory.Select((value, i) => (value, i)))
                    {
                        Module.VasWebApi.Models.ProductSearch.CommonLayoutData layoutData = entry.LayoutData;

						// Entitlements whose layout dates fail validation produce no item at all.
						if (!_walletItemValidator.HasValidDates(layoutData))
                        {
                            continue;
                        }

                        // A stored item with the same ticket id is reused; its cancel flag changes
                        // only when the order carries a cancellation state, and it is returned
                        // again so the caller writes it back.
                        WalletItem existingChildWalletItem = allExistingExpiredWalletItems
                            .FirstOrDefault(w => w.LayoutData.TicketId == layoutData.TicketId);

                        if (existingChildWalletItem != null)
                        {
                            existingChildWalletItem.IsCancelled =
                                oHistory.CancellationState.HasValue ? oHistory.CancellationState.Value == Module.VasWebApi.Models.ProductSearch.CancellationStateEnum.Canceled : existingChildWalletItem.IsCancelled;
                            walletItems.Add(existingChildWalletItem);
                            continue;
                        }

                        // Duplicate ticket ids within this batch keep the first item built and
                        // drop the rest.
                        existingChildWalletItem = walletItems
                            .FirstOrDefault(w => w.LayoutData.TicketId == layoutData.TicketId);

                        if (existingChildWalletItem != null)
                        {
                            continue;
                        }

                        // The stored upper validity is the layout's latest valid-to date pushed
                        // later by the wallet helper's extra minutes.
                        var maxValidToDate = layoutData.GetMaximumValidToDate()
                            .AddMinutes(WalletHelper.AdditionalTimeValidToInMinutes);

                        // New items are always marked expired; an order without a cancellation
                        // state yields IsCancelled false. The second of three entitlements gets
                        // Entitlement 2 with MaxEntitlements 3.
                        var childWalletItem = new WalletItem(_timeService.CurrentServerTime, layoutData)
                        {
                            ItemType = GetWalletItemType(layoutData),
                            IsCancelled = oHistory.CancellationState.HasValue ? oHistory.CancellationState.Value == Module.VasWebApi.Models.ProductSearch.CancellationStateEnum.Canceled : false,
                            User = CurrentUser,
                            IsExpired = true,
                            OrderNumber = oHistory.OrderNumber,
                            ExternalTicketId = entry.TicketId,
                            ReceiptReferenceNumber = sale.SaleId,
                            GattungsId = sale.IdentExternal,
                            ValidToMax = maxValidToDate,
                            IsRefunded = sale.IsRefunded,
                            BoughtInSystem = CurrentTargetSystem,
                            Entitlement = i + 1,
                            MaxEntitlements = sale.EntitlementQuantity,
                            TicketStatus = entry.TicketStatus
                        };

                        walletItems.Add(childWalletItem);
                    }
                }
            }

            // The pending-transaction check is started without being awaited, so the items are
            // returned before it finishes.
            _pendingTransactionsHelper.CheckWalletItems(walletItems).DoNotWait(_coreApp.AppLog);

            return walletItems;
		}

        #region Protected Fields

        /// <summary>
        /// Set once in the constructor and left protected so overriding subclasses can use them.
        /// </summary>
        protected IPendingTransactionsHelper _pendingTransactionsHelper;
        protected Wallet.Helper.IWalletItemValidator _walletItemValidator;
        protected ITimeService _timeService;

        #endregion Protected Fields
    }
}
