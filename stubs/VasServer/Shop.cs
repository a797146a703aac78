// Stand-in for the ticket-shop web API: the shop (orders, tickets, history, credit stock, entitlements, invoices) and payment, a plain stand-in for the outside billing service.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Ralranor.App.Module.VasWebApi;
using Ralranor.App.Module.VasWebApi.Models.Payment;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using Ralranor.App.Module.VasWebApi.Models.Shop;

namespace VasServer
{
    /// <summary>
    /// Keeps placed orders in memory, each tied to a login name, and answers the shop and payment
    /// routes from them. PlaceOrder prices each sale again from the catalogue and stores the order
    /// unpaid under the next number. Pay marks an order paid only while PayAccepted is set, and it
    /// issues tickets unless the request defers them; CreateEntitlement issues the remaining
    /// tickets of a multi-trip sale later. Every lookup goes through OrderOf or OrdersOf, which
    /// return only the caller's own orders. An invoice export makes one more invoice per progress
    /// call, and its result is a PDF built by hand.
    /// </summary>
    internal sealed class OrderEntry
    {
        public string LoginName { get; set; }
        public Order Order { get; set; }
        public bool Paid { get; set; }
        public bool Canceled => Order.CancellationState == CancellationStateEnum.Canceled;
    }

    internal sealed partial class Api
    {
        private const string LayoutDateFormat = "yyyy-MM-ddTHH:mm:ss";
        private long _lastOrderNumber = 1000;

        public Dictionary<long, OrderEntry> Orders { get; } = new Dictionary<long, OrderEntry>();

        /// <summary>
        /// The outside payment service's answer: not paid, unless switched by /standin/payment.
        /// </summary>
        public bool PayAccepted { get; set; }

        private static ApiError ShopFault(ShopError error, string message) => Bad(VasWebApiErrorCodeType.Shop, (int)error, message);

        private static ApiError PaymentFault(PaymentErrors error, string message) => Bad(VasWebApiErrorCodeType.Payment, (int)error, message);

