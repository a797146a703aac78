/*
 * Turns a purchase request, either a whole shopping cart or a single product item, into an order
 * on the product service, then reserves or pays that order and copies the outcome into a
 * PurchaseResult. DoPurchase picks one of the two CreateOrder overloads. Each overload builds its
 * sales through CreateSale, which takes passengers from CreatePassengers and a tariff point
 * relation found with the idents from CreateTariffPointSearch. A created order numbered 0 goes to
 * ReserveOrder and any other number goes to PayOrder; both call the pay methods strategy and can
 * reload sales that came back without online tickets. Order-creation failures are mapped from API
 * error types onto PurchaseError values.
 */
using Microsoft.Extensions.DependencyInjection;
using Ralranor.App.Core;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Module.Payment;
using Ralranor.App.Module.PurchaseConfiguration;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Module.TicketingApp;
using Ralranor.App.Module.TicketingApp.Contracts.User;
using Ralranor.App.Module.VasWebApi;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using Ralranor.App.Module.VasWebApi.Models.Shop;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Module.Ticketing.Contracts;
using Ralranor.App.Module.Ticketing.Contracts.Products;
using Ralranor.App.Module.Ticketing.TicketingService;
using Ralranor.App.Module.Ticketing.TicketingService.Strategy;
using Ralranor.App.Module.Ticketing.TicketingService.Strategy.PayMethods;
using Ralranor.App.Module.Ticketing.ProductParameter;
using Ralranor.App.Module.Ticketing.ProductParameter.TicketHolder;
using Ralranor.App.Module.VasWebApi.WebApi;
using Ralranor.App.Common.ProductPresentation;
using Ralranor.App.Common.ProductPresentation.ProductParameter;
using Ralranor.App.Common.ProductPresentation.ProductParameter.TicketHolder;
using Ralranor.App.Common.Services;
using Ralranor.App.Common.ShoppingCart;
using Ralranor.App.Common.SpecialTickets;
using Ralranor.App.Common.Utilities;
using Ralranor.App.Common.Utilities.Interfaces;
using Ralranor.App.Common.Wallet;
using Ralranor.App.Module.Payment.Braintree;
using Ralranor.App.Module.Ticketing.Contracts.Common;
using Ralranor.App.Module.Ticketing.Contracts.Payment;
using Ralranor.App.Module.Ticketing.Contracts.User;
using Ralranor.App.Module.Ticketing.ProductService;
using Ralranor.App.Module.Ticketing.Stations;
using Ralranor.App.Module.TicketingApp.ProductService;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Diagnostics;
using PassengerModel = Ralranor.App.Module.VasWebApi.Models.ProductSearch.PassengerModel;
using IShoppingCart = Ralranor.App.Common.ShoppingCart.IShoppingCart;
using ProductItem = Ralranor.App.Common.ProductPresentation.ProductParameter.ProductItem;
using StartParameter = Ralranor.App.Common.ProductPresentation.ProductParameter.StartParameter;
using DestParameter = Ralranor.App.Common.ProductPresentation.ProductParameter.DestParameter;
using ITicketItemHelper = Ralranor.App.Module.TicketingApp.ProductService.ITicketItemHelper;
using IUserStorage = Ralranor.App.Module.TicketingApp.Contracts.User.IUserStorage;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Ralranor.App.Common.PurchaseLogic.Models;

namespace Ralranor.App.Common.PurchaseLogic
{
	public partial class PurchaseServiceHelper : IPurchaseServiceHelper
	{
		/// <summary>
		/// Supplies the auth provider that is wrapped into a WebApiAuthentication for cart order
		/// creation and for the order reload in DoPurchase.
		/// </summary>
		private readonly ICoreApp _coreApp;
		private readonly IPendingTransactionsHelper _pendingTransactionsHelper;
		private readonly IBundleTicketService _bundleTicketService;
		private readonly IRecentTicketService _recentTicketService;
		private readonly ITimeService _timeService;
		private readonly IWalletService _walletService;
		/// <summary>
		/// Used for the credentials email fallback and for GetOrder reloads when sales come back
		/// without online tickets.
		/// </summary>
		private readonly IVasWebApi _webApi;
		/// <summary>
		/// Submits the built order requests through CreateNewOrder.
		/// </summary>
		private readonly ICommonProductService _productService;
		/// <summary>
		/// Searches the tariff point relations that CreateSale matches against the start and
		/// destination idents.
		/// </summary>
		private readonly ITicketingServiceApp _ticketingService;
		/// <summary>
		/// Performs the reservation or payment for the chosen pay method.
		/// </summary>
		private readonly IPayMethodsStrategy _payMethodsStrategy;
		private readonly ITicketItemHelper _ticketItemHelper;
		private readonly DuplexPurchaseHelper _duplexPurchaseHelper;
		/// <summary>
		/// Provides the language resources that supply the order's language code.
		/// </summary>
		private readonly IResourcesCacheService _resourcesCacheService;
		/// <summary>
		/// Source of the user's email, which is checked before a cart order, and of the names given
		/// to birth date and identification passengers.
		/// </summary>
		private readonly IUserStorage _userStorage;

