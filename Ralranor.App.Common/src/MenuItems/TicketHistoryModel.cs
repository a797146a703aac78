/*
 * Builds the text shown for one wallet item in the ticket history list. The constructor stores the
 * helpers, fills in default colours and fonts, and calls InitializeTicketHistoryModel, which sets
 * WalletItem, Title, Price and the three dates and then composes FullString, TicketStateInfo and
 * Hint. Most string properties read WalletItem or those stored values on every access, so they are
 * only meaningful after a successful initialization. Within initialization, Price and Title must
 * be set before Information and PriceString are read.
 */
using System;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Common.Models;
using Ralranor.App.Common.Theme;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Extensions;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Module.TicketingApp;
using Ralranor.App.Module.TicketingApp.ProductService;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using Ticketing = Ralranor.App.Module.Ticketing;

namespace Ralranor.App.Common.MenuItems
{
    public class TicketHistoryModel : MenuItem
    {
        private readonly ITicketItemHelper _ticketItemHelper;
        private readonly IResourcesCacheService _resourcesCacheService;

        public TicketHistoryItemColorsModel Colors { get; set; }

        public TicketHistoryItemFontsModel Fonts { get; set; }

        /// <summary>
        /// Initialization only ever switches this to Visible, for refunded, cancelled or blocked
        /// items.
        /// </summary>
        public VisibilityState TicketStateInfoVisibility { get; set; } = VisibilityState.Collapsed;

        public TicketHistoryModel(ICoreApp coreApp, WalletItem walletItem,
            ITicketItemHelper ticketItemHelper, IResourcesCacheService resourcesCacheService,
            TicketHistoryItemColorsModel colors = null,
            TicketHistoryItemFontsModel fonts = null)
        {
            _ticketItemHelper = ticketItemHelper;
            _resourcesCacheService = resourcesCacheService;
            this.Colors = colors ?? new TicketHistoryItemColorsModel();
            this.Fonts = fonts ?? new TicketHistoryItemFontsModel(coreApp);
            // This call must come after the two helper fields are assigned, because initialization
            // uses both of them.
            InitializeTicketHistoryModel(walletItem);
        }

        public string TicketStateInfo { get; set; }

        public IImage TicketSelectImage
        {
            get { return CommonImageRessource.ICON_ARROW_RIGHT; }
        }

        public ITextResource FromLabel
        {
            get { return Ticketing.Text.FROM; }
        }

        public ITextResource BoughtAtLabel
        {
            get { return Ticketing.Text.BOUGHT; }
        }

        public ITextResource BeginDateLabel
        {
            get { return Ticketing.Text.VALID_FROM; }
        }

        public ITextResource ExpiredAtLabel
        {
            get { return Ticketing.Text.EXPIRES_ON; }
        }

        public string Hint { get; private set; }

        public VisibilityState StartVisibility { get; private set; }

        public WalletItem WalletItem { get; private set; }

        /// <summary>
        /// The pattern is formatted with the current culture. "ddd" yields the abbreviated day
        /// name, followed by the date and a 24-hour time.
        /// </summary>
        public const string DateFormat = "ddd, dd.MM.yyyy - HH:mm";

        /// <summary>
        /// Gültig ab
        /// </summary>
        public DateTime Begin { get; set; }

        /// <summary>
        /// Gekauft am Datum als String
        /// </summary>
        public string BoughtAtString
        {
            get
            {
                // Without a purchase date the result is empty. Otherwise only the day part is
                // inserted into the resource format.
                if (!WalletItem.LayoutData.PurchaseDate.HasValue)
                {
                    return "";
                }
                return string.Format(GetResString(Ticketing.Text.BOUGHT_AT_FORMAT),
                    WalletItem.LayoutData.PurchaseDate.Value.ToString("dd.MM.yyyy"));
            }
        }

