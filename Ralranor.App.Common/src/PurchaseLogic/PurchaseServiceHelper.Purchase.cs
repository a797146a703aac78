/*
 * Runs one purchase for either a single product item or a whole shopping cart: it builds an order,
 * checks the wallet and bundle tickets for an item already held, can buy strip credit first, then
 * places the order through the web API and pays or reserves it. Local success flags collect the
 * outcome of these checks and decide whether the main order is placed and which error is returned.
 * The new order number goes into the pending transaction list before payment and is taken out
 * again on success; the list is saved whenever the order was placed. After a successful payment,
 * bundle tickets get extra entitlements created one by one, and the wallet, bundle ticket state
 * and recent tickets are updated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Ralranor.Api.Core.Extensions;
    using Ralranor.App.Common.ProductPresentation.ProductParameter;
using Ralranor.App.Common.PurchaseLogic.Models;
using Ralranor.App.Common.ShoppingCart;
using Ralranor.App.Common.SpecialTickets;
using Ralranor.App.Common.Tickets;
using Ralranor.App.Core;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Logging;
using Ralranor.App.Module.Payment;
    using Ralranor.App.Module.PurchaseConfiguration;
using Ralranor.App.Module.VasWebApi;
    using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using Ralranor.App.Module.VasWebApi.Models.Shop;
using Ralranor.App.Module.VasWebApi.WebApi;

namespace Ralranor.App.Common.PurchaseLogic
{
    public partial class PurchaseServiceHelper : IPurchaseServiceHelper
    {
        /// <summary>
        /// Do purchasing
        /// </summary>
        /// <param name="purchaseParameters">Purchase parameters</param>
        /// <returns>Purchase result</returns>
        public async Task<PurchaseResult> DoPurchase(PurchaseParameters purchaseParameters)
        {
            // Only a failed payment fills this text; every other result carries an empty string.
            var errorText = "";
            // Null parameters end the call at once with UnknownError, without logging and without
            // refreshing the time difference.
            if (purchaseParameters == null)
            {
                return new PurchaseResult
                {
                    HasError = true,
                    Error = PurchaseError.UnknownError,
                    ErrorText = errorText,
                    Order = null,
                };
            }
            // The time difference refresh is started without awaiting it. The same happens on the
            // early order error and again just before the final result.
            _timeService.UpdateTimeDifferenceAsync().DoNotWait(_coreApp.AppLog);

            var precheckSuccessfull = true;
            // This label is used only in log messages.
            var purchaseTypeInfo = purchaseParameters.ProductItem == null ? "ShoppingCart" : "ProductItem";
            // A set ProductItem takes priority; when it is null the order is built from the
            // shopping cart instead.
            var orderAndError = purchaseParameters.ProductItem == null
                ? await CreateOrder(purchaseParameters.ShoppingCart)
                : await CreateOrder(purchaseParameters.ProductItem);

            // Both a missing order and any error other than NoError stop the purchase before
            // anything is sent to the server.
            if (orderAndError.Item1 == null || orderAndError.Item2 != PurchaseError.NoError)
            {
                _coreApp.AppLog.Error($"PurchaseService: {purchaseTypeInfo} - {orderAndError.Item2}");
                _timeService.UpdateTimeDifferenceAsync().DoNotWait(_coreApp.AppLog);
                    return new PurchaseResult
                    {
                        HasError = true,
                        Error = orderAndError.Item2,
                        ErrorText = errorText,
                        Order = null,
                    };
            }

            // Cleared when placing or paying the main order fails, or when a precheck blocks it;
            // the final HasError is its negation.
            var createOrderSuccess = true;

            // Cleared only by a failed strip credit purchase; it selects
            // StripesChargingProductNotBuyable in the precheck error choice.
            var walletCheckSuccess = true;

            // Cleared only when a matching bundle ticket already exists; it selects
            // BundleTicketAlreadyBought, which outranks the other precheck errors.
            var bundleCheckSuccess = true;

            if (purchaseParameters.ProductItem != null)
            {
                // The already-held checks run only for items limited to one purchase; any other
                // MaxNumberPurchase skips both the bundle and the wallet check.
                if (purchaseParameters.ProductItem.MaxNumberPurchase == 1)
                { // standard only quantity of 1
                    // Awaited before the checks so that GetWalletDbItems below reads the refreshed
                    // wallet.
                    await _walletService.UpdateWalletAsync(false); // wallet needs to be completed
                    if (purchaseParameters.ProductItem.IsBundleTicket)
                    {
                        var bundleTickets = await _bundleTicketService.GetBundleTicketsAsync();
                        // A match clears both precheck and bundle flags, so the result becomes
                        // BundleTicketAlreadyBought.
                        if (_bundleTicketService.CheckIfBundleTicketExist(bundleTickets, purchaseParameters.ProductItem))
                        {
                            precheckSuccessfull = false;
                            bundleCheckSuccess = false;
                        }
                    }
                    else
                    {
                        // A wallet item whose GattungsId equals the product's GattungId means the
                        // ticket is already held, so the purchase is blocked. A null wallet list
                        // does not block it.
                        var orders = _walletService.GetWalletDbItems();

                        var order = orders
                            ?.FirstOrDefault(o => o.GattungsId == purchaseParameters.ProductItem.GattungId);
                        if (order != null)
                        {
                            // Only the precheck flag is cleared, leaving the other two flags true,
                            // which gives ProductAlreadyBought.
                            precheckSuccessfull = false;
                        }
                    }

                }

            }
            
            //STRIPES
            if (purchaseParameters.ProductItem != null 
                && purchaseParameters.ProductItem.IsStripesTicket 
                && !purchaseParameters.ProductItem.EnoughCreditStockAvailable)
            {
                // For a strip ticket without enough credit stock, a separate credit order is
                // built, placed and paid or reserved before the main order. If any part of it
                // fails, the main order is never placed and the result becomes
                // StripesChargingProductNotBuyable through walletCheckSuccess.
                var stripesOrderAndError = await CreateOrder(purchaseParameters.ProductItem, true); 
                if (stripesOrderAndError.Item2 == PurchaseError.NoError && stripesOrderAndError.Item1 != null)
                {
                    var stripesOrderResult = await _webApi.PlaceOrder(stripesOrderAndError.Item1);

                    // Placing counts as successful only when the call succeeds and the content
                    // carries a non-null order number.
                    if (stripesOrderResult.Success && stripesOrderResult.Content is {OrderNumber: { }})
                    {
                        // The server's order number is copied onto the strip credit order before
                        // it is paid or reserved.
                        stripesOrderAndError.Item1.OrderNumber = stripesOrderResult.Content.OrderNumber;

                        IPayResult payStatus;
                        if (purchaseParameters.IsReservation)
                        {
                            payStatus = await ReserveOrder(stripesOrderAndError.Item1, purchaseParameters);
                        }
                        else
                        {
                            payStatus = await PayOrder(stripesOrderAndError.Item1, purchaseParameters);
                        }

                        // A null pay result is treated the same as an unsuccessful one.
                        if (payStatus == null || !payStatus.Success)
                        {

                            // The message falls back from ErrorMessage to the resource text for
                            // ErrorMessageCode, and then to an empty string.
                            _coreApp.AppLog.Error(
                                $"PurchaseService: StripesTicket ({purchaseParameters.ProductItem.CurrentCreditStock?.ChargingProduct?.IdentExternal}) - " +
                                $"OrderNumber {stripesOrderResult.Content.OrderNumber} - {payStatus?.Error} ->" +
                                $" {payStatus?.ErrorMessage ?? (payStatus?.ErrorMessageCode != null ? _resourcesCacheService.GetResource(payStatus.ErrorMessageCode.ToString()) : "")} -> {payStatus?.PspErrorCode}");

                            precheckSuccessfull = false;
                            walletCheckSuccess = false;
                        }
                    }
                    else
                    {
                        _coreApp.AppLog.Error(
                            $"PurchaseService: StripesTicket ({purchaseParameters.ProductItem.CurrentCreditStock?.ChargingProduct?.IdentExternal}) - PlaceOrder {stripesOrderResult.Error}");

                        precheckSuccessfull = false;
                        walletCheckSuccess = false;
                    }
                }
            }

            // The main order is placed only if no precheck or strip credit step cleared this flag.
            if (precheckSuccessfull)
            {

                var orderResult = await _webApi.PlaceOrder(orderAndError.Item1);

                if (orderResult.Success && orderResult.Content is {OrderNumber: { }})
                {
                    orderAndError.Item1.OrderNumber = orderResult.Content.OrderNumber;
                    // The order number is added before payment; the list is written back only
                    // after the payment outcome is handled.
                    var ticketTransactionsIds = await _pendingTransactionsHelper.GetPendingTransactionsAsync();
                    ticketTransactionsIds.Add(orderResult.Content.OrderNumber);

                    if (purchaseParameters.ProductItem != null
                        && !purchaseParameters.ProductItem.AlreadyBought
                        && purchaseParameters.ProductItem.IsBundleTicket
                        && purchaseParameters.ProductItem.Entitlements == 0)
                    {
                        // A bundle ticket not yet bought with zero entitlements is flagged so that
                        // no ticket is expected. The flag travels to PayOrder or ReserveOrder
                        // inside purchaseParameters and also lets a failed payment drop the order
                        // from the pending list.
                        purchaseParameters.DoNotCreateTicketOnPurchase = true;
                    }

                    //get bundle tickets local
                    var bundleTicketCollection = _bundleTicketService.GetBundleTickets();
                    var bundleCount = bundleTicketCollection?.Count();

                    IPayResult payStatus;
                    if (purchaseParameters.IsReservation)
                    {
                        payStatus = await ReserveOrder(orderAndError.Item1, purchaseParameters);
                    }
                    else
                    {
                        payStatus = await PayOrder(orderAndError.Item1, purchaseParameters);
                    }

                    if (payStatus == null || !payStatus.Success)
                    {
                        _coreApp.AppLog.Error($"PurchaseService: {purchaseTypeInfo} - OrderNumber {orderResult.Content.OrderNumber} - {payStatus?.Error} -> " +
                                              $"{payStatus?.ErrorMessage ?? (payStatus?.ErrorMessageCode != null ? _resourcesCacheService.GetResource(payStatus.ErrorMessageCode.ToString()) : "")}" +
                                              $" -> {payStatus?.PspErrorCode}");

                        if (payStatus != null)
                        {
                            // After a failure without an exception, the order number leaves the
                            // pending list when no ticket is expected or every sale already has at
                            // least one online ticket. With two sales where one has no online
                            // tickets, it stays pending.
                            if (payStatus.Exception == null && (purchaseParameters.DoNotCreateTicketOnPurchase
                                                                || (payStatus.Order?.Sales != null && payStatus.Order.Sales.All(s => s.OnlineTickets != null && s.OnlineTickets.Any()))))
                            {
                                ticketTransactionsIds.Remove(orderResult.Content.OrderNumber);
                            }
                        }

                        createOrderSuccess = false;
                        errorText = payStatus?.ErrorMessage;
                        // Uses ErrorMessage first, then the resource text for ErrorMessageCode,
                        // and otherwise an empty string.
                        errorText ??= payStatus?.ErrorMessageCode != null
                            ? _resourcesCacheService.GetResource(payStatus.ErrorMessageCode.ToString())
                            : "";

                        // PayError values without an explicit mapping, and a null pay result,
                        // become UnknownError.
                        var purchaseError = payStatus?.Error switch
                        {
                            PayError.CreditCardNotAuthorized => PurchaseError.CreditCardNotAuthorized,
                            PayError.PayMethodBlocked => PurchaseError.PayMethodBlocked,
                            PayError.CreateTicketFailed => PurchaseError.CreateTicketFailed,
                            PayError.NotAvailable => PurchaseError.ProductNotAvailable,
                            PayError.TimeOut => PurchaseError.TimeOut,
                            PayError.ConnectionLoss => PurchaseError.ConnectionLoss,
                            _ => PurchaseError.UnknownError
                        };

                        createOrderSuccess = false;
                        precheckSuccessfull = false;
                        // The order is dropped so that the result carries only the mapped error.
                        orderAndError = (null, purchaseError);
                    }
                    else
                    {
                        // Recorded on every successful payment, before any bundle or recent ticket
                        // handling.
                        _duplexPurchaseHelper.UpdateLastTimeBought();

                        ticketTransactionsIds.Remove(orderResult.Content.OrderNumber);

                        // The paid order returned by payment replaces the created order, while the
                        // NoError value from CreateOrder is kept.
                        orderAndError = (payStatus.Order, orderAndError.Item2);

                        if (purchaseParameters.ProductItem is {IsBundleTicket: true})
                        {

                            bool failedActivation = false;

                            // One entitlement parameter is built from the first payment and reused
                            // for every call in the loop below.
                            var entitlementParameter = CreateEntitlement(payStatus, orderResult.Content.OrderNumber);
                            // Runs Entitlements minus one times. With Entitlements 3 it calls
                            // CreateEntitlement twice; with 0 or 1 it does not call it at all.
                            for (int i = 0; i < purchaseParameters.ProductItem.Entitlements - 1; i++)
                            {

                                var entitlementResponse = await _webApi.CreateEntitlement(entitlementParameter);

                                // A response counts only if it succeeded and its first sale has at
                                // least one online ticket. The latest such order replaces the kept
                                // one.
                                if (entitlementResponse.Success && entitlementResponse.Content is { Order: { Sales: { } sales } } && sales.FirstOrDefault()?.OnlineTickets?.Any() == true)
                                {
                                    orderAndError = (entitlementResponse.Content.Order, orderAndError.Item2);
                                }
                                else
                                {
                                    _coreApp.AppLog.Error($"PurchaseService: ProductItem - CreateEntitlementError: {entitlementResponse.Error}");
                                    // A failure is logged and remembered, but the loop goes on
                                    // with the remaining entitlements.
                                    failedActivation = true;
                                }

                            }

                            // Reads the first sale of the last kept order, which is either the
                            // paid order or the most recent successful entitlement order.
                            var sale = orderAndError.Item1?.Sales?.FirstOrDefault();

                            if (sale?.OnlineTickets != null)
                            {
                                // The activated count is the number of online tickets on that
                                // first sale.
                                purchaseParameters.ProductItem.EntitlementsActivated = sale.OnlineTickets.Count();

                                // wallet
                                await _walletService.AddToWalletAsync(new List<Order> { orderAndError.Item1 });

                                // Bundle Ticket
                                _bundleTicketService.ReEvaluateBundleTicket(purchaseParameters.ProductItem);

                                // Once entitlements reach the maximum, a copy reset to one
                                // entitlement, no activations and no order number goes into recent
                                // tickets.
                                if (purchaseParameters.ProductItem.Entitlements >= purchaseParameters.ProductItem.MaxEntitlements)
                                {
                                    var newProductItem = purchaseParameters.ProductItem.CreateCopy(_coreApp);
                                    newProductItem.EntitlementsActivated = 0;
                                    newProductItem.Entitlements = 1;
                                    newProductItem.OrderNumber = null;
                                    await _recentTicketService.AddToRecentTicketsAsync(newProductItem);// recent tickets
                                }

                                if (!failedActivation)
                                {
                                    //remove pending transaction wenn alles fertig gestellt wurde.
                                    ticketTransactionsIds.Remove(orderResult.Content.OrderNumber);
                                }


                            }
                            else
                            {
                                // Without online tickets, the wallet, bundle ticket state and
                                // recent tickets are left unchanged.
                                _coreApp.AppLog.Error("PurchaseService: ProductItem - OnlineTickets null");

                            }
                        }
                        else
                        {
                            if (payStatus.Exception == null)
                            {
                                if (purchaseParameters.DoNotCreateTicketOnPurchase
                                    || (payStatus.Order?.Sales != null && payStatus.Order.Sales.All(s => s.OnlineTickets != null && s.OnlineTickets.Any())))
                                {
                                    ticketTransactionsIds.Remove(orderResult.Content.OrderNumber);
                                }
                            }

                            // Recent tickets get either the single item or the product of every
                            // cart entry.
                            var products = new List<ProductItem>();
                            if (purchaseParameters.ProductItem != null)
                            {
                                products.Add(purchaseParameters.ProductItem);
                            }
                            else
                            {
                                products.AddRange(purchaseParameters.ShoppingCart.GetItems().Select(s => s.ProductItem));
                            }

                            foreach (var productItem in products)
                            {
                                //add recent tickets
                                await _recentTicketService.AddToRecentTicketsAsync(productItem);
                            }

                        }
                    }

                    // The pending list is saved after both successful and failed payments of a
                    // placed order.
                    await _pendingTransactionsHelper.SetPendingTransactionsAsync(ticketTransactionsIds);
                }
                else
                {
                    // Customer errors for stations not allowed on the line or for a customer group
                    // not allowed trigger a reload of the filtered product list from the web API.
                    if (orderResult.Error.CodeType == VasWebApiErrorCodeType.Customer
                        && (orderResult.Error.Code == (int)CustomerErrorCode.NotAllowedStationsOnLine
                            || orderResult.Error.Code == (int)CustomerErrorCode.CustomerGroupNotAllowed))
                    {
                        await _productService.LoadFilteredProductsFromWebApi();
                    }

                    if (purchaseParameters.ProductItem != null)
                    {
                        _coreApp.AppLog.Error($"PurchaseService: ProductItem - PlaceOrder GattungsId:{purchaseParameters.ProductItem.GattungId} " +
                                              $"PriceLevelId:{purchaseParameters.ProductItem.PriceLevelId} OrderNumber(wenn vorhanden): {orderResult.Content?.OrderNumber} " +
                                              $"\nError:{orderResult.Error}");
                    }
                    else
                    {
                        _coreApp.AppLog.Error($"PurchaseService: {purchaseTypeInfo} - PlaceOrder {orderResult.Error}");
                    }

                    // A failed placement always yields UnknownError with no order, and the error
                    // text stays empty.
                    createOrderSuccess = false;
                    orderAndError = (null, PurchaseError.UnknownError);

                }
            }
            else
            {
                // When a precheck fails, the main order is never sent to the server.
                createOrderSuccess = false;
                // The error is picked by precedence: a failed bundle check wins, then a failed
                // stripes credit purchase, and otherwise the existing wallet ticket gives
                // ProductAlreadyBought.
                var purchaseError = bundleCheckSuccess ?
                    walletCheckSuccess ? PurchaseError.ProductAlreadyBought
                    : PurchaseError.StripesChargingProductNotBuyable
                : PurchaseError.BundleTicketAlreadyBought;

                orderAndError = (null, purchaseError);
                _coreApp.AppLog.Error($"PurchaseService: {purchaseTypeInfo} - PreRequisites not met");
            }

            _timeService.UpdateTimeDifferenceAsync().DoNotWait(_coreApp.AppLog);

            // HasError comes only from createOrderSuccess. A successful purchase returns NoError
            // with the paid or entitlement order, and a failed payment returns the mapped error
            // with a null order.
            return new PurchaseResult
            {
                HasError = !createOrderSuccess,
                Error = orderAndError.Item2,
                ErrorText = errorText,
                Order = orderAndError.Item1,
            };
        }
    }
}