		/// <summary>
		/// Stores each injected service without null checks.
		/// </summary>
		public PurchaseServiceHelper(ICoreApp coreApp,
			IResourcesCacheService resourcesCacheService,
			IVasWebApi webApi,
			ITimeService timeService,
			IWalletService walletService,
			IPendingTransactionsHelper pendingTransactionsHelper,
			IBundleTicketService bundleTicketService,
			IRecentTicketService recentTicketService,
			ICommonProductService productService,
			ITicketingServiceApp ticketingService,
			IPayMethodsStrategy payMethodsStrategy,
			DuplexPurchaseHelper duplexPurchaseHelper,
			ITicketItemHelper ticketItemHelper, 
			IUserStorage userStorage)
		{
			_coreApp = coreApp;
			_timeService = timeService;
			_webApi = webApi;
			_walletService = walletService;
			_pendingTransactionsHelper = pendingTransactionsHelper;
			_bundleTicketService = bundleTicketService;
			_recentTicketService = recentTicketService;
			_productService = productService;
			_ticketingService = ticketingService;
			_payMethodsStrategy = payMethodsStrategy;
			_duplexPurchaseHelper = duplexPurchaseHelper;
			_ticketItemHelper = ticketItemHelper;
			_resourcesCacheService = resourcesCacheService;
			_userStorage = userStorage;
		}

		/// <summary>
		/// The returned result starts out carrying the creation error and keeps it unless a reserve
		/// or pay call actually runs.
		/// </summary>
		public async Task<PurchaseResult> DoPurchase(PurchaseParameters purchaseParameters)
		{
			Order order;
			PurchaseError purchaseError;
			// Cart purchases use the cart overload, which can also report a missing email; single
			// purchases pass the product item and the charging flag.
			if (purchaseParameters.IsShoppingCartPurchase)
			{
				(order, purchaseError) = await CreateOrder(purchaseParameters.ShoppingCart);
			}
			else
			{
				var productItem = purchaseParameters.ProductItem;
				bool orderForChargingProduct = purchaseParameters.OrderForChargingProduct;
				(order, purchaseError) = await CreateOrder(productItem, orderForChargingProduct);
			}

			var purchaseResult = new PurchaseResult(purchaseError);

			if (purchaseError == PurchaseError.None)
			{
				if (order != null)
				{
					// The number of the created order selects the step: for example, an order
					// returned with number 0 is reserved, while one returned with 5123 is paid.
					if (order.OrderNumber == 0)
					{
						IPayResult reserveResult = await ReserveOrder(order, purchaseParameters);
						if (reserveResult != null)
						{
							// Map turns the success flag into a PurchaseError, and the other
							// fields are copied exactly as the strategy returned them.
							purchaseResult.Error = Map(reserveResult.Success);
							purchaseResult.Success = reserveResult.Success;
							purchaseResult.Order = reserveResult.Order;
							purchaseResult.TicketItem = reserveResult.TicketItem;
							purchaseResult.Event = reserveResult.Event;
							purchaseResult.NewBalance = reserveResult.NewBalance;
							purchaseResult.WalletLoaded = reserveResult.WalletLoaded;
							purchaseResult.EntitlementStoreResponse = reserveResult.EntitlementStoreResponse;
						}
						else
						{
							// A null strategy result is reported as CpaiProcessError, and Success
							// keeps its default.
							purchaseResult.Error = PurchaseError.CpaiProcessError;
						}
					}
					else
					{
						IPayResult payOrderResult = await PayOrder(order, purchaseParameters);
						if (payOrderResult != null)
						{
							// When no ticket is to be created, the pay result is copied as is,
							// with no check for missing online tickets.
							if (purchaseParameters.DoNotCreateTicketOnPurchase)
							{
								purchaseResult.Error = Map(payOrderResult.Success);
								purchaseResult.Success = payOrderResult.Success;
								purchaseResult.Order = payOrderResult.Order;
								purchaseResult.TicketItem = payOrderResult.TicketItem;
								purchaseResult.Event = payOrderResult.Event;
								purchaseResult.NewBalance = payOrderResult.NewBalance;
								purchaseResult.WalletLoaded = payOrderResult.WalletLoaded;
								purchaseResult.EntitlementStoreResponse = payOrderResult.EntitlementStoreResponse;
							}
							else
							{
								if (payOrderResult.Success)
								{
									// PayOrder has already reloaded unauthenticated; this repeats
									// the check and, if any sale still lacks online tickets,
									// reloads the order with authentication built from the core
									// app's auth provider.
									if (payOrderResult.Order.Sales.Any(s => s.OnlineTickets == null || !s.OnlineTickets.Any()))
									{
										long orderNumber = payOrderResult.Order.OrderNumber;
										var authentication = new WebApiAuthentication(_coreApp.AuthProvider);
										var webApiResponse =
											await _webApi.GetOrder(orderNumber, authentication: authentication);
										if (webApiResponse.Success && webApiResponse.Content != null)
										{
											// The whole Sales list is replaced, not only the sales
											// that lacked tickets; a failed or empty response
											// keeps the old sales.
											payOrderResult.Order.Sales = webApiResponse.Content.Sales;
										}
									}
								}

								purchaseResult.Error = Map(payOrderResult.Success);
								purchaseResult.Success = payOrderResult.Success;
								purchaseResult.Order = payOrderResult.Order;
								purchaseResult.TicketItem = payOrderResult.TicketItem;
								purchaseResult.Event = payOrderResult.Event;
								purchaseResult.NewBalance = payOrderResult.NewBalance;
								purchaseResult.WalletLoaded = payOrderResult.WalletLoaded;
								purchaseResult.EntitlementStoreResponse = payOrderResult.EntitlementStoreResponse;
							}
						}
						else
						{
							purchaseResult.Error = PurchaseError.CpaiProcessError;
						}
					}
				}
				else
				{
					// Creation that reports no error but yields no order becomes OrderIsNull.
					purchaseResult.Error = PurchaseError.OrderIsNull;
				}
			}

			return purchaseResult;
		}
		
