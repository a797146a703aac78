/*
 * Wraps one shopping-cart item as a bindable ticket row. Its display strings (start, destination,
 * validity, price level, passenger and more) are read from the product item's parameters, and each
 * has a visibility that collapses when the string is blank. The constructor resolves the resource
 * cache and product service, fixes the name and price texts once, and picks the matching web-API
 * product for the spatial-validity text. Amount is the only quantity meant to change: setting it
 * raises AmountChanged and refreshes the price and the subtract-button state. Colors fall back to
 * defaults when none are passed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Common.Models;
using Ralranor.App.Common.ProductPresentation.ProductParameter;
using Ralranor.App.Common.ProductPresentation.ProductParameter.TicketHolder;
using Ralranor.App.Common.Services;
using Ralranor.App.Common.ShoppingCart;
using Ralranor.App.Common.Theme;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Extensions;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Module.PurchaseConfiguration;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Module.Ticketing.ProductService;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using IShoppingCartItem = Ralranor.App.Common.ShoppingCart.IShoppingCartItem;

namespace Ralranor.App.Common.MenuItems
{
    public class SingleTicketModel : MenuItem, IStyledMenuItem<SingleTicketColorsModel>
    {
        private readonly IResourcesCacheService _resourcesCacheService;
        /// <summary>
        /// Chosen once in the constructor; stays null when no web-API products are given or none
        /// match, and SpatialValidityShort is then empty.
        /// </summary>
        private readonly PricedProduct _selectedPriceProduct;

        /// <summary>
        /// Formats Price with the current culture's "N" format (two decimals by default), then a
        /// non-breaking space and the euro sign, so 2 × 3.50 gives "7.00 €" in a culture using "."
        /// as its decimal separator.
        /// </summary>
        public string PriceString => $"{Price:N}\u00A0€";

        /// <summary>
        /// Raw validity text, or null when the cart item, product item or parameter is missing; the
        /// explicit cast throws if the parameter is not a ValidityParameter.
        /// </summary>
        private string ValidityString =>
            ((ValidityParameter)CartItem?.ProductItem?.GetParameter(ParamOnScreenTypeType.VALIDITY))
            ?.SelectedItemAsString;

        public SingleTicketModel(ICoreApp coreApp, IShoppingCartItem item,
            IEnumerable<PricedProduct> webApiProducts = null, ButtonColorsModel colorsTicketPlus = null,
            ButtonColorsModel colorsTicketMinus = null, SingleTicketColorsModel colors = null)
        {
            // Must be set before any GetResString call below, because that helper reads this
            // field.
            _resourcesCacheService = coreApp.GetService<IResourcesCacheService>();

            Colors = colors ?? SingleTicketColorsModel.DEFAULT;
            TicketPlusColors = colorsTicketPlus ?? ButtonColorsModel.BUY_ACTION;
            TicketMinusColors = colorsTicketMinus ?? ButtonColorsModel.BUY_ACTION;

            var productService = coreApp.GetService<ICommonProductService>();
            CartItem = item;
            WebApiProducts = webApiProducts;
            // The constructor dereferences item.ProductItem directly here, so item and its product
            // item must be non-null even though the computed properties guard with
            // null-conditionals.
            ProductName = ProductPresentationUtil.TrimProductName(GetResString(item.ProductItem.Name));
            // Assigned through the Begin setter, so PriceLevelWithBegin is notified; an empty
            // string when the item has no start-of-entitlement parameter.
            Begin = CartItem?.ProductItem?.GetParameter(ParamOnScreenTypeType.BERECHTIGUNGSSTART)?.SelectedItemAsString ?? "";
            // The localized template is filled with the unit price string of the product item, not
            // with the amount-scaled PriceString.
            SinglePriceText = string.Format(
                GetResString(Ralranor.App.Module.Ticketing.Text.TICKET_SINGLE_PRICE), item.ProductItem.PriceString);
            // The product service maps gattung, price level, tariff and tariff version to a text
            // resource, which is then resolved through the cache.
            ExplicitProductName = GetResString(productService.GetPricedProductNameEnum(item.ProductItem.GattungId,
                item.ProductItem.PriceLevelId, item.ProductItem.TariffId, item.ProductItem.TariffVersion));

            // Starts enabled; nothing in this class disables it again.
            IsTicketAddEnabled = true;


            // Takes the first product whose IdentExternal equals the item's GattungId and whose
            // price level fits: the item has no price level, the levels are equal, or both appear
            // in the set MatchingPriceLevels returns. Example: item level "A", product level "B",
            // matching {"A","B"} gives a match. MatchingPriceLevels is called only for candidates
            // that fail the first two tests.
            _selectedPriceProduct = webApiProducts?.FirstOrDefault(p
                => p.IdentExternal == item.ProductItem.GattungId
                   && (string.IsNullOrWhiteSpace(item.ProductItem.PriceLevelId) ||
                       item.ProductItem.PriceLevelId == p.Price.PriceLevelIdent
                       || (productService.MatchingPriceLevels(item.ProductItem.PriceLevelId,
                              item.ProductItem.TariffId, item.ProductItem.TariffVersion) is var matching
                          && matching.Contains(item.ProductItem.PriceLevelId) && matching.Contains(p.Price.PriceLevelIdent))));
        }

        private string GetResString(ITextResource resEnum) => _resourcesCacheService.GetResString(resEnum);


        public IShoppingCartItem CartItem { get; }
        public IEnumerable<PricedProduct> WebApiProducts { get; }

        /// <summary>
        /// Normalizes null, empty or whitespace text to "" so bound labels never receive null.
        /// </summary>
        public string SpatialValidityShort =>
            string.IsNullOrWhiteSpace(_selectedPriceProduct?.SpatialValidityShort)
                ? ""
                : _selectedPriceProduct?.SpatialValidityShort;


        /// <summary>
        /// Starts at 1, so a new row prices exactly one ticket.
        /// </summary>
        private int _amount = 1;

        /// <summary>
        /// The getter reads the backing field, not the base store.
        /// </summary>
        public int Amount
        {
            get => _amount;
            set
            {
                _amount = value;

                // Also writes the value into the base store, which the getter never reads back.
                Set(value);
                // Raised on every assignment, even when the value is unchanged; there is no range
                // check, so zero or negative amounts are accepted.
                AmountChanged?.Invoke();

                // Price, PriceString and IsTicketSubtractEnabled are computed from Amount, so they
                // are notified explicitly here.
                OnManyPropertiesChanged(nameof(Price), nameof(PriceString), nameof(IsTicketSubtractEnabled));
            }
        }

        public event Action AmountChanged;

        /// <summary>
        /// Unit price times Amount, e.g. 3.50 × 2 = 7.00; requires a non-null CartItem.
        /// </summary>
        public decimal Price => CartItem.ProductItem.Price * Amount;

        public string ProductName { get; }
        public string ExplicitProductName { get; }
        public string SinglePriceText { get; }

        /// <summary>
        /// Each visibility below collapses when its string is null, empty or whitespace.
        /// </summary>
        public VisibilityState BeginVisibility => string.IsNullOrWhiteSpace(Begin)
            ? VisibilityState.Collapsed : VisibilityState.Visible;

        public VisibilityState DestVisibility => string.IsNullOrWhiteSpace(Dest)
            ? VisibilityState.Collapsed : VisibilityState.Visible;

        public VisibilityState PriceLevelVisibility => string.IsNullOrWhiteSpace(PriceLevel)
            ? VisibilityState.Collapsed : VisibilityState.Visible;

        public VisibilityState TariffClassVisibility => string.IsNullOrWhiteSpace(TariffClass)
            ? VisibilityState.Collapsed : VisibilityState.Visible;

        public VisibilityState ValidityVisibility => string.IsNullOrWhiteSpace(Validity)
            ? VisibilityState.Collapsed : VisibilityState.Visible;

        public VisibilityState StartVisibility => string.IsNullOrWhiteSpace(Start)
            ? VisibilityState.Collapsed : VisibilityState.Visible;

        public VisibilityState ViaVisibility => string.IsNullOrWhiteSpace(Via)
            ? VisibilityState.Collapsed : VisibilityState.Visible;

        public VisibilityState PassengerVisibility => string.IsNullOrWhiteSpace(Passenger)
            ? VisibilityState.Collapsed : VisibilityState.Visible;

        public VisibilityState BirthdateVisibility => string.IsNullOrWhiteSpace(Birthdate)
            ? VisibilityState.Collapsed : VisibilityState.Visible;

        public VisibilityState IdentificationVisibility => string.IsNullOrWhiteSpace(Identification)
            ? VisibilityState.Collapsed : VisibilityState.Visible;

        public VisibilityState GattungVisibility => string.IsNullOrWhiteSpace(Gattung)
            ? VisibilityState.Collapsed : VisibilityState.Visible;

        public VisibilityState ServiceClassVisibility => string.IsNullOrWhiteSpace(ServiceClass)
            ? VisibilityState.Collapsed : VisibilityState.Visible;

        public VisibilityState ReductionVisibility => string.IsNullOrWhiteSpace(Reduction)
            ? VisibilityState.Collapsed : VisibilityState.Visible;

        public VisibilityState ReturndateVisibility => string.IsNullOrWhiteSpace(Returndate)
            ? VisibilityState.Collapsed : VisibilityState.Visible;

        public VisibilityState TicketHolderVisibility => string.IsNullOrWhiteSpace(TicketHolder)
            ? VisibilityState.Collapsed : VisibilityState.Visible;

        /// <summary>
        /// Visible when either the price level or the begin text is shown, matching
        /// PriceLevelWithBegin.
        /// </summary>
        public VisibilityState PriceLevelWithBeginVisibility =>
            PriceLevelVisibility != VisibilityState.Visible && BeginVisibility != VisibilityState.Visible
                ? VisibilityState.Collapsed
                : VisibilityState.Visible;


        public IImage ProductImage => CartItem.ProductItem.SmallImage;

        public IImage StartImage => CommonImageRessource.ICON_RECENT_START;

        public IImage TicketInfoImage => CommonImageRessource.ICON_TICKETINFO_OPEN;

        public IImage TicketAmountPlusImage => CommonImageRessource.ICON_TICKET_AMOUNT_PLUS;

        public IImage TicketAmountMinusImage => CommonImageRessource.ICON_TICKET_AMOUNT_MINUS;

        public IImage TicketDeleteImage => CommonImageRessource.ICON_NAV_CLOSE;


        public bool IsTicketAddEnabled
        {
            get => Get<bool>();
            set => Set(value);
        }

        /// <summary>
        /// Disables the minus button at 1 so the stepper cannot go lower, though the Amount setter
        /// itself does not enforce this.
        /// </summary>
        public bool IsTicketSubtractEnabled => Amount > 1;

        /// <summary>
        /// The location properties fall back to "" when the cart item, product item or parameter is
        /// missing.
        /// </summary>
        public string Start => CartItem?.ProductItem?.GetParameter(ParamOnScreenTypeType.STARTORT)?.SelectedItemAsString
                               ?? "";

        public string Dest => CartItem?.ProductItem?.GetParameter(ParamOnScreenTypeType.ZIELORT)?.SelectedItemAsString
                              ?? "";

        public string Via => CartItem?.ProductItem?.GetParameter(ParamOnScreenTypeType.UEBERWEG)?.SelectedItemAsString
                             ?? "";

        /// <summary>
        /// The parameter properties below cast explicitly to their parameter type, so a parameter
        /// of another type throws instead of yielding "".
        /// </summary>
        public string TariffClass =>
            ((TariffClassParameter)CartItem?.ProductItem?.GetParameter(ParamOnScreenTypeType.TARIFKLASSE))
            ?.SelectedItemAsString ??
            "";

        /// <summary>
        /// Example: class text "1" and price "7.00 €" give "1 7.00 €"; with no class text only the
        /// price is shown.
        /// </summary>
        public string TariffClassPriceString =>
            string.IsNullOrWhiteSpace(TariffClass) ? PriceString : TariffClass + " " + PriceString;

        /// <summary>
        /// Hidden when blank or when it repeats the product name exactly under ordinal comparison,
        /// so the name is not shown twice.
        /// </summary>
        public string Validity => string.IsNullOrWhiteSpace(ValidityString) ||
                                    string.Equals(ValidityString, ProductName, StringComparison.Ordinal)
            ? ""
            : ValidityString;

        public string PriceLevel =>
            ((PriceLevelParameter)CartItem?.ProductItem?.GetParameter(ParamOnScreenTypeType.PREISSTUFE))
            ?.SelectedItemAsString ??
            "";

        /// <summary>
        /// Both set gives "level / begin"; only one gives that one; neither gives Begin, which may
        /// be "".
        /// </summary>
        public string PriceLevelWithBegin =>
            !string.IsNullOrWhiteSpace(PriceLevel)
                ? string.IsNullOrWhiteSpace(Begin)
                    ? PriceLevel
                    : PriceLevel + " / " + Begin
                : Begin;

        public string Begin
        {
            get => Get<string>();
            set => SetAndNotifyMany(value, nameof(PriceLevelWithBegin));
        }

        /// <summary>
        /// One "first last" name per line, skipping passengers missing either name; "" when there
        /// is no person parameter.
        /// </summary>
        public string Passenger =>
            string.Join("\n",
                ((PassengerParameter)CartItem?.ProductItem?.GetParameter(ParamOnScreenTypeType.PERSON))?.Passengers
                ?.Where(p => p.FirstName != null && p.LastName != null)
                .Select(p => p.FirstName + " " + p.LastName) ?? Array.Empty<string>());

        public string Birthdate =>
            ((BirthDateParameter)CartItem?.ProductItem?.GetParameter(ParamOnScreenTypeType.GEBURTSDATUM))
            ?.SelectedItemAsString ??
            "";

        public string Identification =>
            ((IdentificationParameter)CartItem?.ProductItem?.GetParameter(ParamOnScreenTypeType.PERSONENIDENTIFIKATION))
            ?.SelectedItemAsString ??
            "";

        public string Gattung =>
            ((GattungsParameter)CartItem?.ProductItem?.GetParameter(ParamOnScreenTypeType.GATTUNG))
            ?.SelectedItemAsString ??
            "";

        public string ServiceClass =>
            ((ServiceClassParameter)CartItem?.ProductItem?.GetParameter(ParamOnScreenTypeType.SERVICEKLASSE))
            ?.SelectedItemAsString ??
            "";

        public string Reduction =>
            ((ReductionParameter)CartItem?.ProductItem?.GetParameter(ParamOnScreenTypeType.ERMAESSIGUNG))
            ?.SelectedItemAsString ??
            "";

        public string Returndate =>
            ((ReturnDateParameter)CartItem?.ProductItem?.GetParameter(ParamOnScreenTypeType.RUECKFAHRDATUM))
            ?.SelectedItemAsString ??
            "";

        public string TicketHolder =>
            ((TicketHolderParameter)CartItem?.ProductItem?.GetParameter(ParamOnScreenTypeType.AUSWEISINHABER))
            ?.SelectedItemAsString ??
            "";

        /// <summary>
        /// The copy gets only the cart item, web-API products and Amount; colors revert to
        /// defaults. The AmountChanged raised in the initializer has no subscribers yet.
        /// </summary>
        public static SingleTicketModel CreateCopy(ICoreApp coreApp, SingleTicketModel origin) =>
            new SingleTicketModel(coreApp, origin.CartItem, origin.WebApiProducts)
            {
                Amount = origin.Amount
            };

        public ButtonColorsModel TicketPlusColors { get; set; }
        public ButtonColorsModel TicketMinusColors { get; set; }

        /// <summary>
        /// Replacing Colors raises no notification, so the color properties below are only reread
        /// when a view asks again.
        /// </summary>
        public SingleTicketColorsModel Colors { get; set; }

        public IColor TicketInfoIconColor => Colors.TicketInfoIconColor;
        public IColor TicketDeleteIconColor => Colors.TicketDeleteIconColor;
        public IColor BackgroundColor => Colors.BackgroundColor;
        public IColor HeaderLabelColor => Colors.HeaderLabelColor;
        public IColor StartPointLabelColor => Colors.StartPointLabelColor;
        public IColor ValidityLabelColor => Colors.ValidityLabelColor;
        public IColor PriceLevelLabelColor => Colors.PriceLevelLabelColor;
        public IColor TariffClassAndPriceLabelColor => Colors.TariffClassAndPriceLabelColor;
    }
}