        /// <summary>
        /// BeginDate or PurchaseDate date as long as begin is not correct
        /// </summary>
        public string BeginDateValueString
        {
            get
            {
                // Begin is shown only when it is later than PurchaseDate. A missing ValidFrom
                // leaves Begin at DateTime.MinValue, so the purchase date is shown instead.
                if (Begin > PurchaseDate)
                    return Begin.ToString(DateFormat);
                else
                    return PurchaseDate.ToString(DateFormat);
            }
        }

        public string BeginDateString
        {
            get
            {
                // Cancelled and blocked items show no validity start. The same rule applies to the
                // expiry string below.
                if (WalletItem.IsCancelled || WalletItem.TicketStatus == TicketStatus.Blocked)
                    return "";
                return string.Format(GetResString(Ticketing.Text.VALID_FROM), BeginDateValueString);
            }
        }

        /// <summary>
        /// Gültig bis Datum
        /// </summary>
        public DateTime ExpirationDate { get; set; }

        public string ExpirationDateValueString => ExpirationDate.ToString(DateFormat);

        /// <summary>
        /// Gültig bis Datum als String
        /// </summary>
        public string ExpirationDateString
        {
            get
            {
                if (WalletItem.IsCancelled || WalletItem.TicketStatus == TicketStatus.Blocked)
                    return "";
                return string.Format(GetResString(Ticketing.Text.EXPIRES_ON), ExpirationDateValueString);
            }
        }

        /// <summary>
        /// Bestelldatum
        /// </summary>
        public DateTime PurchaseDate { get; set; }

        public string PurchaseDateValueString => PurchaseDate.ToString(DateFormat);

        public string PurchaseDateString => string.Format(GetResString(Ticketing.Text.BOUGHT_AT_FORMAT),
            PurchaseDateValueString);

        /// <summary>
        /// This produces the order-number label followed by ": " and the number, for example
        /// "&lt;label&gt;: 123".
        /// </summary>
        public string OrderNumberString =>
            GetResString(Ticketing.Text.ORDER_NUMBER) + string.Format(": {0}", WalletItem.OrderNumber);

        public string FullString { get; private set; }

        public string SearchString
        {
            get
            {
                // Joins the title, the price information and the date and order fields with
                // newlines. The first-stop line is left out when that name is blank.
                return Title + Information + "\n"
                       + (!string.IsNullOrWhiteSpace(WalletItem.LayoutData.FirstStopName)
                           ? WalletItem.LayoutData.FirstStopName + "\n"
                           : "") +
                       WalletItem.LayoutData.DruckPreisstufe + "\n" +
                       PurchaseDateValueString + "\n" +
                       BeginDateValueString + "\n" + ExpirationDateValueString + "\n" +
                       WalletItem.OrderNumber;
            }
        }

        // for displaying
        private string Information
        {
            get
            {
                // price + format &&
                //  PriceFormat - type (person, child)
                var information = "";
                // For a price of "2.50 €" and the tag "Adult", the result is "2.50 € - Adult".
                // With no tag, the trailing "- " is removed below, which leaves the price followed
                // by one space.
                if (!string.IsNullOrWhiteSpace(PriceString))
                {
                    information += PriceString + " - ";
                }

                if (!string.IsNullOrWhiteSpace(WalletItem.LayoutData.PriceLevelTag))
                {
                    information += WalletItem.LayoutData.PriceLevelTag;
                }

                if ((information).EndsWith("- ", StringComparison.Ordinal))
                {
                    information = information.Remove(information.Length - 2);
                }

                return information;
            }
        }

        // only pricedisplay
        public decimal Price { get; set; }

        public string PriceString
        {
            get
            {
                // A contract price text from the layout data takes precedence over the computed
                // price.
                if (!string.IsNullOrWhiteSpace(WalletItem.LayoutData.ContractPrice))
                    return WalletItem.LayoutData.ContractPrice;
                var isEuro = true;
                // The item counts as euro unless a currency code is set to something other than
                // "€" or "EUR". Non-euro items get an empty price.
                if (!string.IsNullOrWhiteSpace(WalletItem.LayoutData.CurrencyCode) &&
                    WalletItem.LayoutData.CurrencyCode != "€" &&
                    WalletItem.LayoutData.CurrencyCode != "EUR")
                    isEuro = false;
                var priceString = "";
                if (isEuro)
                {
                    priceString = string.Format("{0:N}\u00A0€", Price);
                    // A zero price is hidden only for single-entitlement items. For part 2 of 3,
                    // initialization sets Price to 0, MaxEntitlements is 3, so "0.00 €" is still
                    // shown.
                    if (WalletItem.MaxEntitlements <= 1 && Price == decimal.Zero)
                        priceString = "";
                }

                return priceString;
            }
        }