		/// <summary>
		/// Pays through the strategy. After a successful payment that should create tickets, a
		/// single sale with a null or empty OnlineTickets list is enough to reload the order by
		/// number and replace all of its sales.
		/// </summary>
		private async Task<IPayResult> PayOrder(Order order, PurchaseParameters purchaseParameters)
		{
			IPayResult payOrderResult = await _payMethodsStrategy.MakePayment(
				order,
				purchaseParameters.PayMethod,
				purchaseParameters.DoNotCreateTicketOnPurchase,
				paymentData: purchaseParameters.PaymentData);

			if (payOrderResult != null && !purchaseParameters.DoNotCreateTicketOnPurchase && payOrderResult.Success)
			{
				if (payOrderResult.Order.Sales.Any(s => s.OnlineTickets == null || !s.OnlineTickets.Any()))
				{
					long orderNumber = payOrderResult.Order.OrderNumber;
					var webApiResponse =
						await _webApi.GetOrder(orderNumber);
					if (webApiResponse.Success && webApiResponse.Content != null)
					{
						payOrderResult.Order.Sales = webApiResponse.Content.Sales;
					}
				}
			}

			return payOrderResult;
		}
		
		/// <summary>
		/// Follows the same flow as PayOrder but calls MakeReservation; DoPurchase uses it for
		/// orders whose number is 0, and the reload uses the number found on the reservation
		/// result's order.
		/// </summary>
		private async Task<IPayResult> ReserveOrder(Order order, PurchaseParameters purchaseParameters)
		{
			IPayResult payOrderResult = await _payMethodsStrategy.MakeReservation(
				order,
				purchaseParameters.PayMethod,
				purchaseParameters.DoNotCreateTicketOnPurchase,
				paymentData: purchaseParameters.PaymentData);

			if (payOrderResult != null && !purchaseParameters.DoNotCreateTicketOnPurchase && payOrderResult.Success)
			{
				if (payOrderResult.Order.Sales.Any(s => s.OnlineTickets == null || !s.OnlineTickets.Any()))
				{
					long orderNumber = payOrderResult.Order.OrderNumber;
					var webApiResponse =
						await _webApi.GetOrder(orderNumber);
					if (webApiResponse.Success && webApiResponse.Content != null)
					{
						payOrderResult.Order.Sales = webApiResponse.Content.Sales;
					}
				}
			}

			return payOrderResult;
		}

		/// <summary>
		/// Builds an entitlement request from the first sale of the pay result, using the current
		/// server time as the departure. A missing order or missing sales leaves the receipt
		/// reference and the tariff point relation null, and the order number comes from the
		/// argument.
		/// </summary>
		private CreateEntitlementRequestModel CreateEntitlement(IPayResult payOrderResult, long orderNumber)
		{
			var order = payOrderResult.Order;
			var onlineTicket = payOrderResult.OnlineTicket;
			var sale = order?.Sales?.FirstOrDefault();
			var receiptReferenceNumber = sale?.ReceiptReferenceNumber;
			var tariffPointRelation = sale?.TariffPointRelation;
			var entitlement = new CreateEntitlementRequestModel
			{
				Departure = _timeService.CurrentServerTime,
				OrderNumber = orderNumber,
				ReceiptReferenceNumber = receiptReferenceNumber,
				OnlineTicket = onlineTicket,
				TariffPointRelation = tariffPointRelation,
				UseExistingSaleTariffPointStart = false
			};
			return entitlement;
		}
		