        private void AddShop()
        {
            _routes["Shop/PlaceOrder"] = call => PlaceOrder(call.User, call.Body<Order>());
            _routes["Shop/GetOrder"] = call =>
            {
                var entry = OrderOf(call, long.TryParse(call.Query("orderNumber"), out var number) ? number : 0);
                var state = Enum.TryParse<OrderStates>(call.Query("orderState"), true, out var parsed) ? parsed : OrderStates.NotCanceled;
                return InState(entry, state) ? entry.Order : throw ShopFault(ShopError.NoOrderFound, "The order is not in the state asked for.");
            };
            _routes["Shop/Orders"] = call =>
            {
                var request = call.Body<OrdersRequest>();
                return OrdersOf(call, e => request.OrderNumbers?.Contains(e.Order.OrderNumber) == true && InState(e, request.OrderState ?? OrderStates.All));
            };
            _routes["Shop/OrdersWithActiveTickets"] = call =>
            {
                var request = call.Body<OrderWithActiveTicketsRequest>();
                var now = DateTime.Now;
                return OrdersOf(call, e => e.Paid && !e.Canceled && e.Order.OrderNumber > request.LastKnownOrderNumber && e.Order.Sales.Any(s =>
                    s.OnlineTickets.Any(t => (t.TicketStatus is TicketStatus.Created or TicketStatus.Acknowledged or TicketStatus.Modified) && ValidTo(t) > now) ||
                    request.MultitripTicketsExternalProductIdents?.Contains(s.Product.IdentExternal) == true && s.EntitlementsToActivate > 0));
            };
            _routes["Shop/OrderHistory"] = call =>
            {
                var request = call.Body<OrderHistoryRequest>();
                return OrdersOf(call, e => e.Paid && e.Order.TimeOfSale >= request.From && e.Order.TimeOfSale <= request.Until).Select(o => new OrderHistory
                {
                    OrderNumber = o.OrderNumber,
                    TimeOfSale = o.TimeOfSale,
                    CancellationState = o.CancellationState,
                    SaleHistory = o.Sales.Select(s => new SaleHistoryEntry
                    {
                        SaleId = s.ReceiptReferenceNumber, IdentExternal = s.Product.IdentExternal, ProductId = s.Product.Ident, ProductName = s.Product.Description,
                        Price = s.TotalAmount ?? 0, TariffVersion = s.Product.Tariffversion, EntitlementQuantity = s.Product.EntitlementQuantity, IsRefunded = s.IsRefunded,
                        EntitlementHistory = s.OnlineTickets.Select(t => new EntitlementHistoryEntry { TicketId = t.ExternalTicketId, LayoutData = t.CommonLayoutData, TicketStatus = t.TicketStatus }).ToList()
                    }).ToList()
                }).ToList();
            };
            foreach (var notCancelled in new[] { false, true })
            {
                _routes[notCancelled ? "Shop/GetNotCancelledOrders" : "Shop/GetOrders"] = call =>
                {
                    DateTime Day(string name) => DateTime.TryParseExact(call.Query(name), "yyyy-M-d", CultureInfo.InvariantCulture, DateTimeStyles.None, out var day)
                        ? day
                        : throw ShopFault(name == "from" ? ShopError.FromMissing : ShopError.UntilMissing, $"No date {name}.");
                    var (from, until) = (Day("from"), Day("until"));
                    return OrdersOf(call, e => e.Order.TimeOfSale.Date >= from && e.Order.TimeOfSale.Date <= until && !(notCancelled && e.Canceled));
                };
            }

            _routes["Shop/AcknowledgeTicketDownload"] = call => Acknowledge(call, new[] { call.Body<AcknowledgeDownloadRequestModel>() });
            _routes["Shop/AcknowledgeTicketDownloadList"] = call => Acknowledge(call, call.Body<AcknowledgeTicketDownloadListRequest>().TicketList);
            // Euro credit is the account's; stripes are the tickets still to be issued on the paid multi-trip sales.
            _routes["Shop/GetCreditStock"] = call =>
            {
                var currency = call.Body<GetCreditStockRequestModel>().Currency;
                return new CreditStockResponseModel
                {
                    Currency = currency,
                    CreditStockValue = currency == Currencies.Eur
                        ? call.User.CreditStock
                        : OrdersOf(call, e => e.Paid && !e.Canceled).SelectMany(o => o.Sales).Where(s => s.Product.EntitlementQuantity > 1).Sum(s => s.EntitlementsToActivate)
                };
            };
            _routes["Shop/CreateEntitlement"] = call => CreateEntitlement(call, call.Body<CreateEntitlementRequestModel>());
            _routes["Shop/CreateReservationEntitlement"] = call => CreateEntitlement(call, call.Body<CreateEntitlementRequestModel>());
            // No mail leaves this stand-in; the invoice is there once the order is paid.
            _routes["Shop/SendInvoice"] = call => OrderOf(call, call.Body<InvoiceRequestModel>().OrderNumber).Paid
                ? new NoContent()
                : throw ShopFault(ShopError.GetBillError, "An unpaid order has no invoice.");
            // The export of several invoices: each progress call of a request makes one more
            // invoice; once all are made, the result is one PDF with a page per invoice.
            _routes["Shop/DownloadInvoicesProgress"] = call =>
            {
                var (guid, orders) = InvoiceExport(call);
                var made = _invoicesMade[guid] = Math.Min(orders.Count, _invoicesMade.GetValueOrDefault(guid) + 1);
                return new DownloadInvoicesResponseModel
                {
                    State = made == orders.Count ? DownloadInvoicesStates.Completed : DownloadInvoicesStates.Running,
                    TotalInvoices = orders.Count,
                    InvoicesCompleted = made
                };
            };
            _routes["Shop/DownloadInvoicesResult"] = call =>
            {
                var (guid, orders) = InvoiceExport(call);
                return _invoicesMade.GetValueOrDefault(guid) == orders.Count
                    ? InvoicesPdf(call.User, orders)
                    : throw ShopFault(ShopError.GetBillError, "The invoices are not made yet.");
            };
        }

        private readonly Dictionary<string, int> _invoicesMade = new Dictionary<string, int>();

