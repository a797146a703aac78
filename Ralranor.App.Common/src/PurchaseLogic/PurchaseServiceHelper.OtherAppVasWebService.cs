/*
 * Runs the purchase side against the VAS web API: payment, sale and invoice creation, local
 * storage of bought tickets, token checks, price queries and reservation handover. A purchase goes
 * DemandShoppingCartTicketArrays, then CreateSale, then ProcessRawPaymentWithPurchaseError and
 * ProcessRawPayment, before the sale is sent through TariffService. BuildInvoice and CreateInvoice
 * do the same for an existing sale. Payment must yield a confirmation number before any sale or
 * invoice is sent, because that number is copied into the invoice payment. Most failures come back
 * as tuple members or as the Error field of a Sale, not as exceptions.
 */
using Newtonsoft.Json;
using Ralranor.App.Common.ProductPresentation.ProductParameter;
using Ralranor.App.Common.PurchaseLogic.Models;
using Ralranor.App.Core;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Logging;
using Ralranor.App.Module.Sqlite;
using Ralranor.App.Module.Ticketing.Utilities;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using Ralranor.App.Module.VasWebApi.Models.Shop;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace Ralranor.App.Common.PurchaseLogic
{
    public partial class PurchaseServiceHelper : IPurchaseServiceHelper
    {
        /// <summary>
        /// With tickets enabled, this builds the ticket array from the cart and the product's
        /// tariff data, pays and sends the sale, stamps the invoice id on the tickets, and stores
        /// the serialized sale and the tickets. With DoNotCreateTicketOnPurchase set, it only pays
        /// and sends a sale without tickets. The sale is returned together with the ApiInvoice
        /// error when the ticket array is invalid, but it is null when the ticket state check
        /// fails.
        /// </summary>
        public async Task<(Module.VasWebApi.Models.ProductSearch.Sale Sale, PurchaseError Error)> DemandShoppingCartTicketArrays(PurchaseParameters purchaseParameters)
        {
            if (!purchaseParameters.DoNotCreateTicketOnPurchase)
            {
                // Captured once and used as the ticket time for a normal purchase. A reservation
                // instead gets now plus MINUTES_MAX_FOR_RESERVATION minutes, and the TimeSpan
                // round trip returns that same number of minutes.
                var utcTime = DateTime.UtcNow;

                var ticketArray = await TicketUtil.CreatePurchaseTicketArray(
                        purchaseParameters.ShoppingCart.Items,
                        purchaseParameters.ProductItem.TariffInfoPassengerInCount,
                        purchaseParameters.ProductItem.TariffInfoPassengerAgeLimitParameterName,
                        purchaseParameters.ProductItem.TariffInfoPassengerAgeCategoryParameterName,
                        purchaseParameters.ProductItem.TariffInfoName,
                        purchaseParameters.ProductItem.TariffInfoString,
                        purchaseParameters.ProductItem.TariffInstanceCreatorGroupServiceIdent,
                        purchaseParameters.ProductItem.TariffInstanceCreatorLocal,
                        purchaseParameters.ProductItem.TariffInstanceCreatorPriceLevelIdent,
                        purchaseParameters.ProductItem.TariffInstanceCreatorApplicationStoreGroup,
                        purchaseParameters.ProductItem.TariffInstanceCreatorTariffIdent,
                        purchaseParameters.ProductItem.TariffInstanceCreatorTariffVersion,
                        purchaseParameters.ProductItem.TariffInstanceCreatorTariffVersionCreationTime,
                        purchaseParameters.IsReservation ? DateTime.UtcNow.AddMinutes(TimeSpan.FromMinutes(ReservationUtil.MINUTES_MAX_FOR_RESERVATION).TotalMinutes) : utcTime,
                        null);

                // The pay method is taken from the parameters here, whereas the ticketless branch
                // below always passes the cash constant.
                var sale = await CreateSale(purchaseParameters.ShoppingCart.TotalAmount, ticketArray.ToList(), purchaseParameters.PayMethod, purchaseParameters.IgnoreBadInternetConnection, purchaseParameters.IsReservation);

                // The sale is still returned next to the ApiInvoice error so the caller can
                // inspect it. Nothing has been stored locally at this point.
                if (!VasApiTicket.CheckTicketArrayOk(sale))
                {
                    return (sale, new PurchaseError(PurchaseError.ErrorTypes.ApiInvoice, 4));
                }

                ticketArray.ToList().ForEach(ticket =>
                                            {
                                                ticket.InvoiceId = sale.InvoiceId;
                                                ticket.TokenId = null;
                                            });


                // The entry carries the invoice id, ticket and number plus the
                // offline-configuration and last-invoice identifiers. Its Value is filled only
                // after the state check below.
                var tkdEntry = new TokenDataEntry(sale.InvoiceId, sale.InvoiceTicket, sale.InvoiceNumber, VdvKaRessourceIdent.VDV_OFFLINE_CONFIGURATION, VdvNamedDataIdent.VDV_LAST_INVOICE);

                // Only the Expired and Registered ticket states are accepted. Any other state
                // returns no sale with a WrongInternetConnection error and writes nothing to
                // either store.
                if (sale.Ticket.InvoiceTicketStateType != TicketStateType.TicketStateTypeExpired &&
                    sale.Ticket.InvoiceTicketStateType != TicketStateType.TicketStateTypeRegistered)
                {
                    return (null, new PurchaseError(PurchaseError.ErrorTypes.WrongInternetConnection, 4));
                }

                // The whole sale is stored as JSON. A null serialization throws
                // InvalidOperationException rather than writing an entry without a value.
                tkdEntry.Value = JsonConvert.SerializeObject(sale) ?? throw new InvalidOperationException();

                var dbTkdEntResult = TokenDataEntSQLiteDbCon.GetTokenDataEntrieStore().InsertEntrie(tkdEntry);
                var dbTicketResult = TicketDataManager.InsertTicketArray(ticketArray);

                return (sale, null);
            }

            // In the ticketless path there is no ticket array and the pay method is cash, and the
            // caller's PaymentData is passed on to the payment step. The sale comes back without
            // ticket checks or local storage.
            var saleOnly = await CreateSale(purchaseParameters.ShoppingCart.TotalAmount, null, PayMethodConstB.PayMethodCash, purchaseParameters.IgnoreBadInternetConnection, purchaseParameters.IsReservation, purchaseParameters.PaymentData);
            return (saleOnly, null);
        }

        /// <summary>
        /// Calculates a simple price. No Rebate/Reduction was taken into account any other functions can be called for factoring in rebate or reduction functions
        /// </summary>
        /// <param name="price">The price of a product</param>
        /// <param name="maxAmount">The maximum amount allowed with the product - multiplied result returned if actual amount is below this max value</param>
        /// <param name="wantedAmount">The wanted amount of the product</param>
        /// <param name="canHaveRoundingOff">Value greater than 0 is considered a Rounding - Rounding must be positiv only</param>
        public long CalculateAmount(long price, long maxAmount, long wantedAmount, long? canHaveRoundingOff = null)
        {
            // The quantity is capped at maxAmount before multiplying. With price 150 and maxAmount
            // 5, wantedAmount 7 gives 150 × 5 = 750, and wantedAmount 3 gives 450.
            long result = price * ((maxAmount > wantedAmount) ? wantedAmount : maxAmount);

            // Rounding always goes up to the next multiple. For 450 with rounding 100, rest is 50,
            // so the result is 450 − 50 + 100 = 500. An exact multiple such as 400 stays as it is,
            // and a null or non-positive rounding value skips this step.
            if (canHaveRoundingOff.HasValue && canHaveRoundingOff.Value > 0L)
            {
                long rest = result % canHaveRoundingOff.Value;

                if (rest != 0L)
                {
                    result = (result - rest) + canHaveRoundingOff.Value;
                }
            }

            return result;
        }

        // after creation an invoice number you have a chance to retrieve the latest used invoice number from SQL-Lite with `GetInvoicingStoreEntries`
        private async Task<Module.VasWebApi.Models.ProductSearch.Sale> CreateSale(long? amount, List<Module.VasWebApi.Models.ProductSearch.Ticket> ticketArr, VasWebApiPayMethod payMethod, bool ignoreWebApiConnectionIssue, bool isReservation, object paymentData = null)
        {
            // For a purchase, the payment is tied to the UUID of the first detail of the first
            // ticket. A reservation pays without a UUID.
            string ticketUUID = null;
            if (!isReservation)
            {
                var ticket = ticketArr.FirstOrDefault();
                ticketUUID = ticket.TicketDetails.FirstOrDefault()?.UUID;
            }

            // amount.Value throws when the total is null, so callers must pass a cart total.
            var processPayment = await ProcessRawPaymentWithPurchaseError(amount.Value, ticketUUID, paymentData);
            // A failed payment ends here, before any invoice is built or sale sent. The returned
            // object comes from the payment result, not from the server.
            if (processPayment.Error != null)
            {
                return processPayment.LastResult.Sale;
            }

            // The payment's confirmation number is copied into the invoice payment, and the pay
            // method enum is sent as its integer value.
            var invoicePayment = new InvoicePayment
            {
                ConfirmationNumber = processPayment.LastResult.ConfirmationNumber,
                Method = (int)payMethod,
            };

            // Exactly one invoice carries all tickets, which is why InvoiceCount is 1 and
            // TicketCount equals the list size.
            var invoice = new Module.VasWebApi.Models.ProductSearch.Invoice();
            invoice.Payment.Add(invoicePayment);
            foreach (var ticket in ticketArr)
            {
                invoice.Ticket.Add(ticket);
            }

            var sale = new Module.VasWebApi.Models.ProductSearch.Sale();
            sale.Invoice.Add(invoice);
            sale.InvoiceCount = 1;
            sale.TicketCount = ticketArr.Count;
            sale.DateTime = DateTime.UtcNow;
            // CreateInvoice sets the same terminal and plugin values, so sales and invoices sent
            // from one device carry matching identifiers.
            sale.TerminalId = DeviceInfo.Model;
            sale.PluginId = "com.mivevan.ondemand";

            var response = await TariffService.SendSale(sale);
            // A response that fails CheckSaleResponse is marked malformed. Any other failure,
            // including a null response, becomes BadInternetConnectionError, and
            // ignoreWebApiConnectionIssue only changes which message is logged.
            if (response == null || !response.IsSuccessCode())
            {
                if (response != null && !VasApiTicket.CheckSaleResponse(sale, response))
                {
                    sale.Error = WebApiProcessError.SaleResponseMalformedError;
                    AppLogger.Log.Fatal("Error on CreateSale with checking Sale Response: {response}", JsonConvert.SerializeObject(response));
                }
                else if (response != null && !ignoreWebApiConnectionIssue)
                {
                    sale.Error = WebApiProcessError.BadInternetConnectionError;
                    AppLogger.Log.Fatal("WebApi Status not okay when creating sale. Status: {response}", response.HttpStatus);
                }
                else
                {
                    sale.Error = WebApiProcessError.BadInternetConnectionError;
                    AppLogger.Log.Fatal("Error on HttpCall CreateSale.");
                }
            }
            else
            {
                // On success the ticket array is still checked unless connection issues are
                // ignored. A failed check marks the sale InvoiceNumberBadInternetConnection.
                sale.Error = WebApiProcessError.None;

                if (!ignoreWebApiConnectionIssue && !VasApiTicket.CheckTicketArrayOk(sale))
                {
                    sale.Error = WebApiProcessError.InvoiceNumberBadInternetConnection;

                    AppLogger.Log.Error("Invoice Number was not okay.");
                }
            }

            // Callers read the outcome from sale.Error, because server failures raise no exception
            // here.
            return sale;
        }

        /// <summary>
        /// Completes an existing sale. When its ticket has a first detail UUID, the summed detail
        /// amounts are paid and the payment is added to the first invoice, then CreateInvoice sends
        /// it. Without that UUID the payment is skipped, and a sale with no invoices yields a null
        /// sale and no error.
        /// </summary>
        public async Task<(Module.VasWebApi.Models.ProductSearch.Sale Sale, PurchaseError Error)> BuildInvoice(Module.VasWebApi.Models.ProductSearch.Sale sale, object paymentData = null)
        {
            if (sale?.Ticket?.TicketDetails?.Count > 0
                && sale.Ticket.TicketDetails.FirstOrDefault()?.UUID != null)
            {
                string ticketUuid = sale.Ticket.TicketDetails.FirstOrDefault()?.UUID;

                // The amount is the sum of every ticket detail amount across all invoices, with a
                // missing amount counted as 0. For example, details of 300, null and 200 give 500.
                var processPayment = await ProcessRawPaymentWithPurchaseError((sale.Invoice.Sum(inv => inv.Ticket.Sum(t => t.TicketDetails.Sum(td => td.Amount ?? 0)))).Value, ticketUuid, paymentData);
                if (processPayment.Error != null)
                {
                    return (null, processPayment.Error);
                }

                // The new payment reuses the method of the first existing payment of the first
                // invoice, so the sale must already hold a payment there.
                var invoicePayment = new InvoicePayment
                {
                    ConfirmationNumber = processPayment.LastResult.ConfirmationNumber,
                    Method = (int)sale.Invoice.FirstOrDefault().Payment.FirstOrDefault().Method,
                };

                sale.Invoice.FirstOrDefault().Payment.Add(invoicePayment);
            }

            return (sale.Invoice.Count > 0 ? await CreateInvoice(sale) : null, null);
        }

        private async Task<Module.VasWebApi.Models.ProductSearch.Sale> CreateInvoice(Module.VasWebApi.Models.ProductSearch.Sale sale)
        {
            var invoices = sale.Invoice;
            // The invoices are detached while the request is sent, so SendInvoice receives the
            // sale with an empty invoice list, and they are put back afterwards. TicketCount is
            // still computed from the detached invoices: two invoices with 2 and 3 tickets give 5.
            sale.Invoice = new List<Module.VasWebApi.Models.ProductSearch.Invoice>();

            sale.InvoiceCount = 1;
            sale.TicketCount = invoices.Sum(inv => inv.Ticket.Count);
            sale.DateTime = DateTime.UtcNow;
            sale.TerminalId = DeviceInfo.Model;
            sale.PluginId = "com.mivevan.ondemand";

            var response = await TariffService.SendInvoice(sale);
            // Error is written on the passed-in sale, while the method returns the result sale
            // from the response.
            if (response == null || !response.IsSuccessCode())
            {
                sale.Error = WebApiProcessError.BadInternetConnectionError;

                if (response != null)
                {
                    AppLogger.Log.Fatal("BuildInvoice was not okay. Response: {response}", JsonConvert.SerializeObject(response));
                }
                else
                {
                    AppLogger.Log.Fatal("Response was null from BuildInvoice.");
                }
            }
            else
            {
                sale.Error = WebApiProcessError.None;

                if (!VasApiTicket.CheckTicketArrayOk(sale))
                {
                    sale.Error = WebApiProcessError.InvoiceNumberBadInternetConnection;

                    AppLogger.Log.Error("Invoice Number was not okay.");
                }
            }

            // disable feedback in product response
            response.Result.ProductExchange = null;

            // Putting the original invoices back leaves the caller's invoice list as it was before
            // the call. The header fields and Error set above stay changed.
            sale.Invoice = invoices;

            return  response.Result;
        }

        /// <summary>
        /// Turns a missing confirmation number into a PurchaseError in every case. Swipe and card
        /// read failures map to Card, every other payment error maps to PayEngine, and the numeric
        /// PaymentError value becomes the error code.
        /// </summary>
        private async Task<ProcessPaymentResult> ProcessRawPaymentWithPurchaseError(long amount, string ticketUUID, object paymentData = null)
        {
            var processPayment = await ProcessRawPayment(amount, ticketUUID, paymentData);
            if (processPayment.LastResult?.ConfirmationNumber == null)
            {
                var errorType = processPayment.Error == PaymentError.PaymentDataSwipeFailed || processPayment.Error == PaymentError.PaymentDataCardReadError
                    ? PurchaseError.ErrorTypes.Card
                    : PurchaseError.ErrorTypes.PayEngine;

                return new ProcessPaymentResult(processPayment.LastResult, new PurchaseError(errorType, (int)processPayment.Error));
            }

            // A result that has a confirmation number passes through unchanged.
            return processPayment;
        }

        /// <summary>
        /// Simple invoice processing with a configured confirmation number skips the payment
        /// service and returns a sale holding only that number. Otherwise the payment service is
        /// called, and only PaymentState.Success yields its sale. Any other state returns a null
        /// sale with the service's error.
        /// </summary>
        public async Task<ProcessPaymentResult> ProcessRawPayment(long amount, string ticketUUID, object paymentData = null)
        {
            var paymentConfig = _coreApp.GetService<IPaymentConfigurationService>().GetInvoiceConfiguration();

            if (paymentConfig.InvoiceProcessType == InvoiceProcessType.Simple && !string.IsNullOrEmpty(paymentConfig.SimpleConfirmationNumber))
            {
                return new ProcessPaymentResult(new Module.VasWebApi.Models.ProductSearch.Sale { ConfirmationNumber = paymentConfig.SimpleConfirmationNumber }, null);
            }

            var paymentResult = await _coreApp.GetService<IPaymentService>().ProcessPayment(amount, ticketUUID, paymentData);
            if (paymentResult.Result == PaymentState.Success)
            {
                return new ProcessPaymentResult(paymentResult.Sale, null);
            }

            return new ProcessPaymentResult(null, paymentResult.Error);
        }

        /// <summary>
        /// Compares calendar dates only, against the local current date, so a token expiring today
        /// counts as expired. The first tuple value says whether the expiry branch ran, and the
        /// second says whether invalidation completed.
        /// </summary>
        public async Task<(bool ExpiredCheckState, bool Result, PurchaseError Error)> CheckExpiredTokenData(DateTime expiringDateTime)
        {
            if (expiringDateTime.Date <= DateTime.Now.Date)
            {
                var vasWebService = _coreApp.GetService<IVasWebService>();
                var token = TokenUtil.TokenObject;
                if (token == null)
                {
                    return (true, false, new PurchaseError(PurchaseError.ErrorTypes.InvalidToken, 2) { TokenErrorResponse = TokenErrorResponse.NoToken });
                }

                var response = await vasWebService.SendInvalidate(new[] { token.Ident });
                if (response?.IsSuccessCode() != true)
                {
                    return (true, false, new PurchaseError(PurchaseError.ErrorTypes.InvalidToken, 1) { TokenErrorResponse = TokenErrorResponse.NoInternet });
                }

                // Tickets are updated and the token data cleared only after the server accepted
                // the invalidation. A failed call returns NoInternet and keeps the local token.
                await UpdateTicketBeforePurchase(UpdateType.Invalidate, null, token.Ident);

                TokenDataManager.TokenData = null;

                return (true, true, null);
            }

            return (false, false, null);
        }

        /// <summary>
        /// Resolves origin and destination IFOPTs from the tariff points and sends a sale query. It
        /// then narrows the returned tariffs to one origin on HTTP 200, or to one destination when
        /// the result's Error equals 2. Any other response is logged and gives null, and a null
        /// response also gives null.
        /// </summary>
        public async Task<Module.VasWebApi.Models.ProductSearch.Sale> QueryPrice(IEnumerable<TariffPoint> tariffPoints,
        string startStationId,
        string startTariffZoneId,
        StartParameter relationalStartParameter,
        string destStationId,
        string destTariffZoneId,
        DestParameter relationalDestParameter)
        {
            // These local predicates test a tariff point's station, tariff zone or additional
            // zones against the requested ids. The TariffPoint variants also require its
            // TariffPointIdent to equal that of the relational parameter.
            bool CheckStartParameters(string ifopt) => tariffPoints.FirstOrDefault(tp => IfoptHelper.CompareIfoptsByCountryMunicipalAndStop(tp.Station.Ifopt, ifopt)) != null;
            bool CheckStartTariffPointParameters(TariffPoint tp) => (tp.Station?.Ident == startStationId
                                                                    || tp.Tariffzone?.Ident == startTariffZoneId
                                                                    || tp.AdditionalTariffzones?.FirstOrDefault(az => az.Ident == startTariffZoneId) != null)
                                                                    && (tp.TariffPointIdent == relationalStartParameter.Station?.TariffPointIdent
                                                                    || tp.TariffPointIdent == relationalStartParameter.TariffZone.TariffPointIdent);
            bool CheckDestParameters(string ifopt) => tariffPoints.FirstOrDefault(tp => IfoptHelper.CompareIfoptsByCountryMunicipalAndStop(tp.Station.Ifopt, ifopt)) != null;
            bool CheckDestTariffPointParameters(TariffPoint tp) => (tp.Station?.Ident == destStationId
                                                                    || tp.Tariffzone?.Ident == destTariffZoneId
                                                                    || tp.AdditionalTariffzones?.FirstOrDefault(az => az.Ident == destTariffZoneId) != null)
                                                                    && (tp.TariffPointIdent == relationalDestParameter.Station?.TariffPointIdent
                                                                    || tp.TariffPointIdent == relationalStartParameter.TariffZone.TariffPointIdent);

            // The origin IFOPT comes from the first hit of three lookups in order. The first is an
            // IFOPT match, the second a station or tariff zone ident match. The third is the
            // relational start station's tariff point ident, or its tariff zone's when that ident
            // is null.
            string assignedStationsIfopt = tariffPoints.FirstOrDefault(tp => CheckStartParameters(tp.Station.Ifopt))?.Station?.Ifopt
                                           ?? tariffPoints.FirstOrDefault(tp => tp.Station?.Ident == startStationId
                                                                             || tp.Tariffzone?.Ident == startTariffZoneId
                                                                             || tp.AdditionalTariffzones?.FirstOrDefault(az => az.Ident == startTariffZoneId) != null)?.Station?.Ifopt
                                           ?? tariffPoints.FirstOrDefault(relationalStartParameter?.Station.TariffPointIdent != null
                                                    ? tp => tp.TariffPointIdent == relationalStartParameter.Station.TariffPointIdent
                                                    : tp => tp.TariffPointIdent == relationalStartParameter.TariffZone.TariffPointIdent)?.Station?.Ifopt;

            // For the destination, when CheckDestParameters accepts destStationId, tariff points
            // with that station ident are used. Otherwise those passing the destination predicate
            // or having that ident are used. The last fallback is the relational destination
            // station's tariff point ident, or the start tariff zone's.
            var query = new SaleQuery
            {
                OriginStop = assignedStationsIfopt,
                DestinationStop = (CheckDestParameters(destStationId)
                ? tariffPoints.Where(tp => tp.Station.Ident == destStationId)
                : tariffPoints.Where(tp => CheckDestTariffPointParameters(tp) || tp.Station?.Ident == destStationId)
                ).FirstOrDefault()?
                .Station?
                .Ifopt
                ?? tariffPoints.FirstOrDefault(relationalDestParameter?.Station.TariffPointIdent != null ? (tp => tp.TariffPointIdent == relationalDestParameter.Station.TariffPointIdent) : (tp => tp.TariffPointIdent == relationalStartParameter.TariffZone.TariffPointIdent)).Station.Ifopt
            };



            var response = await TariffService.SendSaleQuery(query);

            if (response != null)
            {
                // The start-side candidates are a deferred query and are enumerated only in the
                // HTTP 200 branch.
                var assignedStationsArr = tariffPoints.Where(tp =>
                    CheckStartParameters(tp.Station.Ifopt)
                    || CheckStartTariffPointParameters(tp));

                if (response.HttpStatus == (int)HttpStatusCode.OK)
                {
                    // Each candidate station maps to the index of the first returned tariff whose
                    // destination is that station's IFOPT, and the highest index wins. Indexes 0
                    // for A and 3 for B pick B, and B's IFOPT then filters the tariffs by
                    // StopOrigin. Dictionary.Add throws if two candidates have equal Stops keys.
                    var relationalSorting = new Dictionary<Stops, int>();

                    foreach (var s in assignedStationsArr)
                    {
                        relationalSorting.Add(s.Station, response.Result.Tariffs.IndexOf(tar => tar.StopDestination.Equals(s.Station.Ifopt)));
                    }

                    var based = relationalSorting.OrderByDescending(rs => rs.Value).Select(rs => rs.Key).FirstOrDefault().Ifopt;

                    return new Ralranor.App.Module.VasWebApi.Models.ProductSearch.Sale()
                    {
                        TariffVersion = response.Result.TariffVersion,
                        Tariffs = response.Result.Tariffs.Where(tar => tar.StopOrigin.Equals(based)).ToList()
                    };

                }

                // For result error 2, the same ranking runs over the destination-side candidates,
                // and the winner's IFOPT filters the tariffs by StopDestination instead.
                if (response.Result.Error == 2)
                {
                    var assignedStationsArr1 = tariffPoints.Where(tp => CheckDestParameters(tp.Station.Ifopt));

                    var relationalSorting1 = new Dictionary<Stops, int>();

                    foreach (var s in assignedStationsArr1)
                    {
                        relationalSorting1.Add(s.Station, response.Result.Tariffs.IndexOf(tar => tar.StopDestination.Equals(s.Station.Ifopt)));
                    }

                    var based = relationalSorting1.OrderByDescending(rs => rs.Value).Select(rs => rs.Key).FirstOrDefault().Ifopt;

                    return new Ralranor.App.Module.VasWebApi.Models.ProductSearch.Sale()
                    {
                        TariffVersion = response.Result.TariffVersion,
                        Tariffs = response.Result.Tariffs.Where(tar => tar.StopDestination.Equals(based)).ToList()
                    };

                }

                AppLogger.Log.Fatal("Error on QueryPrice time of command. Response: {response}", JsonConvert.SerializeObject(response));
                return null;
            }

            return null;
        }

        /// <summary>
        /// Returns only the origin IFOPT, using the fallback chain of QueryPrice, and sends no
        /// query. The difference is that the first step matches the station ident exactly instead
        /// of comparing IFOPTs.
        /// </summary>
        public string GetStationsIfoptFromTariffPoints(IEnumerable<TariffPoint> tariffPoints,
        string startStationId,
        string startTariffZoneId,
        StartParameter relationalStartParameter,
        string destStationId,
        string destTariffZoneId,
        DestParameter relationalDestParameter)
        {
            string assignedStationsIfopt = tariffPoints.FirstOrDefault(tp => tp.Station.Ident == startStationId)?.Station?.Ifopt
                                           ?? tariffPoints.FirstOrDefault(tp => tp.Tariffzone?.Ident == startTariffZoneId
                                                                    || tp.AdditionalTariffzones?.FirstOrDefault(az => az.Ident == startTariffZoneId) != null)?.Station?.Ifopt
                                           ?? tariffPoints.FirstOrDefault(relationalStartParameter?.Station.TariffPointIdent != null
                                                    ? tp => tp.TariffPointIdent == relationalStartParameter.Station.TariffPointIdent
                                                    : tp => tp.TariffPointIdent == relationalStartParameter.TariffZone.TariffPointIdent)?.Station?.Ifopt;
            return assignedStationsIfopt;
        }

        /// <summary>
        /// Validates the current token on the server. Null means there is no token or the call
        /// failed; otherwise the server's ticket is returned.
        /// </summary>
        public async Task<PayTicket> CheckHasValidTicket()
        {
            var tokenData = TokenUtil.TokenObject;
            if (tokenData == null)
            {
                return null;
            }

            var result = await _coreApp.GetService<IVasWebService>().SendValidate(new[] { tokenData.Ident });
            if (result?.IsSuccessCode() != true)
            {
                return null;
            }

            return result.Result;
        }

        [SuppressMessage("Major Code Smell", "S1144:Unused private types or members should be removed", Justification = "Used in Unity")]
        private async Task<(DateTime SelectedDate, string DateError)> TryCalculateSelectedOrValidTripDate(List<TariffPoint> tariffPoints,
        string startStationID,
        string startTariffZoneID,
        string destStationID,
        string destTariffZoneID,
        StartParameter relationalStartParameter,
        DestParameter relationalDestParameter,
        DateTime selectedDate,
        string tariffId,
        string priceLevelIndex,
        string priceLevelPassengerProfileIdent,
        IEnumerable<PassengerProfile.PassengerDetails> passengerList,
        IEnumerable<VehicleProfile.VehicleDetails> vehicleList,
        VasWebApiPayMethod payMethod,
        DateTime validTripDate)
        {
            // The selected date is returned unchanged in both cases. A date earlier than
            // validTripDate only adds the BEFORE_VALID warning name, for example 10:00 against a
            // valid date of 12:00 on the same day.
            if (selectedDate < validTripDate)
            {
                return (selectedDate, WarningInfoError.BEFORE_VALID.ToString());
            }

            return (selectedDate, null);
        }

        /// <summary>
        /// Turns a reservation from a price check into purchase parameters. The ticket is fetched
        /// by the UUID of the first reservation demand, each product becomes shopping cart entries,
        /// and the first entry becomes the product item. Each failing step returns no parameters
        /// and a PadNoticeError with its own code from 1 to 5.
        /// </summary>
        public async Task<(PurchaseParameters Parameters, PadNoticeError Error)> CreateReservationPurchaseParameters(Sys.PriceCheckType priceCheck, bool ignoreBadInternetConnection)
        {
            if (!(priceCheck?.ReservationProductDemandList?.ReservationProductDemand?.Count > 0))
            {
                return (null, new PadNoticeError(1, "ReservationProductDemandList is not existing."));
            }

            var ticketInfo = priceCheck.ReservationProductDemandList.ReservationProductDemand.FirstOrDefault()?.ProductDemand;
            if (ticketInfo == null)
            {
                return (null, new PadNoticeError(2, "ProductDemand is not existing."));
            }

            var uuid = ticketInfo.TicketData?.UUID;
            if (uuid == null)
            {
                return (null, new PadNoticeError(3, "ReservationProductDemand is not existing."));
            }

            var vasReservationService = _coreApp.GetService<IVasReservationService>();
            var ticketResult = await vasReservationService.SendLookupTicket(uuid);
            if (ticketResult?.Result == null)
            {
                return (null, new PadNoticeError(4, "Ticket from uuid not available."));
            }

            var ticket = ticketResult.Result;

            var sqlShoppingCartEntries = new List<ShoppingCartSQLiteTableEntry>();
            var vasProductDemand = new List<ProductDemand>();

            // set new validFrom because valid over time can be in the past when the reservation timeout ist over
            ticket.DigitalToken.ContentOrDefault.TariffPoint.ForEach(tp => tp.ValidFrom = ReservationUtil.ReservationUtcNow);

            // Tariff data comes from the first tariff whose version equals the product's tariff
            // version. A product with Count 3 adds three identical JSON entries.
            ticket.Products.ForEach(shoppingItem =>
            {
                var tariffInfo = ticket.Tariffs.Where(tariff => tariff.Version == shoppingItem.TariffVersion).FirstOrDefault();

                var dBSck = new DataBaseInterfaceProductSale(shoppingItem,
                    ticket.DigitalToken.ContentOrDefault,
                    tariffInfo.PriceLevel.Id,
                    tariffInfo.PriceLevel.Index,
                    tariffInfo.PriceLevel.PassengerProfile.Id);

                vasProductDemand.Add(dBSck.CreateProductDemand().ProductDemand);

                for (int i = 0; i < shoppingItem.Count; i++)
                {
                    var sqlEntry = new ShoppingCartSQLiteTableEntry
                    {
                        ObjectType = ShoppingCartSQLiteTableEntry.OBJECT_TYPE_SHOPPING_CART_ITEM,
                        Value = dBSck.ToJson()
                    };

                    sqlShoppingCartEntries.Add(sqlEntry);
                }
            });

            // With no products, or a Count of 0 on every product, no entry exists and error 5 is
            // returned.
            var targetSingleEntry = sqlShoppingCartEntries.FirstOrDefault();
            if (targetSingleEntry == null)
            {
                return (null, new PadNoticeError(5, "PriceCheck is not existing."));
            }

            // The same cart entry JSON fills both DBShoppingCartEntity and TariffInfoString. The
            // pay method comes from the first scan's payment method index, or the cash constant
            // when there is no scan. IsReservation makes DemandShoppingCartTicketArrays use the
            // reservation validity time.
            return (new PurchaseParameters
            {
                ProductItem = new ProductItem
                {
                    DBShoppingCartEntity = targetSingleEntry.Value,

                    TariffInfoString = targetSingleEntry.Value
                },
                ShoppingCart = _coreApp.GetService<IShoppingCart>(),
                PayMethod = GetPayMethodModelFromType(ticket.Scans.FirstOrDefault()?.Payment.Method.Index ?? PayMethodConstB.PayMethodCash),
                IgnoreBadInternetConnection = ignoreBadInternetConnection,
                IsReservation = true
            }, null);
        }

        /// <summary>
        /// Maps the numeric method indexes 1 to 6 to pay methods. Any other value, such as 0 or 7,
        /// falls back to Cash.
        /// </summary>
        public static VasWebApiPayMethod GetPayMethodModelFromType(int type)
        {
            switch (type)
            {
                case 1:
                    return VasWebApiPayMethod.Cash;

                case 2:
                    return VasWebApiPayMethod.VisaCard;

                case 3:
                    return VasWebApiPayMethod.DebitCard;

                case 4:
                    return VasWebApiPayMethod.MasterCard;

                case 5:
                    return VasWebApiPayMethod.JCB;

                case 6:
                    return VasWebApiPayMethod.MT;

                default:
                    return VasWebApiPayMethod.Cash;
            }
        }

        /// <summary>
        /// Builds one request from the stations, tariff and override ids, then lets the registered
        /// PriceLimitationResultRoot consume the service's consumer. The callbacks store whichever
        /// result or error is reported. A value that is not reported stays null, so both can be
        /// null after the call.
        /// </summary>
        public async Task<(ProductError errors, PriceLimitationResult priceLimitationResult)> CheckIfPurchaseIsSubjectOfPriceLimitation(List<TariffPointElement> endStations,
            List<TariffPoint> tariffPoints, string startStationId, string startTariffZoneId,
            string destStationId, string destTariffZoneId,
            string menuItemTariffId, string menuItemTariffVersion,
            string overridenReductionId, string overridenRebateId)
        {
            ProductError errors = null;
            PriceLimitationResult priceLimitationResult = null;

            var priceLimitationRequestData = new PriceLimitationRequestData
            {
                TariffId = menuItemTariffId,
                TariffVersion = menuItemTariffVersion,
                OverridenRebateId = overridenRebateId,
                OverridenReductionId = overridenReductionId,
                StartStationId = startStationId,
                StartTariffZoneId = startTariffZoneId,
                DestStationId = destStationId,
                DestTariffZoneId = destTariffZoneId,
                StartTariffPointList = tariffPoints,
                DestTariffPointesList = endStations
            };

            var priceLimitationResultRoot = _coreApp.GetService<PriceLimitationResultRoot>();

            await priceLimitationResultRoot.Consume(
                _coreApp.GetService<IPriceLimitationService>().GetConsumer(priceLimitationRequestData), 
                priceLimitation => priceLimitationResult = priceLimitation, 
                error => errors = error);

            return (errors, priceLimitationResult);
        }

        /// <summary>
        /// When cached products exist, this delegates to the cachable product service with a
        /// callback that sets the override tariff id and version on the first matching end station.
        /// With no cache or an empty one, the input stations come back unchanged and every other
        /// value is null.
        /// </summary>
        [Obsolete]
        public async Task<(ICollection<TariffPointElement> DestStationList ,IEnumerable<string> DestTariffIds, IEnumerable<string> DestTariffVersions, ProductError Error, Metadata TariffPoints)> GetTariffPoints(ICollection<TariffPointElement> item,
            string startStationId, string startTariffZoneId, string destStationId, string destTariffZoneId, string productGroupTariffId = null)
        {
            var cachedProductsState = _coreApp.GetService<IProductCachingService>().CachedProducts;
            var productsResult = cachedProductsState?.Products;

            if (cachedProductsState != null && productsResult?.Count > 0)
            {
                var queryResult = _coreApp.GetService<ICachableProductService>().GetTariffPointsFromCachedProducts(cachedProductsState,
                    item,
                    startStationId,
                    startTariffZoneId,
                    destStationId,
                    destTariffZoneId,
                    productGroupTariffId,
                    async (tariffInfoMapper, firstMatchingEndStation) =>
                    {
                        // An exception in any lookup, or while fetching recent products, is
                        // swallowed and leaves both override values unset.
                        try
                        {
                            string tariffId = tariffInfoMapper.LookupSingleOrDefault(SpecialTariffInfoType.TARIFF_ID, firstMatchingEndStation.TicketShopRelationalStartStop, firstMatchingEndStation.TicketShopRelationalDestinationStop).TariffInfoString;
                            string tariffVersionString = tariffInfoMapper.LookupSingleOrDefault(SpecialTariffInfoType.TARIFF_VERSION, firstMatchingEndStation.TicketShopRelationalStartStop, firstMatchingEndStation.TicketShopRelationalDestinationStop).TariffInfoString;
                            string tariffVersionCreationTime = tariffInfoMapper.LookupSingleOrDefault(SpecialTariffInfoType.TARIFF_VERSION_CREATION_TIME, firstMatchingEndStation.TicketShopRelationalStartStop, firstMatchingEndStation.TicketShopRelationalDestinationStop).TariffInfoString;

                            var recentProducts = await _coreApp.GetService<IProductCachingService>().GetRecentProducts();

                            // The version is the cached tariff version when it is non-null and
                            // equals the recent products' version. Otherwise it is the creation
                            // time, or the version string when the creation time is null. So when
                            // cached and recent versions differ and the creation time is null, the
                            // looked-up version string is used.
                            firstMatchingEndStation.OverridenTariffVersion = cachedProductsState.TariffVersion != null && cachedProductsState.TariffVersion == recentProducts?.TariffVersion ? cachedProductsState.TariffVersion : tariffVersionCreationTime == null ? tariffVersionString : tariffVersionCreationTime;
                            firstMatchingEndStation.OverridenTariffId = tariffId;
                        }
                        catch
                        {
                            // NoSuchElementException
                            // dont set id at all
                        }
                    });

                return queryResult;
            }

            return (item, null, null, null, null);
        }
    }
}