		/// <summary>
		/// Builds a single order for the whole cart. It derives the promo code, auto-activation and
		/// language from the ticket items, creates one sale per ticket item and submits the order.
		/// On success it caches round-trip tickets and clears the cart; on failure it maps the API
		/// error to a PurchaseError.
		/// </summary>
		private async Task<(Order, PurchaseError)> CreateOrder(IShoppingCart shoppingCart)
		{
			Order order = null;
			var error = PurchaseError.None;

			if (shoppingCart != null)
			{
				// The user's email takes precedence and the web API credentials are only a
				// fallback; if neither has an email, the method returns before any sale is built.
				var email = _userStorage.GetUser()?.Email;
				var credentials = _webApi.Credentials;
				if (string.IsNullOrWhiteSpace(email) && credentials != null)
				{
					email = credentials.Email;
				}

				if (string.IsNullOrWhiteSpace(email))
				{
					return (order, PurchaseError.EmailAddressIsMissing);
				}
			}
			
			var ticketItems = shoppingCart?.Cart?.OfType<TicketShoppingCartItem>()
				.Select(t => t.ProductItem)
				.ToList();

			// Reads the promo code of every ticket item that has a promo code parameter.
			// SingleOrDefault throws InvalidOperationException when two or more items carry one,
			// and with none the code is null.
			var promoCode = ticketItems?.Where(ti =>
				                      (ti?.GetParameter(
					                      ParamOnScreenTypeType.PromoCode) as PromoCodeParameter) != null)
			                      .Select(ti =>
				                      (ti?.GetParameter(
					                      ParamOnScreenTypeType.PromoCode) as PromoCodeParameter)?.PromoCode)
			                      .SingleOrDefault()
			                      ?.Code;
			// Nullable: true if any ticket item asks for auto activation, false if none does, and
			// null when there is no cart.
			var autoActivateOrder = ticketItems?.Any(p => p.AutoActivateOrder == true);

			// Uses the first dynamic language from the settings languages resource, and otherwise
			// falls back to the languages entry whose IsoCode is "en" ignoring case; if that is
			// also missing, the order gets no language code.
			var language =
				_resourcesCacheService.GetResource<LanguageModelResource>(
						CacheFileNames.SettingLanguagesFileName)
					.ReferenceData?.FirstOrDefault(l => l.IsDynamicLanguage);
			if (language is null) {
				language = _resourcesCacheService.GetResource<LanguageModelResource>(
						CacheFileNames.LanguagesFileName)
					.ReferenceData
					.FirstOrDefault(l =>
						string.Equals(l.IsoCode, "en",
							StringComparison.OrdinalIgnoreCase));
			}
			// The email found above serves only as a precondition; the request sends Email null
			// and the default order number, and the service's number replaces that default after
			// creation.
			var orderRequest = new Order
			{
				AutoActivateOrder = autoActivateOrder,
				OrderNumber = (long)FilterConstants.DEFAULT_ORDER_NUMBER,
				Email = null,
				PromoCode = promoCode,
				LanguageCode = language?.IsoCode
			};

			// saleIndex counts only sales that were built without error, so receipt references
			// stay contiguous: if the second of three ticket items fails, the sales get RE0000 and
			// RE0001.
			var sales = new List<Sale>();
			var saleIndex = 0;
			// Maps a cart item's ProductSaleUId to its new sale and an existing sale; the first
			// loop stores each new sale with the existing-sale slot set to null.
			var productSaleUIds = new Dictionary<string, (Sale NewSale, Sale ExistingSale)>();

			if (shoppingCart != null)
			{
				var cartItems = shoppingCart.Cart;

				#region Create Sales containing new Tickets

				// Only TicketShoppingCartItem entries create sales in this pass; a ticket item
				// whose sale fails is left out of the order and creation carries on.
				foreach (var item in cartItems)
				{
					switch (item)
					{
						case TicketShoppingCartItem ticketItem:
						{
							var (sale, errorOrderCreation) =
								await CreateSale(ticketItem.ProductItem, (uint)saleIndex);

							if (errorOrderCreation == PurchaseError.None)
							{
								sales.Add(sale);
								if (!string.IsNullOrWhiteSpace(ticketItem.ProductSaleUId))
								{
									// Dictionary.Add throws ArgumentException when two ticket
									// items share the same ProductSaleUId.
									productSaleUIds.Add(ticketItem.ProductSaleUId, (sale, null));
								}
								saleIndex++;
							}
							break;
						}
					}
				}

				#endregion
				#region Create Sales for already existing Tickets
				// Wallet, bundle and round-trip wallet items add a sale only if their
				// ProductSaleUId was recorded above with a non-null existing sale, and their
				// positions continue from the first pass.
				foreach (var item in cartItems)
				{
					switch (item)
					{
                    case TicketWalletShoppingCartItem walletItem:
                    case BundleShoppingCartItem bundleItem:
                    case RoundTripTicketWalletShoppingCartItem roundTripItem:
					{
						if (!productSaleUIds.TryGetValue(item.ProductSaleUId, out var values)) continue;

						var (_, existingSale) = values;
						if (existingSale != null)
						{
							var (sale, errorOrderCreation) =
								await CreateSale(item.ProductItem, (uint)saleIndex);
							if (errorOrderCreation == PurchaseError.None)
							{
								sales.Add(sale);
								saleIndex++;
							}
						}

						break;
					}
					}
				}
				#endregion
				
				// Sales is set even when it is empty, for example when every ticket item failed.
				orderRequest.Sales = sales;
			}
			else
			{
				// Without a cart, a single sale is built with orderForChargingProduct set to true
				// and is attached only if it succeeded.
				var productItem = ticketItems?.FirstOrDefault();

				var (sale, errorOrderCreation) = await CreateSale(productItem, (uint)saleIndex, true);

				if (errorOrderCreation == PurchaseError.None)
				{
					sales.Add(sale);
					orderRequest.Sales = sales;
				}
			}

			// Cart orders are submitted with authentication, no feature parameters and
			// startNewOrder set to true.
			var authentication = new WebApiAuthentication(_coreApp.AuthProvider);
			
			var orderNew = await _productService.CreateNewOrder(orderRequest, null, authentication, startNewOrder: true);
			
			// Copies the server-assigned number onto the request, and the request then replaces
			// the response content, so the order returned here has the locally built sales, promo
			// code and language together with the server's number.
			orderRequest.OrderNumber = orderNew.Content?.OrderNumber ?? orderRequest.OrderNumber;
			orderNew.Content = orderRequest;
			
			// Because Content has just been assigned, success here depends only on
			// orderNew.Success.
			if (orderNew.Success && orderNew.Content != null)
			{
				order = orderNew.Content;

				// Before the cart is cleared, items tied to an existing sale cache a round-trip
				// ticket: plain ticket and group items take it from that sale, and bundle child
				// tickets of a round trip take it from their parent round-trip ticket.
				if (shoppingCart != null)
				{
					foreach (var item in shoppingCart.Cart)
					{
						switch (item)
						{
							case TicketShoppingCartItem ticketItem:
							{
								if (productSaleUIds.TryGetValue(ticketItem.ProductSaleUId, out var values))
								{
									var (_, existingSale) = values;
									if (existingSale != null)
									{
										if (ticketItem.HasRoundTripMutation)
										{
											ticketItem.CachedRoundTripTicket =
												GetRoundTripTicketFromExistingSale(existingSale, ticketItem);
										}
										else if (
											ticketItem.IsBundleChildTicketOfRoundTrip)
										{
											var parentRoundTripTicket =
												GetChildTicketFromParentRoundTripTicket(
													ticketItem.ParentRoundTripTicket,
													ticketItem as
														BundleChildTicketShoppingCartItem);
											ticketItem.CachedRoundTripTicket =
												parentRoundTripTicket;
										}
									}
								}
								break;
							}
							case TicketGroupShoppingCartItem ticketGroupItem:

								if (productSaleUIds.TryGetValue(ticketGroupItem.TicketGroup.ProductSaleUId, out var values1))
								{
									var (_, existingSale) = values1;
									if (existingSale != null)
									{
										ticketGroupItem.CachedRoundTripTicket =
											GetRoundTripTicketFromExistingSale(existingSale,
												ticketGroupItem.TicketGroup);
									}
								}
								break;
						}
					}

					// The cart is cleared only after a successful order, so a failed attempt
					// leaves its items in place.
					shoppingCart.Clear();
				}
			}
			else
			{
				// The runtime type of ErrorContent picks the PurchaseError; any unlisted type, and
				// null as well, falls to default and becomes OrderIsNull.
				switch (orderNew.ErrorContent)
				{
					case ApiErrorFilterSortWhiteListRestrictions _:
						error = PurchaseError.ApiErrorFilterSortWhiteListRestrictions;
						break;
					case ApiErrorUserMaxQuantityFilterResults _:
						error = PurchaseError.ApiErrorUserMaxQuantityFilterResults;
						break;
					case ApiErrorProductConsentInvalidation invalidation:
					{
						var productName = "";
						var invalidConsent = "";
						// Flattens the optional services of every invalid consent group; the two
						// helpers fill the product name and consent text through ref, and the
						// result is printed as "name: consent".
						var invalidServices = invalidation.InvalidConsentGroups
							.SelectMany(i => i.InvalidOptionalServices).ToList();

						if (invalidConsent != null)
						{
							PurchaseServiceHelper.PrepareDataProductConsents(shoppingCart?.Cart,
								ref productName, ref invalidConsent, invalidation);
						}

						if (invalidServices.Count > 0)
						{
							PurchaseServiceHelper.PrepareDataProductServices(shoppingCart?.Cart,
								invalidServices, ref productName, ref invalidConsent);
						}

						var invalidConsentGroupMessage = $"{productName}: {invalidConsent}";
						error = PurchaseError.ApiErrorProductConsentInvalidation;
						this.DuplexPrintInvalidSalesResult(invalidConsentGroupMessage);
						await Task.Delay(200);

						break;
					}
					case ApiErrorPlacehoders placeholders:
					{
						// Exceptions thrown while reading or printing the failed assignments only
						// go to debug output, so ApiErrorPlacehoders is still returned.
						try
						{
							var failedPlaceholders = placeholders.InvalidSaleAssignments;
							await Task.Delay(500);
							if (failedPlaceholders.Count > 0)
							{
								// Prints one message per failed assignment, 300 ms apart:
								// transit-only deliveries get a fixed text, and the others show
								// the reference number that was submitted.
								foreach (var placeholder in failedPlaceholders)
								{
									if (placeholder.ProductDelivery is ProductDeliveryOnlyTransit) {
										DuplexPrintWrongCardContentMessage("Error Message: Content does not Match transit");
										await Task.Delay(300);
										continue;
									}
									var submitedGNumber = placeholder.ReferenceNumberSubmitted;
									DuplexPrintWrongCardContentMessage($"Card with GNumber {submitedGNumber} Content does not match. Please check your order product.");
									Debug.WriteLine(JsonConvert.SerializeObject(placeholder.ProductDelivery.TicketId));
									await Task.Delay(300);
								}
							}
						} catch (Exception e)
						{
							Debug.WriteLine(e);
						}

					
						error = PurchaseError.ApiErrorPlacehoders;
						break;
					}
					default:
						error = PurchaseError.OrderIsNull;
						break;
				}
			}

			return (order, error);
		}