        private (string Guid, List<Order> Orders) InvoiceExport(Call call)
        {
            var request = call.Body<DownloadInvoicesRequestModel>();
            var orders = (request.OrderNumbers ?? Enumerable.Empty<long>()).Select(n => OrderOf(call, n)).ToList();
            if (string.IsNullOrEmpty(request.RequestGuid) || orders.Count == 0 || orders.Any(e => !e.Paid))
            {
                throw ShopFault(ShopError.GetBillError, "Invoices are made for paid orders of a request.");
            }

            return ($"{call.User.LoginName}/{request.RequestGuid}", orders.Select(e => e.Order).ToList());
        }

        /// <summary>
        /// A plain PDF: a page per order with its number, date, sales and total.
        /// </summary>
        private static byte[] InvoicesPdf(Account account, List<Order> orders)
        {
            string Text(string line) => "(" + line.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)") + ") Tj T*";
            string Amount(decimal? amount) => (amount ?? 0).ToString("0.00", CultureInfo.InvariantCulture) + " EUR";
            var pages = orders.Select(o => string.Join(" ", new[] { $"Invoice {o.OrderNumber}", $"{account.Customer.Firstname} {account.Customer.Lastname}".Trim(), o.TimeOfSale.ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture) }
                .Concat(o.Sales.Select(s => $"{s.Product.Description}: {Amount(s.TotalAmount)}")).Append($"Total: {Amount(o.TotalAmount)}").Select(Text))).ToList();
            var objects = new List<string> { "<< /Type /Catalog /Pages 2 0 R >>", null, "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>" };
            foreach (var page in pages)
            {
                var content = $"BT /F1 12 Tf 14 TL 50 780 Td {page} ET";
                objects.Add($"<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 3 0 R >> >> /Contents {objects.Count + 2} 0 R >>");
                objects.Add($"<< /Length {Encoding.Latin1.GetByteCount(content)} >>\nstream\n{content}\nendstream");
            }

            objects[1] = $"<< /Type /Pages /Kids [{string.Join(" ", pages.Select((_, i) => $"{4 + 2 * i} 0 R"))}] /Count {pages.Count} >>";
            var pdf = new StringBuilder("%PDF-1.4\n");
            var offsets = new List<int>();
            for (var i = 0; i < objects.Count; i++)
            {
                offsets.Add(Encoding.Latin1.GetByteCount(pdf.ToString()));
                pdf.Append($"{i + 1} 0 obj\n{objects[i]}\nendobj\n");
            }

            var xref = Encoding.Latin1.GetByteCount(pdf.ToString());
            pdf.Append($"xref\n0 {objects.Count + 1}\n0000000000 65535 f \n");
            offsets.ForEach(o => pdf.Append($"{o:0000000000} 00000 n \n"));
            pdf.Append($"trailer\n<< /Size {objects.Count + 1} /Root 1 0 R >>\nstartxref\n{xref}\n%%EOF\n");
            return Encoding.Latin1.GetBytes(pdf.ToString());
        }

        private void AddPayment()
        {
            AddPayMethods();
            foreach (var path in new[] { "Payment/PayOrder", "Payment/ReserveOrder" })
            {
                _routes[path] = call =>
                {
                    var request = call.Body<PayOrderRequest>();
                    return Pay(call, request.OrderNumber ?? 0, request.PaymethodId, request.OnlineTicket);
                };
            }

            _routes["Payments/Braintree/PayOrder"] = call =>
            {
                var request = call.Body<PayOrderBraintree>();
                return Pay(call, request.OrderNumber, request.PayMethodId, request.OnlineTicket);
            };
            foreach (var path in new[] { "Payments/LogPay/StartPayOrder", "Payments/LogPay/StartReserveOrder" })
            {
                _routes[path] = call =>
                {
                    var request = call.Body<StartPayOrderRequest>().PayOrderRequest ?? throw PaymentFault(PaymentErrors.PayOrderModelMissing, "No pay order.");
                    var order = Pay(call, request.OrderNumber, request.PayMethodId, request.OnlineTicket);
                    return new StartPayOrderResponse { Order = order, PayId = "PAY" + order.OrderNumber };
                };
            }

            // Completing a payment that its start has paid gives the order; else the start's answer.
            foreach (var path in new[] { "Payments/LogPay/CompletePayOrder", "Payments/LogPay/CompleteReservationOrder" })
            {
                _routes[path] = call =>
                {
                    var request = call.Body<CompletePayOrderRequest>().PayOrderRequest ?? throw PaymentFault(PaymentErrors.PayOrderModelMissing, "No pay order.");
                    var entry = OrderOf(call, request.OrderNumber);
                    return new CompletePayOrderResponse { Order = entry.Paid ? entry.Order : Pay(call, request.OrderNumber, request.PayMethodId, request.OnlineTicket) };
                };
            }

            _routes["Payments/LogPay/ConfirmReservation"] = call => OrderOf(call, call.Body<LogPayConfirmReservationRequest>().OrderNumber).Paid
                ? new NoContent()
                : throw PaymentFault(PaymentErrors.PaymentFailed, "The reservation is not paid.");
            foreach (var path in new[] { "Payment/CancelPayOrder", "Payments/LogPay/CancelPayOrder" })
            {
                _routes[path] = call =>
                {
                    var entry = OrderOf(call, call.Body<CancelPayOrderRequest>().OrderNumber);
                    if (entry.Paid)
                    {
                        throw PaymentFault(PaymentErrors.CancelOrderFailed, "A paid order is not cancelled here.");
                    }

                    entry.Order.CancellationState = CancellationStateEnum.Canceled;
                    return new CancelPayOrderResponse();
                };
            }
        }

        /// <summary>
        /// Each sale's price is computed again from the catalogue; the order is kept unpaid.
        /// </summary>
        private PlaceOrderResult PlaceOrder(Account account, Order order)
        {
            var sales = order.Sales?.ToList();
            if (sales == null || sales.Count == 0)
            {
                throw ShopFault(ShopError.EmptyOrder, "The order has no sales.");
            }

            var number = ++_lastOrderNumber;
            var position = 0u;
            foreach (var sale in sales)
            {
                position++;
                var product = sale.Product == null ? throw ShopFault(ShopError.SaleProductMissing, "A sale has no product.")
                    : Catalogue.FindProduct(sale.Product) ?? throw ShopFault(ShopError.ProductNotFound, $"No product {sale.Product.Ident}.");
                var from = Catalogue.ZoneOf(sale.Product.Relation?.From ?? sale.TariffPointRelation?.TariffPointStart);
                var to = Catalogue.ZoneOf(sale.Product.Relation?.To ?? sale.TariffPointRelation?.TariffPointEnd) ?? from;
                var price = Catalogue.Price(product, Math.Max(1, Catalogue.ZonesTravelled(from, to)), new[] { sale.Product.Price?.PriceLevelIdent })
                    .FirstOrDefault()?.Price.Amount ?? throw ShopFault(ShopError.ProductNotFound, $"No price level {sale.Product.Price?.PriceLevelIdent}.");
                if (sale.Product.Price.Amount != price)
                {
                    throw ShopFault(ShopError.FoundPriceDoesNotMatch, $"{product.Description} costs {price.ToString(CultureInfo.InvariantCulture)}.");
                }

                sale.SaleIdentifier = $"{number}-{position}";
                sale.ReceiptReferenceNumber = $"R{number}{position:00}";
                sale.ShoppingCartPositionNumber ??= position;
                sale.Departure ??= DateTime.Now;
                sale.TotalAmount = price;
                sale.OnlineTickets = new List<OnlineTicketDomainModel>();
                sale.EntitlementsToActivate = product.Entitlements;
                // A bundle's rides are used by the end of the validity of all of them, counted from its begin.
                sale.RedeemUntil = product.Entitlements > 1 ? sale.Departure.Value.AddMinutes(product.ValidityMinutes * product.Entitlements) : null;
            }

            order.OrderNumber = number;
            order.TimeOfSale = DateTime.Now;
            order.Sales = sales;
            order.NumberOfProducts = sales.Count;
            order.TotalAmount = sales.Sum(s => s.TotalAmount);
            order.CancellationState = CancellationStateEnum.Cancelable;
            Orders[number] = new OrderEntry { LoginName = account.LoginName, Order = order };
            return new PlaceOrderResult { OrderNumber = number };
        }

        private OrderEntry OrderOf(Call call, long number)
        {
            var account = call.User;
            if (number == 0)
            {
                throw ShopFault(ShopError.OrderNumberNullOrZero, "No order number.");
            }

            return Orders.TryGetValue(number, out var entry) && entry.LoginName == account.LoginName
                ? entry
                : throw ShopFault(ShopError.NoOrderFound, $"No order {number}.");
        }

        private List<Order> OrdersOf(Call call, Func<OrderEntry, bool> filter)
        {
            var account = call.User;
            return Orders.Values.Where(e => e.LoginName == account.LoginName && filter(e)).Select(e => e.Order).OrderByDescending(o => o.OrderNumber).ToList();
        }

        /// <summary>
        /// Placed and not paid is Created; paid is Confirmed, its tickets waiting for delivery to the app.
        /// </summary>
        private static bool InState(OrderEntry entry, OrderStates state) => state switch
        {
            OrderStates.All => true,
            OrderStates.Canceled => entry.Canceled,
            OrderStates.Created => !entry.Paid && !entry.Canceled,
            OrderStates.Confirmed or OrderStates.WaitingForDelivery => entry.Paid && !entry.Canceled,
            _ => !entry.Canceled
        };

        /// <summary>
        /// The outside payment service: not paid unless switched; a paid order gets its tickets
        /// unless the app asks to create them later.
        /// </summary>
        private Order Pay(Call call, long orderNumber, string payMethodId, OnlineTicketRequest onlineTicket)
        {
            var entry = OrderOf(call, orderNumber);
            if (entry.Paid || entry.Canceled)
            {
                throw PaymentFault(entry.Paid ? PaymentErrors.OrderAlreadyPaid : PaymentErrors.NoOrderFound, $"Order {orderNumber} cannot be paid.");
            }

            if (!PayAccepted)
            {
                throw PaymentFault(PaymentErrors.PaymentFailed, "The payment was not accepted.");
            }

            entry.Paid = true;
            entry.Order.PayMethod = call.User.PayMethods.FirstOrDefault(p => p.Ident == payMethodId);
            if (onlineTicket?.DoNotCreateTicketOnPurchase != true)
            {
                foreach (var sale in entry.Order.Sales)
                {
                    IssueTicket(call.User, sale, sale.Departure ?? DateTime.Now, null, onlineTicket?.TravellerData);
                }
            }

            return entry.Order;
        }

        /// <summary>
        /// The app has the tickets; each becomes Acknowledged.
        /// </summary>
        private NoContent Acknowledge(Call call, IEnumerable<AcknowledgeDownloadRequestModel> downloads)
        {
            var tickets = OrdersOf(call, e => e.Paid).SelectMany(o => o.Sales).SelectMany(s => s.OnlineTickets).ToList();
            foreach (var download in downloads ?? Enumerable.Empty<AcknowledgeDownloadRequestModel>())
            {
                var ticket = tickets.FirstOrDefault(t => t.ExternalTicketId == download.ExternalTicketId)
                             ?? throw ShopFault(ShopError.AcknowledgeTicketDownloadError, $"No ticket {download.ExternalTicketId}.");
                ticket.TicketStatus = TicketStatus.Acknowledged;
            }

            return new NoContent();
        }

        private EntitlementResponse CreateEntitlement(Call call, CreateEntitlementRequestModel request)
        {
            var entry = OrderOf(call, request.OrderNumber ?? 0);
            var sale = entry.Order.Sales.FirstOrDefault(s => s.ReceiptReferenceNumber == request.ReceiptReferenceNumber)
                       ?? throw ShopFault(ShopError.SaleNotFound, $"No sale {request.ReceiptReferenceNumber}.");
            if (!entry.Paid || entry.Canceled)
            {
                throw ShopFault(ShopError.OrderStatusNotSubmitted, "The order is not paid.");
            }

            if (sale.EntitlementsToActivate <= 0)
            {
                throw ShopFault(ShopError.EntitlementAlreadyCreated, "All tickets of the sale are issued.");
            }

            if (request.UseExistingSaleTariffPointStart == false && request.TariffPointRelation?.TariffPointStart == null && !Catalogue.FindProduct(sale.Product).Flat)
            {
                throw ShopFault(ShopError.TariffPointStartMissing, "No start given.");
            }

            IssueTicket(call.User, sale, request.Departure ?? DateTime.Now,
                request.UseExistingSaleTariffPointStart == false ? request.TariffPointRelation : null, request.OnlineTicket?.TravellerData);
            return new EntitlementResponse { Order = entry.Order };
        }

        /// <summary>
        /// A ticket for the sale, valid from the given time for the product's validity.
        /// </summary>
        private void IssueTicket(Account account, Sale sale, DateTime validFrom, TariffPointRelationDomainModel relation, TravellerDataModel traveller)
        {
            var product = Catalogue.FindProduct(sale.Product);
            var tickets = sale.OnlineTickets.ToList();
            var id = $"{sale.SaleIdentifier}-{tickets.Count + 1}";
            var validTo = validFrom.AddMinutes(product.ValidityMinutes);
            relation ??= sale.TariffPointRelation;
            string Name(TariffPoint point) => (point?.Station ?? point?.Tariffzone)?.Description;
            var layout = new Dictionary<string, string>
            {
                ["ProductId"] = product.Ident,
                ["ProductName"] = product.Description,
                ["TariffProductName"] = product.Description,
                ["TariffClassTag"] = product.TariffClass,
                ["TicketId"] = id,
                ["Price"] = ((int)((sale.TotalAmount ?? 0) * 100)).ToString(CultureInfo.InvariantCulture),
                ["CurrencyCode"] = "EUR",
                ["Pv"] = Catalogue.Pv,
                ["PriceLevel"] = sale.Product.Price?.PriceLevelIdent,
                ["DruckPreisstufe"] = Catalogue.AreaNames.GetValueOrDefault(sale.Product.Price?.PriceLevelIdent ?? ""),
                ["PriceLevelTag"] = Catalogue.AreaTags.GetValueOrDefault(sale.Product.Price?.PriceLevelIdent ?? ""),
                ["ValidFrom"] = validFrom.ToString(LayoutDateFormat, CultureInfo.InvariantCulture),
                ["ValidTo"] = validTo.ToString(LayoutDateFormat, CultureInfo.InvariantCulture),
                ["CreatedOn"] = DateTime.Now.ToString(LayoutDateFormat, CultureInfo.InvariantCulture),
                ["PurchaseDate"] = DateTime.Now.ToString(LayoutDateFormat, CultureInfo.InvariantCulture),
                ["TravelOrigin"] = Name(relation?.TariffPointStart ?? sale.Product.Relation?.From),
                ["TravelDestination"] = Name(relation?.TariffPointEnd ?? sale.Product.Relation?.To),
                ["TravellerName"] = traveller != null ? $"{traveller.GivenName} {traveller.FamilyName}".Trim() : account.Customer.ScreenName.Trim()
            };
            tickets.Add(new OnlineTicketDomainModel
            {
                ExternalTicketId = id,
                Barcode = Convert.ToBase64String(Encoding.UTF8.GetBytes(string.Join("|", id, product.Ident, layout["ValidFrom"], layout["ValidTo"]))),
                LayoutData = layout.Where(l => l.Value != null).ToDictionary(l => l.Key, l => l.Value),
                TicketStatus = TicketStatus.Created
            });
            sale.OnlineTickets = tickets;
            sale.EntitlementsToActivate = product.Entitlements - tickets.Count;
        }

        private static DateTime ValidTo(OnlineTicketDomainModel ticket) =>
            ticket.LayoutData != null && ticket.LayoutData.TryGetValue("ValidTo", out var validTo) &&
            DateTime.TryParseExact(validTo, LayoutDateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out var date)
                ? date
                : DateTime.MinValue;
    }
}