        private string GetResString(ITextResource resEnum)
        {
            return _resourcesCacheService.GetResString(resEnum);
        }

        // initializes the whole TicketHisotryModel
        public bool InitializeTicketHistoryModel(WalletItem walletItem)
        {
            // we do not want anything to happen if it's the same item or null
            if (walletItem == null || walletItem.Equals(WalletItem))
            {
                return false;
            }

            // take item
            this.WalletItem = walletItem;

            // everything to items
            var layoutData = walletItem.LayoutData;

            // the ticket name
            Title = _ticketItemHelper.GetTicketHistoryProductName(layoutData);

            // if multiple entitlements save price for 1 ticket
            Price = (decimal)walletItem.LayoutData.Price / 100.0m;
            if (walletItem.MaxEntitlements > 1)
            {
                // printable product name
                Title += string.Format(" ({0}/{1})", walletItem.Entitlement, walletItem.MaxEntitlements);
                if (walletItem.Entitlement > 1)
                {
                    Price = 0.0m;
                }
            }

            // date information
            Begin = layoutData.ValidFrom.GetValueOrDefault();
            ExpirationDate = layoutData.ValidTo.GetValueOrDefault();
            PurchaseDate = layoutData.PurchaseDate.GetValueOrDefault();

            // starts visible?
            StartVisibility = _ticketItemHelper.StartIsVisible(WalletItem);

            // Information is read here, after Price and the dates are set, because it depends on
            // PriceString.
            var information = !string.IsNullOrWhiteSpace(Information) ? Information + "\n" : "";
            // The second line is "first stop - destination". The destination part is added only
            // when the first stop exists.
            var secondLine = !string.IsNullOrWhiteSpace(WalletItem.LayoutData.FirstStopName)
                ? WalletItem.LayoutData.FirstStopName
                  + (!string.IsNullOrWhiteSpace(WalletItem.LayoutData.TravelDestination)
                      ? " - " + WalletItem.LayoutData.TravelDestination
                      : "") +
                  "\n"
                : "";
            FullString = information + secondLine
                         + PurchaseDateString + "\n"
                         + BeginDateString + "\n";

            if (WalletItem.IsRefunded || WalletItem.IsCancelled || WalletItem.TicketStatus == TicketStatus.Blocked)
            {
                // Refunded takes precedence over blocked, and blocked takes precedence over
                // cancelled. TicketStateInfo receives the whole FullString, including the state
                // text.
                FullString += WalletItem.IsRefunded ? GetResString(Ticketing.Text.REFUNDED) :
                    WalletItem.TicketStatus == TicketStatus.Blocked ? GetResString(Ticketing.Text.BLOCKED) :
                    GetResString(Ticketing.Text.ORDER_CANCELLED);
                TicketStateInfo = FullString;
                TicketStateInfoVisibility = VisibilityState.Visible;
            }
            else
            {
                // Only active items get the expiry line and the order number.
                FullString += ExpirationDateString + "\n" +
                              OrderNumberString;
            }
            
            // Only these two property names are raised here.
            OnManyPropertiesChanged("FullString", "TicketStateInfo");

            // The hint is a single-line summary built from the title, the price and the three
            // labelled dates.
            Hint = Title + " " + PriceString + " " + GetResString(BeginDateLabel) +
                   " " + BeginDateValueString + " " + GetResString(BoughtAtLabel) +
                   " " + PurchaseDateValueString + " " + GetResString(ExpiredAtLabel) +
                   " " + ExpirationDateValueString;
            return true;
        }
    }
}