		/// <summary>
		/// Builds a single-product order with one sale at position 0, passing the charging flag
		/// through. If the sale fails, the order is still submitted without Sales, and only a
		/// failed CreateNewOrder yields OrderIsNull.
		/// </summary>
		private async Task<(Order order, PurchaseError error)> CreateOrder(ProductItem productItem,
			bool orderForChargingProduct = false)
		{
			Order order = null;
			var error = PurchaseError.None;

			var ticketFeatureParams = new FeatureParameterModel();

			var email = _userStorage.GetUser()?.Email;
			if (string.IsNullOrWhiteSpace(email))
			{
				var credentials = _webApi.Credentials;
				if (credentials != null)
				{
					email = credentials.Email;
				}
			}
			
			Order orderRequest = new Order()
			{
				OrderNumber = FilterConstants.DEFAULT_ORDER_NUMBER,
				Email = null
			};

			var (sale, errorOrderCreation) =
				await CreateSale(productItem, (uint) 0, orderForChargingProduct);

			if (errorOrderCreation == PurchaseError.None)
			{
				orderRequest.Sales = new List<Sale>
				{
					sale
				};
			}

			// Unlike the cart overload, this call passes no authentication and uses the service's
			// own content as the order.
			var orderNew = await _productService.CreateNewOrder(orderRequest, ticketFeatureParams.FeatureParameters);

			if (orderNew.Success)
			{
				order = orderNew.Content;
			}
			else
			{
				error = PurchaseError.OrderIsNull;
			}

			return (order, error);
		}

