/*
 * Presents one wallet ticket to the UI as a bindable model. The constructor resolves services
 * through the app, keeps the wallet item's barcode and update date, and calls Setup, which derives
 * the display strings, images and visibilities from the item's layout data and picks the starting
 * TicketState. A caller then calls Update repeatedly: each call reads server time, refreshes the
 * short validity timer, advances PercentElapsed and moves the state between FutureTicket,
 * PreActive and Active, while the PercentElapsed setter moves it to ExpiredButVisible and Expired.
 * UpdateValidity applies a later refund or cancellation, and the commands flip the card, open the
 * info dialog or show the barcode fullscreen.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Common.BarcodeImplemantation;
using Ralranor.App.Common.Models;
using Ralranor.App.Common.Theme;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.BaseClasses;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Extensions;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Module.Ticketing.Contracts;
using Ralranor.App.Module.Ticketing.Contracts.Status;
using Ralranor.App.Module.TicketingApp;
using Ralranor.App.Module.TicketingApp.ProductService;
using Ralranor.App.Module.VasWebApi.Contracts;
using static Ralranor.App.UITest.Shared.UITestAutomation;
using static System.String;
using Id = Ralranor.App.UITest.Shared.UITestAutomation.Id;
using TicketingClientText = Ralranor.App.Module.Ticketing.Text;

namespace Ralranor.App.Common.Wallet
{
    /// <summary>
    /// Most text properties are computed on read from WalletItem.LayoutData and localized
    /// resources, so they reflect the item as it is when the view binds. The time-dependent ones
    /// (dates, state, progress) live in the MonitoredObject Get/Set store and raise change
    /// notifications.
    /// </summary>
    public class TicketItemModel : MonitoredObject
    {
        /// <summary>
        /// Length in minutes of the window after CreatedOn during which Update shows a running
        /// mm:ss timer. After it, the timer is either cleared or frozen at this value.
        /// </summary>
        private const int MaximumMinutesValidDateTimer = 2;
        private const string UpdatedOnStringFormat = "dd.MM.yyyy HH:mm";
        /// <summary>
        /// Index 0 is formatted with the standard "N" specifier, so it gets group separators and
        /// two decimals in the current culture. The non-breaking space keeps the amount and the
        /// currency together on one line, e.g. 1250 cents gives 12.50 and the currency.
        /// </summary>
        private const string NonBreakingSpaceFormat = "{0:N}\u00A0{1}";

        /// <summary>
        /// ValidTo minus ValidFrom, taken in Setup after any return-date extension of ValidTo.
        /// Update divides elapsed seconds by it to get PercentElapsed.
        /// </summary>
        private TimeSpan _validTime;
        /// <summary>
        /// Starts as WalletItem.DateUpdated and is replaced by UpdateValidity; it is the only input
        /// of UpdatedOnString.
        /// </summary>
        private DateTime _lastUpdateDate;
        /// <summary>
        /// Lead time before ValidFrom, in seconds, taken from the helper. When it is zero or less,
        /// tickets never enter the PreActive state.
        /// </summary>
        private int _timeOffsetInSeconds;

        /// <summary>
        /// The services are fetched after _coreApp is assigned because GetService goes through
        /// _coreApp. Setup runs last because it reads WalletItem, Colors and every service field.
        /// </summary>
        public TicketItemModel(ICoreApp coreApp, WalletItem walletItem, DateTime validFrom, DateTime validTo, TicketItemColorsModel colors = null, TicketItemFontsModel fonts = null)
        {
            _coreApp = coreApp;
            _resourcesCacheService = GetService<IResourcesCacheService>();
            // The registered ITicketingServiceApp instance must also be an ITicketingService, or
            // this cast throws InvalidCastException. Its BackgroundSystemType is read once and
            // later decides whether the non-production watermark shows.
            _backgroundSystemType = ((ITicketingService)GetService<ITicketingServiceApp>()).BackgroundSystemType;
            _timeService = GetService<ITimeService>();
            _ticketItemHelper = GetService<ITicketItemHelper>();

            WalletItem = walletItem;
            // The barcode image is built once from the item passed here. UpdateValidity can hide
            // it later but never replaces it.
            Barcode = new Base64Image(WalletItem.Barcode);
            _lastUpdateDate = WalletItem.DateUpdated;

            // A null argument falls back to a fresh default model. Setup and the state transitions
            // then write InfoColor and progress-bar colors into whichever instance is used, so a
            // shared colors object passed in is changed as well.
            Colors = colors ?? new TicketItemColorsModel();
            Fonts = fonts ?? new TicketItemFontsModel(coreApp, null);
            Setup(validFrom, validTo);
        }

        public TicketItemColorsModel Colors { get; set; }
        public TicketItemFontsModel Fonts { get; set; }

        public string IdentificationInfo { get; private set; }

        public VisibilityState FirstPassengerVisibility { get; private set; } = VisibilityState.Collapsed;

        public VisibilityState SecondPassengerVisibility { get; private set; } = VisibilityState.Collapsed;

        public VisibilityState ThirdPassengerVisibility { get; private set; } = VisibilityState.Collapsed;

        public VisibilityState FourthPassengerVisibility { get; private set; } = VisibilityState.Collapsed;

        public VisibilityState FifthPassengerVisibility { get; private set; } = VisibilityState.Collapsed;

        public string IdentificationValue { get; private set; }

        public string PersonalData { get; private set; }

        public string CompanyName { get; private set; }

        public string ValidDateStringFormat { get; private set; }

        public string StartStationToDestinationStation { get; private set; }

        public VisibilityState StartStationToDestinationStationVisibility { get; private set; }

        public string TravelValidity { get; private set; }

        public bool IsPauschalTicket { get; private set; }

        public VisibilityState ViaVisibility { get; private set; }

        public VisibilityState StartVisibility { get; private set; }

        public VisibilityState DestinationVisibility { get; private set; }

        public VisibilityState PauschalPreisTicketLogoVisibility { get; private set; }

        public VisibilityState PriceLevelVisibility { get; private set; }

        public VisibilityState SpatialValidityVisibility { get; private set; }

        public VisibilityState FirstImageLogoVisibility { get; private set; }

        public VisibilityState SecondImageLogoVisibility { get; private set; }

        public VisibilityState FrontSideVisibility { get => Get<VisibilityState>(); private set => Set(value); }

        /// <summary>
        /// Changes only the update date and, for a refunded or cancelled item, the barcode.
        /// ValidFrom, ValidTo and State stay as they are. The argument's other fields are not
        /// copied, and WalletItem keeps pointing at the original item.
        /// </summary>
        public void UpdateValidity(WalletItem walletItem)
        {
            _lastUpdateDate = walletItem.DateUpdated;
            
            if (walletItem.IsRefunded || walletItem.IsCancelled)
            {
                // Collapsed rather than Hidden matters here: the PreActive and Active transitions
                // in Update only touch BarcodeVisibility when it is not Collapsed, so a refunded
                // or cancelled ticket's barcode stays gone.
                BarcodeVisibility = VisibilityState.Collapsed;
            }

            // UpdatedOnString is computed from _lastUpdateDate and has no setter, so its change
            // must be announced by hand.
            OnPropertyChanged(nameof(UpdatedOnString));
        }

        public ICommand FlipCommand { get; private set; }

        public ICommand OpenBarcodeFullscreenCommand { get; private set; }

        public VisibilityState WaterMarkVisibility
        {
            get => Get<VisibilityState>();
            set => Set(value);
        }

        public string BarcodeHint => GetResString(TicketingClientText.OPEN_BARCODE_FULLSCREEN_HINT);

        public VisibilityState BarcodeVisibility
        {
            get => Get<VisibilityState>();
            set => Set(value);
        }

        public VisibilityState PreActiveStateVisibility
        {
            get => Get<VisibilityState>();
            set => Set(value);
        }

        public VisibilityState FromStringVisibility
        {
            get => Get<VisibilityState>();
            set => Set(value);
        }

        public string NameString { get; private set; }

        public bool IsCurrentTimeVisible { get; private set; }

        public string AdditionalTicketInfoString { get; private set; }

        public string PayMethodString { get; private set; }

        public string ProductNameWithAdditionalData { get; private set; }

        public string TicketValidityDescription => GetResString(TicketingClientText.TICKET_VALIDITY_DESCRIPTION);

        public string InvoiceInfoLabel1String => GetResString(TicketingClientText.TICKET_INVOICE_INFO_LINE1);

        public string InvoiceInfoLabel2String => GetResString(TicketingClientText.TICKET_INVOICE_INFO_LINE2);

        public string InvoiceString => $"{InvoiceInfoLabel1String}\n{InvoiceInfoLabel2String}";

        /// <summary>
        /// ValidDateStringFormat is assigned in Setup before ValidFrom and ValidTo. This string is
        /// first read there, when TravelValidity is built.
        /// </summary>
        public string ValidFromToString => Format(GetResString(TicketingClientText.VALID_FROM_TO_FORMAT),
            ValidFrom.ToString(ValidDateStringFormat), ValidTo.ToString(ValidDateStringFormat));

        public string ReturnValidFromToString => Format(GetResString(TicketingClientText.RETURN_VALID_FROM_TO_FORMAT),
            ReturnValidFrom.ToString(ValidDateStringFormat), ReturnValidTo.ToString(ValidDateStringFormat));

        /// <summary>
        /// IsCurrentTimeVisible is set to true in Setup, so after construction this shows the
        /// CurrentTime last stored by Update.
        /// </summary>
        public string CurrentTimeString => IsCurrentTimeVisible ? CurrentTime.ToString("HH:mm:ss") : Empty;

        public string UpdatedOnString => _lastUpdateDate.ToString(UpdatedOnStringFormat) + " " + GetResString(TicketingClientText.O_CLOCK);

        /// <summary>
        /// Used as the info dialog title in InfoCommand and appended to IdInfoString.
        /// </summary>
        public string Id => _ticketItemHelper.TicketIdPrefix + WalletItem.LayoutData.TicketId;

        public string TicketIdFormat => string.Format(GetResString(TicketingClientText.TICKET_ID_FORMAT), WalletItem.LayoutData.TicketId);

        public string Birthdate { get; private set; }

        public string ValidFromFullString => _ticketItemHelper.GetValidFromString(ValidFrom, WalletItem.LayoutData);

        public string ValidToFullString => _ticketItemHelper.GetValidToString(ValidTo, WalletItem.LayoutData);

        public VisibilityState ValidFromFullStringVisibility => _ticketItemHelper.GetValidFromStringVisibility(WalletItem.LayoutData);

        public VisibilityState ValidToFullStringVisibility => _ticketItemHelper.GetValidToStringVisibility(WalletItem.LayoutData);

        /// <summary>
        /// Both return bounds must be set. Setup assigns them only when the layout data carries
        /// them, so otherwise they hold DateTime.MinValue and the row is collapsed.
        /// </summary>
        public VisibilityState ReturnValidFromToVisibility =>
            ReturnValidFrom != DateTime.MinValue && ReturnValidTo != DateTime.MinValue ? VisibilityState.Visible : VisibilityState.Collapsed;

        public string ReturnDateString => WalletItem.LayoutData.ReturnTravelDate?.ToString("dd.MM.yyyy");

        public string ReturnDateFormatString => GetResString(TicketingClientText.TICKET_RETURN_DATE) + " " + WalletItem.LayoutData.ReturnTravelDate?.ToString("dd.MM.yyyy");

        /// <summary>
        /// Shown only when a return date exists and is not DateTime.MinValue. ReturnDateString and
        /// ReturnDateFormatString produce no date text when the value is null.
        /// </summary>
        public VisibilityState ReturnDateVisibility => WalletItem.LayoutData.ReturnTravelDate.HasValue && WalletItem.LayoutData.ReturnTravelDate != DateTime.MinValue ? VisibilityState.Visible : VisibilityState.Collapsed;

        /// <summary>
        /// These purchase and activation strings are empty when the matching layout date is
        /// missing. They never throw on a null date.
        /// </summary>
        public string ActiveSince => !WalletItem.LayoutData.CreatedOn.HasValue ? "" : Format(GetResString(TicketingClientText.ACTIVE_SINCE),
            WalletItem.LayoutData.CreatedOn.Value.ToString("HH:mm"));

        public string BoughtAtString => !WalletItem.LayoutData.PurchaseDate.HasValue ? "" : Format(GetResString(TicketingClientText.BOUGHT_AT_FORMAT),
            WalletItem.LayoutData.PurchaseDate.Value.ToString("dd.MM.yyyy"));

        public string TicketIssuedDateString => !WalletItem.LayoutData.PurchaseDate.HasValue ? "" : Format(GetResString(TicketingClientText.ISSUED_ON),
            WalletItem.LayoutData.PurchaseDate.Value.ToString("dd.MM.yyyy"), WalletItem.LayoutData.PurchaseDate.Value.ToString("HH:mm"));

        public string FromString => Format(GetResString(FromStringFormatLabel), WalletItem.LayoutData.FirstStopName);

        public string EavCodeString => IsNullOrWhiteSpace(WalletItem.LayoutData.Eav)
            ? Empty
            : Format(GetResString(EavCodeStringFormatText), WalletItem.LayoutData.Eav);

        /// <summary>
        /// Empty whenever PriceString is empty. That covers a missing contract price together with
        /// a zero price or a currency outside the euro spellings.
        /// </summary>
        public string PriceFullString => IsNullOrWhiteSpace(PriceString)
            ? Empty
            : Format(GetResString(TicketingClientText.TICKET_PRICE_FULL_FORMAT_STRING), PriceString);

        /// <summary>
        /// Priority order: a non-empty ContractPrice is returned verbatim. Otherwise Price is taken
        /// as cents and formatted only for the three euro spellings, keeping the currency text the
        /// helper returned, e.g. 1250 with "EUR" gives 12.50 and "EUR". Any other currency, or a
        /// price of zero or less, gives an empty string.
        /// </summary>
        public string PriceString
        {
            get
            {
                if (!IsNullOrWhiteSpace(WalletItem.LayoutData.ContractPrice))
                {
                    return WalletItem.LayoutData.ContractPrice;
                }

                if (WalletItem.LayoutData.Price > 0)
                {
                    var currency = _ticketItemHelper.GetCurrency(WalletItem.LayoutData);
                    var priceString = "";
                    switch (currency)
                    {
                        case "€":
                        case "EURO":
                        case "EUR":
                            priceString = Format(NonBreakingSpaceFormat, ((decimal)WalletItem.LayoutData.Price / 100), currency);
                            break;
                        default:
                            break;
                    }

                    return priceString;
                }

                return "";
            }
        }

        /// <summary>
        /// Follows the same contract-price-first rule as PriceString, but the euro branch always
        /// writes the "€" symbol whichever of the three spellings matched. It also has no Price
        /// &gt; 0 guard, so a zero price with a euro currency still yields 0.00 €.
        /// </summary>
        public string PriceInclusiveVatString
        {
            get
            {
                if (!IsNullOrWhiteSpace(WalletItem.LayoutData.ContractPrice))
                {
                    return Format(GetResString(TicketingClientText.TICKET_PRICE_INCLUSIVE_VAT), WalletItem.LayoutData.ContractPrice);
                }

                var currency = _ticketItemHelper.GetCurrency(WalletItem.LayoutData);
                var priceString = "";
                switch (currency)
                {
                    case "€":
                    case "EURO":
                    case "EUR":
                        var price = Format(NonBreakingSpaceFormat, ((decimal)WalletItem.LayoutData.Price / 100), "€");
                        priceString = Format(GetResString(TicketingClientText.TICKET_PRICE_INCLUSIVE_VAT), price);
                        break;
                    default:
                        break;
                }

                return priceString;
            }
        }

        public string ProportionOfPriceFullString => IsNullOrWhiteSpace(ProportionOfPrice) ? Empty : Format(GetResString(TicketingClientText.TICKET_PROPORTION_OF_PRICE_FORMAT_STRING), ProportionOfPrice);

        /// <summary>
        /// ProportionOfPrice is taken as cents and always shown in euro, e.g. 340 gives 3.40 €.
        /// Zero or negative values give an empty string, which also empties
        /// ProportionOfPriceFullString.
        /// </summary>
        public string ProportionOfPrice
        {
            get
            {
                if (WalletItem.LayoutData.ProportionOfPrice > 0)
                {
                    return Format(NonBreakingSpaceFormat, ((decimal)WalletItem.LayoutData.ProportionOfPrice / 100), "€");
                }

                return Empty;
            }
        }

        /// <summary>
        /// With a price, e.g. a formatted 12.50 €, this is that price, " - " and the tariff level
        /// tag. Without one it is the tag alone.
        /// </summary>
        public string TicketInfoString => IsNullOrWhiteSpace(PriceString)
            ? WalletItem.LayoutData.TariffLevelTag
            : PriceString + " - " + WalletItem.LayoutData.TariffLevelTag;

        public string IdInfoString => TicketInfoString + "\n" + Id;

        public Base64Image Barcode { get; }

        public WalletItem WalletItem { get; }

        public TicketState State { get; private set; }

        public Base64Image AntiForgeryImage { get; private set; }

        public Base64Image MirrorTextImage { get; private set; }

        public VisibilityState AntiForgeryImageVisibility { get; private set; }

        public VisibilityState MirrorTextImageVisibility { get; private set; }

        public VisibilityState InfoImageVisibility { get; set; }

        public IImage NonProductionImage => CommonImageRessource.IMG_WATERMARK;

        public IImage TopGapImage => CommonImageRessource.ICON_TICKET_SHAPE_TOP;

        public IImage BottomGapImage => CommonImageRessource.ICON_TICKET_SHAPE_BOTTOM;

        public IImage InfoImage => CommonImageRessource.ICON_TICKET_3DOTS;

        public IImage TicketSelectImage => CommonImageRessource.ICON_ARROW_RIGHT;

        public IImage FirstLogoImage { get; private set; }

        public IImage SecondLogoImage { get; private set; }

        public IImage ThirdLogoImage { get; private set; }

        public IImage PauschalPreisTicketsLogoImage { get; private set; }

        public IImage PriceLevelImage { get; protected set; }

        public IImage TimeImage => CommonImageRessource.ICON_TIME;

        public string PreActiveStateFirstTextPart => GetResString(TicketingClientText.THIS_TICKET_IS);

        /// <summary>
        /// _preActiveSecondsPassed is refreshed by Update while the ticket is PreActive. It holds
        /// the seconds left until ValidFrom, and Update raises the change for this property each
        /// tick.
        /// </summary>
        public string PreActiveStateMiddleTextPart => Format(GetResString(TicketingClientText.VALID_IN_SECONDS_FORMAT), _preActiveSecondsPassed);

        public string PreActiveStateLastTextPart => GetResString(TicketingClientText.AFTER_THAT_BARCODE_WILL_BE_DISPLAYED);

        public string ValidFromDateString => ValidFrom.ToString(_ticketItemHelper.GetValidFromDateFormat(WalletItem.LayoutData));

        public string ValidFromTimeString => ValidFrom.ToString("HH:mm");

        public string ValidToDateString => ValidTo.ToString("dd.MM.yyyy");

        public string ValidToTimeString => ValidTo.ToString("HH:mm");

        public string ViaLabel => !IsNullOrWhiteSpace(WalletItem.LayoutData.ViaText) ? GetResString(TicketingClientText.VIA) : Empty;

        public VisibilityState BirthDateVisibility { get; private set; }

        public VisibilityState IdentificationValueVisibility { get; private set; }

        public VisibilityState IdentificationInfoVisibility { get; private set; }

        public bool InfoEnabled { get; private set; }

        public ITextResource FromStringFormatLabel => TicketingClientText.TICKET_FROM;

        public ITextResource ValidFromLabel => TicketingClientText.TICKET_VALID_FROM;

        public ITextResource ValidToLabel => TicketingClientText.TICKET_VALID_TO;

        public ITextResource UpdatedOnLabel => TicketingClientText.TICKET_UPDATED_ON;

        public ITextResource ReturnDateLabel => TicketingClientText.TICKET_RETURN_DATE;

        public ITextResource StartLabel => TicketingClientText.START;

        public ITextResource DestinationLabel => TicketingClientText.DESTINATION;

        public ITextResource FromLabel => TicketingClientText.FROM;

        public ITextResource ToLabel => TicketingClientText.TO;

        public ITextResource EavCodeStringFormatText => TicketingClientText.TICKET_EAV_CODE;

        public ITextResource PriceLevelLabel => TicketingClientText.PRICE_LEVEL_PRELABEL;

        public ITextResource ConnectionMobilityLabel => TicketingClientText.CONNECTION_MOBILITY;

        public string PriceLevel { get; private set; }

        public string SpatialValidityText { get; private set; }

        public ICommand InfoCommand { get; private set; }

        public ITextResource InfoImageHint => TicketingClientText.SHOW_TICKET_OPTIONS_HINT;

        /// <summary>
        /// A layout Vat of 0 falls back to 700. VatText divides by 100 in integer arithmetic, so
        /// 700 shows 7 and 1950 shows 19, dropping the fraction.
        /// </summary>
        private int Vat
        {
            get
            {
                return WalletItem.LayoutData.Vat != 0 ? WalletItem.LayoutData.Vat : 700;
            }
        }

        public string VatText => Format(GetResString(TicketingClientText.VAT_FORMAT), Vat/100);

        /// <summary>
        /// Update always stores a value clamped to 0..1, so reaching 1 means the whole
        /// ValidFrom–ValidTo span has passed by the server clock. The expiry checks below run only
        /// then, so a ticket whose progress is still below 1 never expires here.
        /// </summary>
        public float PercentElapsed
        {
            get { return Get<float>(); }
            private set
            {
                Set(value);
                
                if (value >= 1f)
                {
                    var now = _timeService.CurrentServerTime;

                    // The time is compared again because reaching 1 only says elapsed time covers
                    // the span. Only an Active ticket moves to ExpiredButVisible; the progress bar
                    // is recolored and one notification for Colors lets the bar repaint.
                    if (now > ValidTo && State == TicketState.Active)
                    {
                        State = TicketState.ExpiredButVisible;

                        Colors.ProgressBarForegroundColorStart = CommonColor.TicketProgressBarInvalidStartForeground;
                        Colors.ProgressBarForegroundColorEnd = CommonColor.TicketProgressBarInvalidEndForeground;

                        OnManyPropertiesChanged(nameof(Colors));
                    }

                    // ValidToMax is checked independently of the block above. One call can
                    // therefore go straight from Active, through ExpiredButVisible, to Expired
                    // with the barcode hidden once the maximum validity has passed.
                    if (now > WalletItem.ValidToMax)
                    {
                        BarcodeVisibility = VisibilityState.Hidden;
                        State = TicketState.Expired;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the text before the first space, e.g. "Zone A" gives "Zone", or the whole level
        /// when it has no space. A null PriceLevel gives "".
        /// </summary>
        public string PriceLevelFirstWord
        {
            get
            {
                var words = PriceLevel?.Split(' ');

                return words == null
                    ? ""
                    : (words.Length == 0
                        ? PriceLevel
                        : words[0]);
            }
        }

        /// <summary>
        /// Set to true at the start of every Update call and to false by StopUpdate. Nothing else
        /// here reads it.
        /// </summary>
        public bool Updating
        {
            get { return Get<bool>(); }
            set { Set(value); }
        }

        /// <summary>
        /// Setting ValidFrom also announces ValidFromFullString, whose text comes from the helper
        /// for these dates. The same pairing is used for ValidTo and the return bounds.
        /// </summary>
        public DateTime ValidFrom
        {
            get { return Get<DateTime>(); }
            private set { SetAndNotifyMany(value, nameof(ValidFrom), nameof(ValidFromFullString)); }
        }

        public string ValidSinceString
        {
            get { return Get<string>(); }
            set { Set(value); }
        }

        public string ValidDateString
        {
            get { return Get<string>(); }
            set { Set(value); }
        }

        /// <summary>
        /// ValidTo has a public setter, but _validTime is taken only once in Setup. A later
        /// assignment moves the displayed date without changing how fast PercentElapsed grows.
        /// </summary>
        public DateTime ValidTo
        {
            get { return Get<DateTime>(); }
            set { SetAndNotifyMany(value, nameof(ValidTo), nameof(ValidToFullString)); }
        }

        public DateTime ReturnValidFrom
        {
            get { return Get<DateTime>(); }
            private set { SetAndNotifyMany(value, nameof(ReturnValidFrom), nameof(ReturnValidFromToString)); }
        }

        public DateTime ReturnValidTo
        {
            get { return Get<DateTime>(); }
            private set { SetAndNotifyMany(value, nameof(ReturnValidTo), nameof(ReturnValidFromToString)); }
        }

        public DateTime CurrentTime
        {
            get { return Get<DateTime>(); }
            set { SetAndNotifyMany(value, nameof(CurrentTime), nameof(CurrentTimeString)); }
        }

        public bool ValidDateBlinkAnimation { get; private set; }

        public string FirstPassenger { get; private set; }

        public string SecondPassenger { get; private set; }

        public string ThirdPassenger { get; private set; }

        public string FourthPassenger { get; private set; }

        public string FifthPassenger { get; private set; }

        public string TestAutomationId { get; set; }

        public string OrderNumberString =>
            string.Format(GetResString(TicketingClientText.ORDER_NUMBER_FORMAT), WalletItem.OrderNumber);

        public string ClassString => IsNullOrWhiteSpace(WalletItem.LayoutData.Class)
            ? Empty
            : string.Format(GetResString(TicketingClientText.CLASS_FORMAT), WalletItem.LayoutData.Class);

        /// <summary>
        /// All localized text goes through the resources cache service fetched in the constructor.
        /// </summary>
        private string GetResString(ITextResource resEnum)
        {
            return _resourcesCacheService.GetResString(resEnum);
        }

        /// <summary>
        /// Order matters in this method: ValidDateStringFormat must be set before TravelValidity
        /// reads ValidFromToString, ValidTo must be final before _validTime is taken, and State
        /// must be decided before the barcode, pre-active panel and info button visibilities that
        /// depend on it.
        /// </summary>
        private void Setup(DateTime validFrom, DateTime validTo)
        {
            // CombinedText takes precedence over AntiForgeryText; only one of them becomes the
            // anti-forgery image, and with neither the image stays null and is collapsed.
            if (!IsNullOrWhiteSpace(WalletItem.LayoutData.CombinedText))
            {
                AntiForgeryImage = new Base64Image(WalletItem.LayoutData.CombinedText);
            }
            else if (!IsNullOrWhiteSpace(WalletItem.LayoutData.AntiForgeryText))
            {
                AntiForgeryImage = new Base64Image(WalletItem.LayoutData.AntiForgeryText);
            }

            AntiForgeryImageVisibility = AntiForgeryImage == null ? VisibilityState.Collapsed : VisibilityState.Visible;

            if (!IsNullOrWhiteSpace(WalletItem.LayoutData.MirrorText))
            {
                MirrorTextImage = new Base64Image(WalletItem.LayoutData.MirrorText);
            }

            MirrorTextImageVisibility = MirrorTextImage == null ? VisibilityState.Collapsed : VisibilityState.Visible;

            IsCurrentTimeVisible = true;

            PriceLevel = _ticketItemHelper.GetPriceLevelText(WalletItem.LayoutData);
            PriceLevelImage = _ticketItemHelper.GetPriceLevelImage(WalletItem.LayoutData);
            PriceLevelVisibility = _ticketItemHelper.PriceLevelIsVisible(WalletItem);

            SpatialValidityText = _ticketItemHelper.GetSpatialValidityText(WalletItem.LayoutData);
            SpatialValidityVisibility = _ticketItemHelper.SpatialValidityTextIsVisible(WalletItem.LayoutData);

            NameString = _ticketItemHelper.GetNameString(WalletItem.LayoutData);

            FirstLogoImage = _ticketItemHelper.GetFirstLogoImage(WalletItem);
            SecondLogoImage = _ticketItemHelper.GetSecondLogoImage(WalletItem);
            ThirdLogoImage = _ticketItemHelper.GetThirdLogoImage(WalletItem);
            SecondImageLogoVisibility = SecondLogoImage == null ? VisibilityState.Collapsed : VisibilityState.Visible;
            FirstImageLogoVisibility = FirstLogoImage == null ? VisibilityState.Collapsed : VisibilityState.Visible;
            PauschalPreisTicketsLogoImage = _ticketItemHelper.GetPauschalTicketLogo(WalletItem);

            ViaVisibility = _ticketItemHelper.ViaIsVisible(WalletItem);

            StartVisibility = _ticketItemHelper.StartIsVisible(WalletItem);
            DestinationVisibility = _ticketItemHelper.DestinationIsVisible(WalletItem);

            IsPauschalTicket = _ticketItemHelper.IsPauschalTicket(WalletItem.LayoutData);
            PersonalData = _ticketItemHelper.GetPersonalData(WalletItem.LayoutData);

            BirthDateVisibility = _ticketItemHelper.BirthDateIsVisible(WalletItem);
            IdentificationValueVisibility = _ticketItemHelper.TicketIdentificationIsVisible(WalletItem);
            IdentificationValue = _ticketItemHelper.GetTicketIdentification(WalletItem);
            IdentificationInfo = _ticketItemHelper.GetTicketIdentificationInfo(WalletItem);
            IdentificationInfoVisibility = _ticketItemHelper.TicketIdentificationInfoIsVisible(WalletItem);

            PauschalPreisTicketLogoVisibility = _ticketItemHelper.IsPauschalTicket(WalletItem.LayoutData) ? VisibilityState.Visible : VisibilityState.Collapsed;

            CompanyName = _ticketItemHelper.GetCompanyName(WalletItem.LayoutData);
            ValidDateStringFormat = _ticketItemHelper.GetValidDateStringFormat(WalletItem.LayoutData);
            AdditionalTicketInfoString = _ticketItemHelper.GetAdditionalTicketInfo(WalletItem);
            PayMethodString = _ticketItemHelper.GetPayMethod(WalletItem);
            ProductNameWithAdditionalData = _ticketItemHelper.GetProductNameWithAdditionalData(WalletItem);

            StartStationToDestinationStation = _ticketItemHelper.GetConnectionString(WalletItem);
            StartStationToDestinationStationVisibility = IsNullOrWhiteSpace(StartStationToDestinationStation)
                ? VisibilityState.Collapsed
                : VisibilityState.Visible;

            // Read before State is computed below, because it decides whether the ticket can start
            // as PreActive.
            _timeOffsetInSeconds = _ticketItemHelper.GetTimeOffsetInSeconds();

            ValidFrom = validFrom;
            ValidTo = validTo;

            Birthdate = WalletItem.LayoutData.Geburtsdatum.HasValue
                ? Format(GetResString(TicketingClientText.BIRTHDATE), WalletItem.LayoutData.Geburtsdatum.Value.ToString("dd.MM.yyyy"))
                : Empty;

            // With a return travel date but no explicit return window, the outbound validity is
            // stretched to cover the return. For example, ValidTo on the 12th with a return date
            // on the 14th moves ValidTo to the 14th. A ValidTo already later is kept.
            if (WalletItem.LayoutData.ReturnTravelDate.HasValue)
            {
                if (WalletItem.LayoutData.ReturnValidFrom.HasValue == false &&
                    WalletItem.LayoutData.ReturnValidTo.HasValue == false)
                {
                    if (ValidTo < WalletItem.LayoutData.ReturnTravelDate.Value)
                    {
                        ValidTo = WalletItem.LayoutData.ReturnTravelDate.Value;
                    }
                }
            }

            if (WalletItem.LayoutData.ReturnValidFrom.HasValue)
            {
                ReturnValidFrom = WalletItem.LayoutData.ReturnValidFrom.Value;
            }

            if (WalletItem.LayoutData.ReturnValidTo.HasValue)
            {
                ReturnValidTo = WalletItem.LayoutData.ReturnValidTo.Value;
            }

            // Taken after the possible extension above, so the progress bar spans the stretched
            // window.
            _validTime = ValidTo - ValidFrom;
            TravelValidity = Format(GetResString(TicketingClientText.TICKET_TRAVEL_VALIDITY_FORMAT), ValidFromToString);

            FrontSideVisibility = VisibilityState.Visible;
            // Each execution toggles the front side between Visible and Collapsed, so two flips
            // return to the front.
            FlipCommand = new ActionCommand(() =>
            {
                FrontSideVisibility = FrontSideVisibility == VisibilityState.Visible ? VisibilityState.Collapsed : VisibilityState.Visible;
            });

            TestAutomationId = (string)new Id("TicketItem_" + WalletItem.ExternalTicketId);

            // With an offset of 30 s: ValidFrom 20 s ahead gives PreActive, 60 s ahead gives
            // FutureTicket. A ValidFrom already in the past gives a negative difference, which is
            // also below the offset, so such a ticket starts PreActive and the first Update turns
            // it Active. With no offset, a past ValidFrom gives Active.
            State = _timeOffsetInSeconds > 0 && (ValidFrom - _timeService.CurrentServerTime).TotalSeconds < _timeOffsetInSeconds
                ? TicketState.PreActive
                : ValidFrom > _timeService.CurrentServerTime
                    ? TicketState.FutureTicket
                    : TicketState.Active;

            WaterMarkVisibility = _backgroundSystemType != BackgroundSystemType.Production ? VisibilityState.Visible : VisibilityState.Collapsed;
            FromStringVisibility = IsNullOrWhiteSpace(WalletItem.LayoutData.FirstStopName) ? VisibilityState.Collapsed : VisibilityState.Visible;
            // A PreActive ticket keeps its barcode Hidden and its info button disabled and grey
            // until Update moves it to Active.
            BarcodeVisibility = State == TicketState.PreActive ? VisibilityState.Hidden : VisibilityState.Visible;
            PreActiveStateVisibility = State == TicketState.PreActive ? VisibilityState.Visible : VisibilityState.Collapsed;
            InfoEnabled = State != TicketState.PreActive;
            Colors.InfoColor = State == TicketState.PreActive ? CommonColor.SingleTicketInfoImageDisabled : CommonColor.SingleTicketInfoImage;

            // The command is tied to whatever view model is on top of the presenter when Setup
            // runs. If that is not a ViewModel, null is passed. The dialog view model is fetched
            // on each execution and receives this item and its Id as title.
            InfoCommand = new AsyncCommand(GetService<IPresenter>().TopPresentation?.ViewModel as ViewModel, async () =>
            {
                var vm = GetService<ITicketInfoDialogViewModel>();
                vm.Title = Id;
                vm.TicketItem = this;

                var presenter = GetService<IPresenter>();
                await presenter.PresentDialogAsync(vm);
            });

            // Does nothing while PreActive or for items not bought in the ticket shop. Otherwise
            // the command parameters are handed on to choose how the barcode dialog is presented.
            OpenBarcodeFullscreenCommand = new AsyncCommand(async parameters =>
            {
                if (State != TicketState.PreActive)
                {
                    if (WalletItem.BoughtInSystem != null && WalletItem.BoughtInSystem == TargetSystem.TicketShop)
                    {
                        await OpenBarcodeImage(parameters);
                    }
                }
            });

            // Passengers are listed only when traveller 1 has both a given and a family name.
            // Travellers 2 to 5 are then checked one by one, so a traveller 3 with both names
            // still shows when traveller 2 has none.
            if (!IsNullOrWhiteSpace(WalletItem.LayoutData.Traveller1GivenName) &&
                !IsNullOrWhiteSpace(WalletItem.LayoutData.Traveller1FamilyName))
            {
                var format = GetResString(TicketingClientText.PASSENGER_FORMAT);
                // Each line is numbered by traveller slot, e.g. "1: " and the names, placed into
                // the localized passenger format.
                FirstPassenger = Format(format, "1: " + WalletItem.LayoutData.Traveller1GivenName + " " + WalletItem.LayoutData.Traveller1FamilyName);
                FirstPassengerVisibility = VisibilityState.Visible;

                if (!IsNullOrWhiteSpace(WalletItem.LayoutData.Traveller2GivenName) &&
                    !IsNullOrWhiteSpace(WalletItem.LayoutData.Traveller2FamilyName))
                {
                    SecondPassenger = Format(format, "2: " + WalletItem.LayoutData.Traveller2GivenName + " " + WalletItem.LayoutData.Traveller2FamilyName);
                    SecondPassengerVisibility = VisibilityState.Visible;
                }

                if (!IsNullOrWhiteSpace(WalletItem.LayoutData.Traveller3GivenName) &&
                    !IsNullOrWhiteSpace(WalletItem.LayoutData.Traveller3FamilyName))
                {
                    ThirdPassenger = Format(format, "3: " + WalletItem.LayoutData.Traveller3GivenName + " " + WalletItem.LayoutData.Traveller3FamilyName);
                    ThirdPassengerVisibility = VisibilityState.Visible;
                }

                if (!IsNullOrWhiteSpace(WalletItem.LayoutData.Traveller4GivenName) &&
                    !IsNullOrWhiteSpace(WalletItem.LayoutData.Traveller4FamilyName))
                {
                    FourthPassenger = Format(format, "4: " + WalletItem.LayoutData.Traveller4GivenName + " " + WalletItem.LayoutData.Traveller4FamilyName);
                    FourthPassengerVisibility = VisibilityState.Visible;
                }

                if (!IsNullOrWhiteSpace(WalletItem.LayoutData.Traveller5GivenName) &&
                    !IsNullOrWhiteSpace(WalletItem.LayoutData.Traveller5FamilyName))
                {
                    FifthPassenger = Format(format, "5: " + WalletItem.LayoutData.Traveller5GivenName + " " + WalletItem.LayoutData.Traveller5FamilyName);
                    FifthPassengerVisibility = VisibilityState.Visible;
                }
            }
        }

        /// <summary>
        /// Only clears the Updating flag. State and the stored time stay as the last Update left
        /// them.
        /// </summary>
        public void StopUpdate()
        {
            Updating = false;
        }

        /// <summary>
        /// Meant to be called repeatedly. Each call takes one server-time reading for CurrentTime
        /// and the progress, but the PreActive and FutureTicket checks below read the clock again.
        /// The PreActive check comes before the FutureTicket check, so a ticket promoted in this
        /// call shows its first countdown on the next call.
        /// </summary>
        public void Update()
        {
            Updating = true;

            CurrentTime = _timeService.CurrentServerTime;

            var durationPassed = CurrentTime - ValidFrom;

            if (WalletItem.LayoutData.CreatedOn.HasValue)
            {
                var durationSinceTicketShown = CurrentTime - WalletItem.LayoutData.CreatedOn.Value;

                // A CreatedOn in the future, or equal to now, clears both timer strings in the
                // else branch below.
                if (WalletItem.LayoutData.CreatedOn.Value < CurrentTime)
                {
                    // Inside the window the timer shows elapsed time as mm:ss, e.g. 90 s after
                    // CreatedOn gives "01:30". At exactly 2.0 minutes neither this nor the next
                    // condition holds, so both strings are cleared for that tick.
                    if (durationSinceTicketShown.TotalMinutes < MaximumMinutesValidDateTimer &&
                        durationSinceTicketShown.TotalMinutes >= 0)
                    {
                        ValidDateString = durationSinceTicketShown.ToString("mm\\:ss");

                        ValidSinceString = Format(GetResString(TicketingClientText.TICKET_VALID_SINCE), durationSinceTicketShown.ToString("mm\\:ss"));
                    }
                    else if (durationSinceTicketShown.TotalMinutes > MaximumMinutesValidDateTimer
                             && _ticketItemHelper.ShouldShowValidDateTimerAfterMaximumReached(WalletItem.LayoutData))
                    {
                        // Only the minute part of this DateTime is used, so the result is always
                        // "02:00" whatever today's date is. The blink flag is set and announced by
                        // hand because it has no notifying setter.
                        var dateForFixedTimeFrame = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, MaximumMinutesValidDateTimer, 0);
                        ValidDateString = string.Format("{0:mm}:00", dateForFixedTimeFrame);
                        ValidSinceString = Empty;

                        ValidDateBlinkAnimation = true;
                        OnPropertyChanged(nameof(ValidDateBlinkAnimation));
                    }
                    else
                    {
                        ValidDateString = Empty;
                        ValidSinceString = Empty;
                    }
                }
                else
                {
                    ValidDateString = Empty;
                    ValidSinceString = Empty;
                }

                // Both timer strings are announced explicitly on every call that has a CreatedOn,
                // including when they were cleared.
                OnPropertyChangedExplicit(nameof(ValidSinceString));
                OnPropertyChangedExplicit(nameof(ValidDateString));
            }

            // Elapsed share of the validity span, clamped to 0..1. For example, ValidFrom 10:00
            // and ValidTo 11:00 give _validTime 3600 s, so at 10:30 the value is 0.5 and before
            // 10:00 it stays 0. Assigning it runs the expiry checks in the setter.
            PercentElapsed = (float)Math.Max(0, Math.Min(1, durationPassed.TotalSeconds / _validTime.TotalSeconds));

            // A PreActive ticket counts down the seconds until ValidFrom. Once that reaches zero
            // or less, it becomes Active and the info button is restored, and the barcode too
            // unless it was collapsed by a refund or cancellation.
            if (State == TicketState.PreActive)
            {
                // Convert.ToInt32 rounds half to even, so −12.4 s becomes −12 and shows 12 seconds
                // left. −0.4 rounds to 0, which already counts as reached.
                var secondsDelta = Convert.ToInt32((_timeService.CurrentServerTime - ValidFrom).TotalSeconds);

                if (secondsDelta < 0)
                {
                    _preActiveSecondsPassed = secondsDelta*-1;
                    OnPropertyChanged(nameof(PreActiveStateMiddleTextPart));
                }
                else
                {
                    State = TicketState.Active;
                    PreActiveStateVisibility = VisibilityState.Collapsed;
                    // This leaves a Collapsed barcode alone, so one hidden by UpdateValidity for a
                    // refund or cancellation stays collapsed after activation.
                    if (BarcodeVisibility != VisibilityState.Collapsed)
                    {
                        BarcodeVisibility = VisibilityState.Visible;
                    }
                    InfoEnabled = true;
                    Colors.InfoColor = CommonColor.SingleTicketInfoImage;
                    OnManyPropertiesChanged(nameof(InfoEnabled), nameof(Colors));
                }
            }

            // Moves a future ticket to PreActive once ValidFrom is closer than the offset, e.g.
            // with a 30 s offset when 29 s remain. This is the same rule Setup uses for the
            // starting state.
            if (_timeOffsetInSeconds > 0 && State == TicketState.FutureTicket)
            {
                if ((ValidFrom - _timeService.CurrentServerTime).TotalSeconds < _timeOffsetInSeconds)
                {
                    State = TicketState.PreActive;
                    PreActiveStateVisibility = VisibilityState.Visible;
                    if (BarcodeVisibility != VisibilityState.Collapsed)
                    {
                        BarcodeVisibility = VisibilityState.Hidden;
                    }
                    InfoEnabled = false;
                    Colors.InfoColor = CommonColor.SingleTicketInfoImageDisabled;
                    OnManyPropertiesChanged(nameof(InfoEnabled), nameof(Colors));
                }
            }

            OnManyPropertiesChanged(
                nameof(PercentElapsed),
                nameof(ValidSinceString)
            );
        }

        /// <summary>
        /// Does nothing when the barcode has no image data. Otherwise the first parameter that is
        /// not a TicketItemModel, if any, becomes the dialog background, and the dialog is then
        /// presented window-modal under the name "BarcodeImage".
        /// </summary>
        private async Task OpenBarcodeImage(object[] parameters)
        {
            if (!IsNullOrWhiteSpace(Barcode?.ImageData))
            {
                var secondParameter = parameters.FirstOrDefault(v => v.GetType() != typeof(TicketItemModel));

                var vm = GetService<IBarcodeViewModel>();

                vm.BarcodeData = Barcode;
                // TargetSystem is copied only when BoughtInSystem holds a value. The pattern match
                // skips null and leaves the view model's own default.
                if (WalletItem.BoughtInSystem is TargetSystem targetSystem) vm.TargetSystem = targetSystem;

                if (secondParameter != null)
                {
                    PresentationOption option1 = new PresentationOption(OptionType.WindowModal, true);
                    PresentationOption option2 = new PresentationOption(OptionType.Background, secondParameter);
                    PresentationOption option3 = new PresentationOption(OptionType.Name, "BarcodeImage");
                    IPresentationConfig presentationConfig = new PresentationConfig(new[] { option1, option2, option3 });

                    await GetService<IPresenter>().PresentDialogAsync(vm, presentationConfig);
                }
                else
                {
                    await GetService<IPresenter>().PresentDialogAsync(vm);
                }
            }
        }

        /// <summary>
        /// Set once in the constructor. _coreApp also backs GetService, so it must be set before
        /// any other service field.
        /// </summary>
        private readonly ITimeService _timeService;
        private readonly BackgroundSystemType _backgroundSystemType;
        private readonly ITicketItemHelper _ticketItemHelper;
        private readonly IResourcesCacheService _resourcesCacheService;
        private readonly ICoreApp _coreApp;
        /// <summary>
        /// Seconds left until ValidFrom while PreActive. Written only by Update and read by
        /// PreActiveStateMiddleTextPart.
        /// </summary>
        private int _preActiveSecondsPassed;

        /// <summary>
        /// Resolves services from the app on each call. InfoCommand and OpenBarcodeImage call it
        /// when they run, so they get the registration current at that time.
        /// </summary>
        private T GetService<T>()
        {
            return _coreApp.GetService<T>();
        }
    }
}