		/// <summary>
		/// Builds the sale request for one product. Passengers come from the item's parameters and
		/// the tariff point relation from a search on the start and destination idents, then every
		/// item parameter writes itself into the sale. The sale is returned only when no error
		/// occurred; otherwise it is null with TariffPointSearchTermsIsEmpty or
		/// TariffPointRelationNotFound.
		/// </summary>
		private async Task<(Sale, PurchaseError)> CreateSale(ProductItem productItem, uint shoppingCartPosition,
			bool orderForChargingProduct = false)
		{
			Sale sale = null;
			var error = PurchaseError.None;

			// Bundles are ordered under the bundle product id, while OrderingProductId below still
			// takes the plain product's id when a product is set.
			string productId = productItem.IsBundle ? productItem.BundleProduct.Id : productItem.Product.ProductId;

			PricedProduct pricedProduct = productItem.PricedProduct;
			
			var user = _userStorage.GetUser();
			
			var passengers = CreatePassengers(productItem, user);
		
			StartParameter startParam = (StartParameter) productItem.GetParameter(
				ParamOnScreenTypeType.StartStation);
			
			DestParameter destParam = (DestParameter) productItem.GetParameter(
				ParamOnScreenTypeType.DestinationStation);

			var (tariffPointSearch, startStationIdent, startZoneIdent, destStationIdent, destZoneIdent) = CreateTariffPointSearch(pricedProduct, startParam, destParam);

			TariffPointRelationDomainModel tariffPointRelation = null;

			// The search asks for uint.MaxValue items so that every matching relation comes back
			// in one page.
			if (tariffPointSearch.SearchTerms.Any())
			{
				// A filter without a start or without a destination leads to an ApiInternalServerError.
				var tariffPointRelations = ((await ((ITicketingServiceApp) _ticketingService).SearchTariffPointRelations(new TariffPointRelationFilter
					{
						Filter = tariffPointSearch,
						Paging = new Paging { ItemCount = uint.MaxValue }
					})).Content?.Items);

				if (tariffPointRelations != null && tariffPointRelations.Any())
				{
					List<TariffPointRelationDomainModel> tariffRelations = new List<TariffPointRelationDomainModel>();
					
					var startStation = startStationIdent ?? startZoneIdent;
					var destinationStation = destStationIdent ?? destZoneIdent;

					foreach (var tariffPoint in tariffPointRelations)
					{
						if (tariffPoint is null) continue;

						var from = tariffPoint.From;
						var to = tariffPoint.To;
						if (from is null || to is null) continue;

						// Each end of a relation is identified by its station ident, or by its
						// tariff zone ident when it has no station; relations with a null end or
						// null idents are skipped.
						var tariffPointFrom = from.Station?.Ident ?? from.Tariffzone?.Ident;
						var tariffPointTo = to.Station?.Ident ?? to.Tariffzone?.Ident;

						if (tariffPointFrom != null && tariffPointTo != null)
						{
							if (tariffPointFrom.TariffPointsMatching(startStation) &&
							    tariffPointTo.TariffPointsMatching(destinationStation))
							{
								tariffRelations.Add(tariffPoint);
							}
						}
					}

					if (tariffRelations.Any())
					{
						// Among several matches, the first relation that is not a transfer wins:
						// for matches [transfer A, direct B, direct C] B is picked, and if all are
						// transfers the first is picked.
						if (tariffRelations.Count > 1)
						{
							var firstNotTransfer = tariffRelations.FirstOrDefault(e => e?.IsTransfer == false);

							if (firstNotTransfer != null)
							{
								tariffPointRelation = firstNotTransfer;
							}
							else
							{
								tariffPointRelation = tariffRelations.FirstOrDefault();
							}
						}
						else
						{
							tariffPointRelation = tariffRelations.FirstOrDefault();
						}

						if (tariffPointRelation is null)
						{
							error = PurchaseError.TariffPointRelationNotFound;
						}
					}
					else
					{
						error = PurchaseError.TariffPointRelationNotFound;
					}
				}
				else
				{
					error = PurchaseError.TariffPointRelationNotFound;
				}
			}
			else
			{
				error = PurchaseError.TariffPointSearchTermsIsEmpty;
			}
			
			// The request is built even after an error, so the parameters below still run, but it
			// is returned only when there is no error. A position of 7 gives
			// ReceiptReferenceNumber RE0007, and OrderForChargingProduct is either true or null,
			// never false.
			var saleRequest = new Sale
			{
				ProductId = productId,
				OrderingProductId = productItem.Product?.ProductId,
				ProductSettingId = pricedProduct.ProductSetting.ProductSettingId,
				ValidFrom = pricedProduct.ValidFrom,
				ValidTo = pricedProduct.ValidTo,
				TariffPointRelation = tariffPointRelation,
				Passengers = passengers,
				ReceiptReferenceNumber = $"RE{shoppingCartPosition.ToString().PadLeft(4, '0')}",
				OrderForChargingProduct = orderForChargingProduct ? true : (bool?)null,
			};
			
			#region Parameters
			// Each non-null parameter writes its own data into the sale. It receives the relation
			// ids, the search idents and the station or zone ids of the chosen relation's ends,
			// and those ids are null when no relation was found.
			foreach (var parameter in productItem.Paratmers.Values)
			{
				if (parameter is null) continue;

				long? relationId = tariffPointRelation?.Id;
				long? productUserHasTariffPointRelationId = tariffPointRelation?.ProductUserHasTariffPointRelationId;
				string tariffStationStartIdent = startStationIdent ?? startZoneIdent;
				string tariffStationEndIdent = destStationIdent ?? destZoneIdent;
				long? tariffStationStartId = tariffPointRelation?.From?.Station?.StationId ?? tariffPointRelation?.From?.Tariffzone?.Id;
				long? tariffStationEndId = tariffPointRelation?.To?.Station?.StationId ?? tariffPointRelation?.To?.Tariffzone?.Id;

				parameter.SetParameter(saleRequest, relationId, productUserHasTariffPointRelationId,
					tariffStationStartIdent, tariffStationEndIdent, tariffStationStartId, tariffStationEndId);
			}
			#endregion

			if (error == PurchaseError.None)
			{
				sale = saleRequest;
			}

			return (sale, error);
		}

		/// <summary>
		/// Builds passengers from the item's parameters in a fixed order: a booker for a birth
		/// date, a booker for an identification, and one entry per selected passenger. The ticket
		/// holder then overwrites the first entry, or is added when the list is empty.
		/// </summary>
		private List<PassengerModel> CreatePassengers(ProductItem productItem, IUser user)
		{
			var passengers = new List<PassengerModel>();

			// BirthDate
			
			var birthDateParameter = productItem.GetParameter(
				ParamOnScreenTypeType.BirthdateSelector) as BirthDateParameter;
			
			if (birthDateParameter != null)
			{
				passengers.Add(new PassengerModel
				{
					BirthDate = birthDateParameter.BirthDate,
					ControlMediumType = ControlMediumTypes.NOTHING,
					ControllMediumValue = null,
					FirstName = user?.FirstName,
					LastName = user?.LastName,
					PassengerType = PassengerTypeEnum.BOOKER
				});
			}

			// Identification
			
			var identificationParameter = productItem.GetParameter(
				ParamOnScreenTypeType.IdentificationSelector) as IdentificationParameter;

			if (identificationParameter != null)
			{
				// An identification of type TICKET is sent as a ticket number control medium, and
				// every other type is sent as GIN.
				var controlMediumType = identificationParameter.Type == PricedProductRefTypeOffEntitlementRequired.TICKET ?
					ControlMediumTypes.TICKET_NUMBER : ControlMediumTypes.GIN;

				passengers.Add(new PassengerModel
				{
					BirthDate = null,
					ControlMediumType = controlMediumType,
					ControllMediumValue = identificationParameter.IdentificationNumber,
					FirstName = user?.FirstName,
					LastName = user?.LastName,
					PassengerType = PassengerTypeEnum.BOOKER
				});
			}
			
			// PassengerNumber

			var passengerParameter = productItem.GetParameter(ParamOnScreenTypeType.PassengerSelector) as PassengerParameter;
			
			if (passengerParameter != null)
			{
				for (int i = 0; i < passengerParameter.Passengers.Count; i++)
				{
					Passenger passenger = passengerParameter.Passengers[i];

					// The first selected passenger is the booker and the rest are transported;
					// type and quantity come from each passenger.
					PassengerTypeEnum passengerType = i == 0 ? PassengerTypeEnum.BOOKER : PassengerTypeEnum.TRANSPORTED;
					ControlMediumTypes controlMediumTypes = ControlMediumTypes.NOTHING;
					DataCollectionTypes dataCollectionType = DataCollectionTypes.NONE_DATA;

					var firstname = "";
					var lastname = "";

					// Names are sent, as UTF8 identifier data, only when both first and last name
					// are present; otherwise the entry has empty names and no control medium.
					if (!string.IsNullOrWhiteSpace(passenger.FirstName) && !string.IsNullOrWhiteSpace(passenger.LastName))
					{
						controlMediumTypes = ControlMediumTypes.UTF8;
						dataCollectionType = DataCollectionTypes.IDENTIFIER;
					
						firstname = string.IsNullOrWhiteSpace(passenger.FirstName) ? passenger.FirstNameInput?.Text : passenger.FirstName;
						lastname = string.IsNullOrWhiteSpace(passenger.LastName) ? passenger.LastNameInput?.Text : passenger.LastName;
					}

					passengers.Add(new PassengerModel
					{
						BirthDate = null,
						ControlMediumType = controlMediumTypes,
						ControllMediumValue = null,
						FirstName = firstname,
						LastName = lastname,
						PassengerType = passengerType,
						DataCollectionType = dataCollectionType,
						SortOfPassenger = passenger.Type,
						Quantity = passenger.Quantity
					});
				}
			}
			
			// Salutation

			var ticketHolderParameter =
				productItem.GetParameter(
					ParamOnScreenTypeType.TicketHolderSelector) as TicketHolderParameter;

			if (ticketHolderParameter != null)
			{
				var currentTicketHolder = ticketHolderParameter.CurrentTicketHolder;

				if (currentTicketHolder != null)
				{
					// The ticket holder changes the first passenger in place, replacing its names,
					// birth date and control medium and forcing BOOKER; a new passenger is created
					// only when the list is empty.
					var passenger = passengers.FirstOrDefault() ?? new PassengerModel();
					passenger.FirstName = currentTicketHolder.FirstName;
					passenger.LastName = currentTicketHolder.LastName;
					passenger.BirthDate = currentTicketHolder.BirthDate;
					passenger.ControllMediumValue = null;
					passenger.ControlMediumType = ControlMediumTypes.NOTHING;
					passenger.PassengerType = PassengerTypeEnum.BOOKER;

					#region Gender

					// Female maps to MISS and Male to MR; Unknown, Diverse and any other value map
					// to UNKNOWN.
					switch (currentTicketHolder.TicketHolderGender)
					{
						case Ralranor.App.Module.Ticketing.Contracts.Common.Gender.Female:
							passenger.Salutation = Ralranor.App.Module.VasWebApi.Models.ProductSearch.Salutations.MISS;
							break;
						case Ralranor.App.Module.Ticketing.Contracts.Common.Gender.Male:
							passenger.Salutation = Ralranor.App.Module.VasWebApi.Models.ProductSearch.Salutations.MR;
							break;
						case Ralranor.App.Module.Ticketing.Contracts.Common.Gender.Unknown:
						case Ralranor.App.Module.Ticketing.Contracts.Common.Gender.Diverse:
						default:
							passenger.Salutation = Ralranor.App.Module.VasWebApi.Models.ProductSearch.Salutations.UNKNOWN;
							break;
					}

					#endregion

					// The new passenger is added only if the list was empty, because an existing
					// first entry has already been changed in place.
					if (passengers.FirstOrDefault() == null)
					{
						passengers.Add(passenger);
					}
				}
			}

			return passengers;
		}

		/// <summary>
		/// Collects up to four search terms (start station, start zone, destination station,
		/// destination zone) and returns the idents used for matching. For stations, the priced
		/// product's relation wins over the user's parameter. For zones, a parameter zone with
		/// exactly one non-empty assigned station wins: the search term is that station while the
		/// returned zone ident is the zone's own.
		/// </summary>
		private (TariffPointSearch tariffPointSearch, string startStationIdent, string startZoneIdent, string destStationIdent, string destZoneIdent) CreateTariffPointSearch(PricedProduct pricedProduct, StartParameter startParam, DestParameter destParam)
		{
			var searchTerms = new List<string>();
			
			// Idents start as empty strings rather than null and are replaced only by
			// non-whitespace values.
			string startStationIdent = "";
			string startZoneIdent = "";
			string destStationIdent = "";
			string destZoneIdent = "";
			
			if (!string.IsNullOrWhiteSpace(pricedProduct?.Relation?.From?.Station?.Ident))
			{
				startStationIdent = pricedProduct?.Relation?.From?.Station?.Ident;
				searchTerms.Add(startStationIdent);
			}
			else if (!string.IsNullOrWhiteSpace(startParam?.Station?.Ident))
			{
				startStationIdent = startParam.Station.Ident;
				searchTerms.Add(startStationIdent);
			}

			// For example, a start zone whose AssignedStations is [S1] adds S1 as the term and
			// returns the zone ident; with two assigned stations the product relation's zone is
			// tried first, then the parameter zone's ident.
			if (startParam?.TariffZone?.AssignedStations?.Count == 1 &&
			    !string.IsNullOrWhiteSpace(startParam.TariffZone.AssignedStations.FirstOrDefault()))
			{
				startZoneIdent = startParam.TariffZone.Ident;
				searchTerms.Add(startParam.TariffZone.AssignedStations.FirstOrDefault());
			}
			else if (!string.IsNullOrWhiteSpace(pricedProduct?.Relation?.From?.Tariffzone?.Ident))
			{
				startZoneIdent = pricedProduct?.Relation?.From?.Tariffzone?.Ident;
				searchTerms.Add(startZoneIdent);
			}
			else if (!string.IsNullOrWhiteSpace(startParam?.TariffZone?.Ident))
			{
				startZoneIdent = startParam.TariffZone?.Ident;
				searchTerms.Add(startZoneIdent);
			}
			
			if (!string.IsNullOrWhiteSpace(pricedProduct?.Relation?.To?.Station?.Ident))
			{
				destStationIdent = pricedProduct?.Relation?.To?.Station?.Ident;
				searchTerms.Add(destStationIdent);
			}
			else if (!string.IsNullOrWhiteSpace(destParam?.Station?.Ident))
			{
				destStationIdent = destParam.Station.Ident;
				searchTerms.Add(destStationIdent);
			}

			if (destParam?.TariffZone?.AssignedStations?.Count == 1 &&
			    !string.IsNullOrWhiteSpace(destParam.TariffZone.AssignedStations.FirstOrDefault()))
			{
				destZoneIdent = destParam.TariffZone?.Ident;
				searchTerms.Add(destParam.TariffZone.AssignedStations.FirstOrDefault());
			}
			else if (!string.IsNullOrWhiteSpace(pricedProduct?.Relation?.To?.Tariffzone?.Ident))
			{
				destZoneIdent = pricedProduct?.Relation?.To?.Tariffzone?.Ident;
				searchTerms.Add(destZoneIdent);
			}
			else if (!string.IsNullOrWhiteSpace(destParam?.TariffZone?.Ident))
			{
				destZoneIdent = destParam.TariffZone?.Ident;
				searchTerms.Add(destZoneIdent);
			}
			

			// The terms keep the order start station, start zone, destination station, destination
			// zone; any of them may be missing, and an empty list makes CreateSale report
			// TariffPointSearchTermsIsEmpty.
			var tariffPointSearch = new TariffPointSearch
			{
				SearchTerms = searchTerms
			};
			return (tariffPointSearch,  startStationIdent, startZoneIdent, destStationIdent, destZoneIdent);
		}
	}
}
