using System;

using Ralranor.App.Core.Contracts.UserInterface.Style;

namespace Ralranor.App.Common.Theme
{
    /// <summary>
    /// Each field in this catalogue is a CommonColor whose Name is exactly its own field
    /// identifier, for example AboutVersionLabel holds the name "AboutVersionLabel". That match is
    /// the convention the whole list keeps, so a field and its string must be renamed together. The
    /// class does not override Equals or GetHashCode, so two instances are equal only if they are
    /// the same reference. A fresh new CommonColor("BackgroundDefault") is therefore not equal to
    /// CommonColor.BackgroundDefault, even though both carry the same Name. Code that needs to
    /// compare keys should compare Name rather than the objects. No initializer refers to another
    /// field, so the position of a field in the list has no effect at runtime, and moving or adding
    /// one changes no other value.
    /// </summary>
    public class CommonColor : IColor
    {
        #region Public Methods

        /// <summary>
        /// Name is the only state of a CommonColor. The setter is private and only the constructor
        /// assigns it, so within this class the value never changes after construction. A null or
        /// empty argument gives a Name that is null or empty. Every instance created in this file
        /// passes a non-empty string literal.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// The constructor is public, so code outside this list can create further keys. Nothing
        /// here prevents two instances from having the same name, and such duplicates are not equal
        /// as objects. The name is stored as given, without trimming, case folding or any other
        /// check.
        /// </summary>
        public CommonColor(string name)
        {
            // A null, empty or whitespace name is accepted here without an exception. Whatever
            // reads Name later receives it unchanged.
            Name = name;
        }

        #endregion

        #region Public Static Properties

        /// <summary>
        /// enthält die Farbe des Schriftzugs für die angezeigte Version auf Infoseite
        /// </summary>
        public static IColor AboutVersionLabel = new CommonColor("AboutVersionLabel");

        /// <summary>
        /// enthält die Farbe des Hintergrunds der Darstellung 'Weitere Zahlungsarten hinzufügen'
        /// </summary>
        public static IColor AddNewPayMethodItemBackground = new CommonColor("AddNewPayMethodItemBackground");

        /// <summary>
        /// enthält die Farbe des Rahmens der Darstellung 'Weitere Zahlungsarten hinzufügen'
        /// </summary>
        public static IColor AddNewPayMethodItemFrame = new CommonColor("AddNewPayMethodItemFrame");

        /// <summary>
        /// enhält die Farbe des Beschriftungstextes der Darstellung 'Weitere Zahlungsarten hinzufügen'
        /// </summary>
        public static IColor AddNewPayMethodItemLabel = new CommonColor("AddNewPayMethodItemLabel");

        /// <summary>
        /// enthält die Farbe des Hintergrunds der Analoguhranzeige
        /// </summary>
        public static IColor AnalogClockBackground = new CommonColor("AnalogClockBackground");

        /// <summary>
        /// enthält die Farbe der Randlinie der AnaloguhrAnzeige
        /// </summary>
        public static IColor AnalogClockBorder = new CommonColor("AnalogClockBorder");

        /// <summary>
        /// enthält die Farbe der ersten zwei Minuten der Analoguhranzeige
        /// </summary>
        public static IColor AnalogClockFirstTwoMinutes = new CommonColor("AnalogClockFirstTwoMinutes");

        /// <summary>
        /// enhält die Farbe des Hourzeigers der Analoguhranzeige
        /// </summary>
        public static IColor AnalogClockHour = new CommonColor("AnalogClockHour");

        /// <summary>
        /// enthält die Farbe des Hourtickers der Analoguhranzeige
        /// </summary>
        public static IColor AnalogClockHourTicker = new CommonColor("AnalogClockHourTicker");

        /// <summary>
        /// enthält die Farbe des Zentralen Kreises der Analoguhranzeige
        /// </summary>
        public static IColor AnalogClockMidCircle = new CommonColor("AnalogClockMidCircle");

        /// <summary>
        /// enthält die Farbe des Minutenzeigers der Analoguhranzeige
        /// </summary>
        public static IColor AnalogClockMinute = new CommonColor("AnalogClockMinute");

        /// <summary>
        /// enthält die Farbe des Minutetickers der Analoguhranzeige
        /// </summary>
        public static IColor AnalogClockMinuteTicker = new CommonColor("AnalogClockMinuteTicker");

        /// <summary>
        /// enthält die Farbe des Sekundentikers der Analoguhranzeige
        /// </summary>
        public static IColor AnalogClockSecondTicker = new CommonColor("AnalogClockSecondTicker");

        /// <summary>
        /// enthält die Akzenten Farbe der App zur Anzeige unter der Android Statusbar
        /// </summary>
        public static IColor AndroidAccent = new CommonColor("AndroidAccent");

        /// <summary>
        /// enthält die Primäre Farbe der App zur Anzeige unter der Android Statusbar
        /// </summary>
        public static IColor AndroidPrimary = new CommonColor("AndroidPrimary");

        /// <summary>
        /// enthält die Primäre dunkle Farbe der App zur Anzeige unter der Android Statusbar
        /// </summary>
        public static IColor AndroidPrimaryDark = new CommonColor("AndroidPrimaryDark");

        /// <summary>
        /// enhält die Farbe des Abbrechen Buttons in der AskPermissionControl
        /// </summary>
        public static IColor AskPermissionCloseButtonContent = new CommonColor("AskPermissionCloseButtonContent");

        /// <summary>
        /// enhält die Farbe des ablehnen Buttons in der AskPermissionControl
        /// </summary>
        public static IColor AskPermissionDenyButtonContent = new CommonColor("AskPermissionDenyButtonContent");

        /// <summary>
        /// enhält die Farbe der Beschreibung der AskPermissionControl
        /// </summary>
        public static IColor AskPermissionDescription = new CommonColor("AskPermissionDescription");

        /// <summary>
        /// enhält die Farbe des Überschrift der AskPermissionControl
        /// </summary>
        public static IColor AskPermissionHeader = new CommonColor("AskPermissionHeader");

        /// <summary>
        /// enthält die Farbe des Hintergrunds der App
        /// </summary>
        public static IColor BackgroundDefault = new CommonColor("BackgroundDefault");

        /// <summary>
        /// enthält die Farbe des Hintergrunds des Ladespinners in der Appsloading PAge
        /// </summary>
        public static IColor BackgroundLoading = new CommonColor("BackgroundLoading");

        /// <summary>
        /// enthält die Farbe des Buttons im In den Tarifkorb Button im Connectionmodel (angeklickt) (Hintergrund)
        /// </summary>
        public static IColor ButtonAddToCartBackground = new CommonColor("ButtonAddToCartBackground");

        /// <summary>
        /// enthält die Farbe des Buttons im In den Tarifkorb Button im Connectionmodel (angeklickt) (Rahmen)
        /// </summary>
        public static IColor ButtonAddToCartBorder = new CommonColor("ButtonAddToCartBorder");

        /// <summary>
        /// enthält die Farbe des Buttons im In den Tarifkorb Button im Connectionmodel (angeklickt) (Inhalt)
        /// </summary>
        public static IColor ButtonAddToCartContent = new CommonColor("ButtonAddToCartContent");

        /// <summary>
        /// enthält die Farbe des Buttons im In den Tarifkorb Button im Connectionmodel (nicht angeklickt) (Hintergrund)
        /// </summary>
        public static IColor ButtonAddToCartDisabledBackground = new CommonColor("ButtonAddToCartDisabledBackground");

        /// <summary>
        /// enthält die Farbe des Buttons im In den Tarifkorb Button im Connectionmodel (nicht angeklickt) (Rahmen)
        /// </summary>
        public static IColor ButtonAddToCartDisabledBorder = new CommonColor("ButtonAddToCartDisabledBorder");

        /// <summary>
        /// enthält die Farbe des Buttons im In den Tarifkorb Button im Connectionmodel (nicht angeklickt) (Inhalt)
        /// </summary>
        public static IColor ButtonAddToCartDisabledContent = new CommonColor("ButtonAddToCartDisabledContent");

        /// <summary>
        /// enthält die Farbe des Buttons im In den Verbindungsmodel (harmonische/re4beliert)(angeklickt) (Hintergrund)
        /// </summary>
        public static IColor ButtonAddToCartRelationalBackground = new CommonColor("ButtonAddToCartRelationalBackground");

        /// <summary>
        /// enthält die Farbe des Buttons im Verbindungsmodelim In den Tarifkorb Button im RelationalConnectionmodel (angeklickt) (Rahmen)
        /// </summary>
        public static IColor ButtonAddToCartRelationalBorder = new CommonColor("ButtonAddToCartRelationalBorder");

        /// <summary>
        /// enthält die Farbe des Buttons im Verbindungsmodel (harmonische/re4beliert)(angeklickt) (Inhalt)
        /// </summary>
        public static IColor ButtonAddToCartRelationalContent = new CommonColor("ButtonAddToCartRelationalContent");

        /// <summary>
        /// enthält die Farbe des Buttons im Verbindungsmodel nicht angeklickt (harmonische/re4beliert)(Hintergrund)
        /// </summary>
        public static IColor ButtonAddToCartRelationalDisabledBackground = new CommonColor("ButtonAddToCartRelationalDisabledBackground");

        /// <summary>
        /// enthält die Farbe des Buttons im Verbindungsmodel nicht angeklickt (harmonische/re4beliert)(Rahmen)
        /// </summary>
        public static IColor ButtonAddToCartRelationalDisabledBorder = new CommonColor("ButtonAddToCartRelationalDisabledBorder");

        /// <summary>
        /// enthält die Farbe des Buttons im Verbindungsmodel nicht angeklickt (harmonische/re4beliert)(Inhalt)
        /// </summary>
        public static IColor ButtonAddToCartRelationalDisabledContent = new CommonColor("ButtonAddToCartRelationalDisabledContent");

        /// <summary>
        /// enthält die Farbe des Jetzt Kaufen Buttons im ConnectionModel (Hintergrund)
        /// </summary>
        public static IColor ButtonBuyActionBackground = new CommonColor("ButtonBuyActionBackground");

        /// <summary>
        /// enthält die Farbe des Jetzt Kaufen Buttons im ConnectionModel (Rahmen)
        /// </summary>
        public static IColor ButtonBuyActionBorder = new CommonColor("ButtonBuyActionBorder");

        /// <summary>
        /// enthält die Farbe des Jetzt Kaufen Buttons im ConnectionModel (Inhalt)
        /// </summary>
        public static IColor ButtonBuyActionContent = new CommonColor("ButtonBuyActionContent");

        /// <summary>
        /// enthält die Farbe des Jetzt Kaufen Buttons im ConnectionModel wenn er nicht klickbar ist (Hintergrund)
        /// </summary>
        public static IColor ButtonBuyActionDisabledBackground = new CommonColor("ButtonBuyActionDisabledBackground");

        /// <summary>
        /// enthält die Farbe des Jetzt Kaufen Buttons im ConnectionModel wenn er nicht klickbar ist (Rahmen)
        /// </summary>
        public static IColor ButtonBuyActionDisabledBorder = new CommonColor("ButtonBuyActionDisabledBorder");

        /// <summary>
        /// enthält die Farbe des Jetzt Kaufen Buttons im ConnectionModel wenn er nicht klickbar ist (Inhalt)
        /// </summary>
        public static IColor ButtonBuyActionDisabledContent = new CommonColor("ButtonBuyActionDisabledContent");

        /// <summary>
        /// enthält die Farbe des abbrechen Buttons (Hintergrund)
        /// </summary>
        public static IColor ButtonCancelBackground = new CommonColor("ButtonCancelBackground");

        /// <summary>
        /// enthält die Farbe des abbrechen Buttons (Rahmen)
        /// </summary>
        public static IColor ButtonCancelBorder = new CommonColor("ButtonCancelBorder");

        /// <summary>
        /// enthält die Farbe des abbrechen Buttons (Inhalt)
        /// </summary>
        public static IColor ButtonCancelContent = new CommonColor("ButtonCancelContent");

        /// <summary>
        /// enthält die Defaultfarbe(weiß) für Buttons
        /// </summary>
        public static IColor ButtonDefaultBackground = new CommonColor("ButtonDefaultBackground");

        /// <summary>
        /// enthält die Defaultfarbe(grau) für Buttons
        /// </summary>
        public static IColor ButtonDefaultBorder = new CommonColor("ButtonDefaultBorder");

        /// <summary>
        /// enthält die Defaultfarbe der textinfarbe(schwarz) für Buttons
        /// </summary>
        public static IColor ButtonDefaultContent = new CommonColor("ButtonDefaultContent");

        /// <summary>
        /// enthält die Defaultfarbe(weiß im transperenten) für Buttons wenn sie nicht antikbarsind
        /// </summary>
        public static IColor ButtonDefaultDisabledBackground = new CommonColor("ButtonDefaultDisabledBackground");

        /// <summary>
        /// enthält die Defaultfarbe(grau) für Buttons wenn sie nicht antikbarsind
        /// </summary>
        public static IColor ButtonDefaultDisabledBorder = new CommonColor("ButtonDefaultDisabledBorder");

        /// <summary>
        /// enthält die Defaultfarbe der textinfarbe(grau) für Buttons wenn sie nicht antikbarsind
        /// </summary>
        public static IColor ButtonDefaultDisabledContent = new CommonColor("ButtonDefaultDisabledContent");

        /// <summary>
        /// enthält die Farbe des Buttons im Destructive Button (Hintergrund)
        /// </summary>
        public static IColor ButtonDestructiveBackground = new CommonColor("ButtonDestructiveBackground");

        /// <summary>
        /// enthält die Farbe des Buttons im Destructive Button (Rahmen)
        /// </summary>
        public static IColor ButtonDestructiveBorder = new CommonColor("ButtonDestructiveBorder");

        /// <summary>
        /// enthält die Farbe des Buttons im Destructive Button (Inhalt)
        /// </summary>
        public static IColor ButtonDestructiveContent = new CommonColor("ButtonDestructiveContent");

        /// <summary>
        /// enthält die Hintergrundfarbe der Buttoncontrol
        /// </summary>
        public static IColor ButtonItemBackground = new CommonColor("ButtonItemBackground");

        /// <summary>
        /// enthält die Farbe der Detaildarstellung der ItemButton
        /// </summary>
        public static IColor ButtonItemDetail = new CommonColor("ButtonItemDetail");

        /// <summary>
        /// enthält die Farbe der Trennstriche der Itembutton trennstriche
        /// </summary>
        public static IColor ButtonItemDivider = new CommonColor("ButtonItemDivider");

        /// <summary>
        /// enthält die Elevation(Schattendarstellung) der Itembuttons
        /// </summary>
        public static IColor ButtonItemElevation = new CommonColor("ButtonItemElevation");

        /// <summary>
        /// enthält die Farbe des ItmeButtonheader
        /// </summary>
        public static IColor ButtonItemHeader = new CommonColor("ButtonItemHeader");

        /// <summary>
        /// enthält die Farbe des ItmeButtonTitelicons
        /// </summary>
        public static IColor ButtonItemTitleImage = new CommonColor("ButtonItemTitleImage");

        /// <summary>
        /// enthält die Farbe des Login Buttons in der Loginview (harmonische/re4beliert)(Hintergrund)
        /// </summary>
        public static IColor ButtonLoginBackground = new CommonColor("ButtonLoginBackground");

        /// <summary>
        /// enthält die Farbe des Login Buttons in der Loginview (harmonische/re4beliert)(Rahmen)
        /// </summary>
        public static IColor ButtonLoginBorder = new CommonColor("ButtonLoginBorder");

        /// <summary>
        /// enthält die Farbe des Login Buttons in der Loginview (harmonische/re4beliert)(Inhalt)
        /// </summary>
        public static IColor ButtonLoginContent = new CommonColor("ButtonLoginContent");

        /// <summary>
        /// enthält die Farbe des Buttons im Login Daten ändern Button (Hintergrund)
        /// </summary>
        public static IColor ButtonMyAppAccountActionBackground = new CommonColor("ButtonMyAppAccountActionBackground");

        /// <summary>
        /// enthält die Farbe des Buttons im Login Daten ändern Button (Rahmen)
        /// </summary>
        public static IColor ButtonMyAppAccountActionBorder = new CommonColor("ButtonMyAppAccountActionBorder");

        /// <summary>
        /// enthält die Farbe des Buttons im Login Daten ändern Button (Inhalt)
        /// </summary>
        public static IColor ButtonMyAppAccountActionContent = new CommonColor("ButtonMyAppAccountActionContent");

        /// <summary>
        /// enthält die Farbe des Buttons im MyApp Darstellung (Hintergrund)
        /// </summary>
        public static IColor ButtonMyAppActionBackground = new CommonColor("ButtonMyAppActionBackground");

        /// <summary>
        /// enthält die Farbe des Buttons im MyApp Darstellung (Rahmen)
        /// </summary>
        public static IColor ButtonMyAppActionBorder = new CommonColor("ButtonMyAppActionBorder");

        /// <summary>
        /// enthält die Farbe des Buttons im MyApp Darstellung (Inhalt)
        /// </summary>
        public static IColor ButtonMyAppActionContent = new CommonColor("ButtonMyAppActionContent");

        /// <summary>
        /// enthält die Farbe des Plus Minus Button (Hintergrund)
        /// </summary>
        public static IColor ButtonNextPreviousConnectionsBackground = new CommonColor("ButtonNextPreviousConnectionsBackground");

        /// <summary>
        /// enthält die Farbe des Plus Minus Button (Rahmen)
        /// </summary>
        public static IColor ButtonNextPreviousConnectionsBorder = new CommonColor("ButtonNextPreviousConnectionsBorder");

        /// <summary>
        /// enthält die Farbe des Plus Minus Button (Inhalt)
        /// </summary>
        public static IColor ButtonNextPreviousConnectionsContent = new CommonColor("ButtonNextPreviousConnectionsContent");

        /// <summary>
        /// enthält die Farbe des Registrieren Button in der LoginView (harmonische/re4beliert)(Hintergrund)
        /// </summary>
        public static IColor ButtonRegisterBackground = new CommonColor("ButtonRegisterBackground");

        /// <summary>
        /// enthält die Farbe des Registrieren Button in der LoginView (harmonische/re4beliert)(Rahmen)
        /// </summary>
        public static IColor ButtonRegisterBorder = new CommonColor("ButtonRegisterBorder");

        /// <summary>
        /// enthält die Farbe des Registrieren Button in der LoginView (harmonische/re4beliert) (Inhalt)
        /// </summary>
        public static IColor ButtonRegisterContent = new CommonColor("ButtonRegisterContent");

        /// <summary>
        /// enthält die Farbe des Buttons im zweiten ActionsButton (Hintergrund)
        /// </summary>
        public static IColor ButtonSecondActionBackground = new CommonColor("ButtonSecondActionBackground");

        /// <summary>
        /// enthält die Farbe des Buttons im zweiten ActionsButton (Rahmen)
        /// </summary>
        public static IColor ButtonSecondActionBorder = new CommonColor("ButtonSecondActionBorder");

        /// <summary>
        /// enthält die Farbe des Buttons im zweiten ActionsButton (Inhalt)
        /// </summary>
        public static IColor ButtonSecondActionContent = new CommonColor("ButtonSecondActionContent");

        /// <summary>
        /// enthält die Farbe des Buttons im dritten ActionsButton (Hintergrund)
        /// </summary>
        public static IColor ButtonThirdActionBackground = new CommonColor("ButtonThirdActionBackground");

        /// <summary>
        /// enthält die Farbe des Buttons im dritten ActionsButton (Rahmen)
        /// </summary>
        public static IColor ButtonThirdActionBorder = new CommonColor("ButtonThirdActionBorder");

        /// <summary>
        /// enthält die Farbe des InhaltButtons im dritten ActionsButton (Inhalt)
        /// </summary>
        public static IColor ButtonThirdActionContent = new CommonColor("ButtonThirdActionContent");

        /// <summary>
        /// enthält die Farbe des Buttonhintergrundes der Checkoutdefaultsbutton
        /// </summary>
        public static IColor CheckoutDefaultButtonBackground = new CommonColor("CheckoutDefaultButtonBackground");

        /// <summary>
        /// enthält die Farbe des Buttontitles der CheckoutDefaults
        /// </summary>
        public static IColor CheckoutDefaultButtonTitle = new CommonColor("CheckoutDefaultButtonTitle");

        /// <summary>
        /// enthält die Farbe des Labels der CheckOutOverviewDetail
        /// </summary>
        public static IColor CheckOutOverviewDetail = new CommonColor("CheckOutOverviewDetail");

        /// <summary>
        /// enthält die Farbe des Hintergrundes der CheckOutOverviewDetail
        /// </summary>
        public static IColor CheckOutOverviewDetailBackground = new CommonColor("CheckOutOverviewDetailBackground");

        /// <summary>
        /// enthält die Farbe des Hintergrundes der CheckOutReview
        /// </summary>
        public static IColor CheckOutReviewBackground = new CommonColor("CheckOutReviewBackground");

        /// <summary>
        /// enthält die Farbe des Kaufenbutton labels im Checkoutreview
        /// </summary>
        public static IColor CheckOutReviewBuyButtonBottomLabel = new CommonColor("CheckOutReviewBuyButtonBottomLabel");

        /// <summary>
        /// enthält die Farbe des checkoutreviewdetail
        /// </summary>
        public static IColor CheckOutReviewDetail = new CommonColor("CheckOutReviewDetail");

        /// <summary>
        /// enthält die Farbe des divider in der CheckOutReview
        /// </summary>
        public static IColor CheckOutReviewDivider = new CommonColor("CheckOutReviewDivider");

        /// <summary>
        /// enthält die Farbe des CheckOutReviewHeader
        /// </summary>
        public static IColor CheckOutReviewHeader = new CommonColor("CheckOutReviewHeader");

        /// <summary>
        /// enthält die Farbe des CheckOutReviewNameInfo
        /// </summary>
        public static IColor CheckOutReviewNameInfo = new CommonColor("CheckOutReviewNameInfo");

        /// <summary>
        /// enthält die Farbe des Buttons im Checkoutdefaultsbuttonsrelated(Hintergrundfarbe)
        /// </summary>
        public static IColor CheckoutSecondDefaultButtonBackground = new CommonColor("CheckoutSecondDefaultButtonBackground");

        /// <summary>
        /// enthält die Farbe des Checkoutdefaultstitels
        /// </summary>
        public static IColor CheckoutSecondDefaultButtonTitle = new CommonColor("CheckoutSecondDefaultButtonTitle");

        /// <summary>
        /// enthält die Farbe des Hintergrunds eines ClosableListItems
        /// </summary>
        public static IColor ClosableListItemBackground = new CommonColor("ClosableListItemBackground");

        /// <summary>
        /// enthält die Farbe des Label Texts in einer geschlossenen Liste
        /// </summary>
        public static IColor ClosableListItemInfoImageClosed = new CommonColor("ClosableListItemInfoImageClosed");

        /// <summary>
        /// enthält die Farbe des Label Texts in einer geöffneten Liste
        /// </summary>
        public static IColor ClosableListItemInfoImageOpened = new CommonColor("ClosableListItemInfoImageOpened");

        /// <summary>
        /// enthält die Farbe des Text in einer geschlossenen Liste
        /// </summary>
        public static IColor ClosableListItemTextClosed = new CommonColor("ClosableListItemTextClosed");

        /// <summary>
        /// enthält die Farbe des Text in einer geöffneten Liste
        /// </summary>
        public static IColor ClosableListItemTextOpened = new CommonColor("ClosableListItemTextOpened");

        /// <summary>
        /// enthält die Farbe des eines Stylings für das Titelbild in einer geschlossenen Liste
        /// </summary>
        public static IColor ClosableListItemTitleImageClosed = new CommonColor("ClosableListItemTitleImageClosed");

        /// <summary>
        /// enthält die Farbe des eines Stylings für das Titelbild in einer geöffneten Liste
        /// </summary>
        public static IColor ClosableListItemTitleImageOpened = new CommonColor("ClosableListItemTitleImageOpened");

        /// <summary>
        /// enthält die Farbe des Hintergrunds des CommandProgressBackgrounds(Model)
        /// </summary>
        public static IColor CommandProgressBackgroundBlurred = new CommonColor("CommandProgressBackgroundBlurred");

        /// <summary>
        /// enthält die Farbe des AmountOfChanges-Labels im Connectionmodel
        /// </summary>
        public static IColor ConnectionModelAmountOfChanges = new CommonColor("ConnectionModelAmountOfChanges");

        /// <summary>
        /// enthält die Farbe des ArrivalTime-Labels im Connectionmodel
        /// </summary>
        public static IColor ConnectionModelArrivalTime = new CommonColor("ConnectionModelArrivalTime");

        /// <summary>
        /// enthält die Farbe des Backgrounds im Connectionmodel
        /// </summary>
        public static IColor ConnectionModelBackground = new CommonColor("ConnectionModelBackground");

        /// <summary>
        /// enthält die Farbe des BuyButtons im Connectionmodel
        /// </summary>
        public static IColor ConnectionModelBuyTickets = new CommonColor("ConnectionModelBuyTickets");

        /// <summary>
        /// enthält die Farbe des DepartureTime-Labels im Connectionmodel
        /// </summary>
        public static IColor ConnectionModelDepartureTime = new CommonColor("ConnectionModelDepartureTime");

        /// <summary>
        /// enthält die Farbe des Dividers im Connectionmodel
        /// </summary>
        public static IColor ConnectionModelDivider = new CommonColor("ConnectionModelDivider");

        /// <summary>
        /// enthält die Farbe des Duration-Labels im Connectionmodel
        /// </summary>
        public static IColor ConnectionModelDuration = new CommonColor("ConnectionModelDuration");

        /// <summary>
        /// enthält die Farbe des Information-Frames im Connectionmodel
        /// </summary>
        public static IColor ConnectionModelInformation = new CommonColor("ConnectionModelInformation");

        /// <summary>
        /// enthält die Farbe des Ladeframes im Connectionmodel
        /// </summary>
        public static IColor ConnectionModelLoading = new CommonColor("ConnectionModelLoading");

        /// <summary>
        /// enthält die Farbe des Schattens im Connectionmodel
        /// </summary>
        public static IColor ConnectionModelShadow = new CommonColor("ConnectionModelShadow");

        /// <summary>
        /// enthält die Farbe des NoTicketsAvailable-Labels im Connectionmodel
        /// </summary>
        public static IColor ConnectionNoTicketsAvailable = new CommonColor("ConnectionNoTicketsAvailable");

        /// <summary>
        /// enthält die Farbe für den Hintergrund in der Verbindungsverbindungsliste(harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor ConnectionsBackground = new CommonColor("ConnectionsBackground");

        /// <summary>
        /// enthält die Farbe für Dividerlines in der Verbindungsverbindungsliste(harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor ConnectionsDivider = new CommonColor("ConnectionsDivider");

        /// <summary>
        /// enthält die Farbe für die Info in der Verbindungsverbindungsliste(harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor ConnectionsInfoBackground = new CommonColor("ConnectionsInfoBackground");

        /// <summary>
        /// enthält die Farbe für die Sections in der Verbindungsverbindungsliste(harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor ConnectionsSections = new CommonColor("ConnectionsSections");

        /// <summary>
        /// enthält die Farbe für die Text in der Verbindungsverbindungsliste(harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor ConnectionsText = new CommonColor("ConnectionsText");

        /// <summary>
        /// enthält die Farbe für den HintergrundText in der Verbindungsverbindungsliste(harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor ConnectionsTextInfo = new CommonColor("ConnectionsTextInfo");

        /// <summary>
        /// enthält die Farbe für die Image in der Verbindungsverbindungsliste(harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor ConnectionsTypedLocationImage = new CommonColor("ConnectionsTypedLocationImage");

        /// <summary>
        /// enthält die Farbe des TicketsAvailable-Labels im Connectionmodel
        /// </summary>
        public static IColor ConnectionTicketsAvailable = new CommonColor("ConnectionTicketsAvailable");

        /// <summary>
        /// enthät die Farbe des Vorderfarbe des Schriftzug im Normalbestätigungsdialog
        /// </summary>
        public static IColor ContentPrimary = new CommonColor("ContentPrimary");

        /// <summary>
        /// enthät die Farbe des Vorderfarbe des Schriftzug im Normalbestätigungsdialog
        /// </summary>
        public static IColor ContentSecondary = new CommonColor("ContentSecondary");

        /// <summary>
        /// enthät die Farbe des Vorderfarbe des Schriftzug im Normalbestätigungsdialog
        /// </summary>
        public static IColor ContentTertiary = new CommonColor("ContentTertiary");

        /// <summary>
        /// enthält die Farbe des Hintergrunds der Bottomsheet(Orginal)
        /// </summary>
        public static IColor CustomActionSheetBackground = new CommonColor("CustomActionSheetBackground");

        /// <summary>
        /// enthält die Farbe des Hintergrunds der Bottomsheet(Model)
        /// </summary>
        public static IColor CustomActionSheetBackgroundBlurred = new CommonColor("CustomActionSheetBackgroundBlurred");

        /// <summary>
        /// enthält die Farbe des Details in der Bottomsheet
        /// </summary>
        public static IColor CustomActionSheetDetail = new CommonColor("CustomActionSheetDetail");

        /// <summary>
        /// enthält die Farbe des Dividers in der Bottomsheet
        /// </summary>
        public static IColor CustomActionSheetDivider = new CommonColor("CustomActionSheetDivider");

        /// <summary>
        /// enthält die Farbe des Headersin der Bottomsheet
        /// </summary>
        public static IColor CustomActionSheetHeader = new CommonColor("CustomActionSheetHeader");

        /// <summary>
        /// enthät die Farbe des Hintergrund von eine Alert
        /// </summary>
        public static IColor CustomAlertActionBackground = new CommonColor("CustomAlertActionBackground");

        /// <summary>
        /// enthät die Farbe des Inhaltes im Alert
        /// </summary>
        public static IColor CustomAlertActionContent = new CommonColor("CustomAlertActionContent");

        /// <summary>
        /// enthät die Farbe der Devider im Alert
        /// </summary>
        public static IColor CustomAlertActionDivider = new CommonColor("CustomAlertActionDivider");

        /// <summary>
        /// enthät die Farbe des Kundenbenachrichtigunghintergrundes
        /// </summary>
        public static IColor CustomerNotificationBackground = new CommonColor("CustomerNotificationBackground");

        /// <summary>
        /// enthät die Farbe des kundenbenachrichtigungbutton trennstriches
        /// </summary>
        public static IColor CustomerNotificationButtonDivider = new CommonColor("CustomerNotificationButtonDivider");

        /// <summary>
        /// enthät die Farbe des kundenbenachrichtigungbutton hintergrundes die ein Negatives Event beutzen
        /// </summary>
        public static IColor CustomerNotificationButtonNegativeBackground = new CommonColor("CustomerNotificationButtonNegativeBackground");

        /// <summary>
        /// enthät die Farbe des kundenbenachrichtigungbutton inhaltes die ein Negatives Event beutzen
        /// </summary>
        public static IColor CustomerNotificationButtonNegativeContent = new CommonColor("CustomerNotificationButtonNegativeContent");

        /// <summary>
        /// enthät die Farbe des kundenbenachrichtigungbutton hintergrundes die ein Positives Event beutzen
        /// </summary>
        public static IColor CustomerNotificationButtonPositiveBackground = new CommonColor("CustomerNotificationButtonPositiveBackground");

        /// <summary>
        /// enthät die Farbe des kundenbenachrichtigungbutton inhaltes die ein Positives Event beutzen
        /// </summary>
        public static IColor CustomerNotificationButtonPositiveContent = new CommonColor("CustomerNotificationButtonPositiveContent");

        /// <summary>
        /// enthät die Farbe des kundenbenachrichtigungmesseges
        /// </summary>
        public static IColor CustomerNotificationMessage = new CommonColor("CustomerNotificationMessage");

        /// <summary>
        /// enthät die Farbe des kundenbenachrichtigungstitles
        /// </summary>
        public static IColor CustomerNotificationTitle = new CommonColor("CustomerNotificationTitle");

        /// <summary>
        /// enthät die Farbe des Hintergrunds des Datums- und Zeitauswahldialogs
        /// </summary>
        public static IColor DateAndTimePickerBackground = new CommonColor("DateAndTimePickerBackground");

        /// <summary>
        /// enthät die Farbe des Hintergrunds des Datums- und Zeitauswahldialogs (Model)
        /// </summary>
        public static IColor DateAndTimePickerBackgroundBlurred = new CommonColor("DateAndTimePickerBackgroundBlurred");

        /// <summary>
        /// enthät die Farbe des Inhalts des Datums- und Zeitauswahldialogs
        /// </summary>
        public static IColor DateAndTimePickerContent = new CommonColor("DateAndTimePickerContent");

        /// <summary>
        /// enthät die Farbe des Titels im DayOfWeekMultipleChoiceItem
        /// </summary>
        public static IColor DayOfWeekMultipleChoiceItemTitle = new CommonColor("DayOfWeekMultipleChoiceItemTitle");

        /// <summary>
        /// enthält die Farbe des DescriptionMenuItem Frame
        /// </summary>
        public static IColor DescriptionMenuItemBackground = new CommonColor("DescriptionMenuItemBackground");

        /// <summary>
        /// enthält die Farbe des Bottom Subtitel Text im Descriptionmenu Item
        /// </summary>
        public static IColor DescriptionMenuItemSubtitle = new CommonColor("DescriptionMenuItemSubtitle");

        /// <summary>
        /// enthält die Farbe des Titels im Descriptionmenu Item
        /// </summary>
        public static IColor DescriptionMenuItemTitle = new CommonColor("DescriptionMenuItemTitle");

        /// <summary>
        /// enthät die Farbe des Dialogtemplate
        /// </summary>
        public static IColor DialogTemplateBackground = new CommonColor("DialogTemplateBackground");

        /// <summary>
        /// enthät die Farbe des Dialogtemplate(Model)
        /// </summary>
        public static IColor DialogTemplateBackgroundBlurred = new CommonColor("DialogTemplateBackgroundBlurred");

        /// <summary>
        /// enthät die Farbe des Hintergrundes Texts im Dialogtemplate
        /// </summary>
        public static IColor DialogTemplateDetail = new CommonColor("DialogTemplateDetail");

        /// <summary>
        /// enthät die Farbe des Hintergrundes der Linien im Dialogtemplate
        /// </summary>
        public static IColor DialogTemplateDivider = new CommonColor("DialogTemplateDivider");

        /// <summary>
        /// enthät die Farbe des Headertexts im Dialogtemplate
        /// </summary>
        public static IColor DialogTemplateHeader = new CommonColor("DialogTemplateHeader");

        /// <summary>
        /// enthät die Farbe des Hintergrundes der Labels im Dialogtemplate
        /// </summary>
        public static IColor DialogTemplateLabelsBackground = new CommonColor("DialogTemplateLabelsBackground");

        /// <summary>
        /// enthät die Farbe der Placeholder im Dialogtemplate
        /// </summary>
        public static IColor DialogTemplatePlaceholderBackground = new CommonColor("DialogTemplatePlaceholderBackground");

        /// <summary>
        /// enthät die Farbe des Hintergrunds im DropDownItem
        /// </summary>
        public static IColor DropDownItemBackground = new CommonColor("DropDownItemBackground");

        /// <summary>
        /// enthät die Farbe der Schriftesonstiger Art im DropDownItem
        /// </summary>
        public static IColor DropDownItemText = new CommonColor("DropDownItemText");

        /// <summary>
        /// enhält die Farbe des Hintergrunds der Activity Verbindungsdetails(harmonische/relationierte)
        /// </summary>
        public static IColor EnquiryConnectionDetailBackground = new CommonColor("EnquiryConnectionDetailBackground");

        /// <summary>
        /// enhält die Farbe der Trennstreifen in der Activity Verbindungsdetails(harmonische/relationierte)
        /// </summary>
        public static IColor EnquiryConnectionDetailDivider = new CommonColor("EnquiryConnectionDetailDivider");

        /// <summary>
        /// enhält die Farbe des Toggles in der Activity Verbindungsdetails(harmonische/relationierte)
        /// </summary>
        public static IColor EnquiryConnectionDetailIndicatorImage = new CommonColor("EnquiryConnectionDetailIndicatorImage");

        /// <summary>
        /// enhält die Farbe des Labels in der Activity Verbindungsdetails(harmonische/relationierte)
        /// </summary>
        public static IColor EnquiryConnectionDetailLabels = new CommonColor("EnquiryConnectionDetailLabels");

        /// <summary>
        /// enhält die Farbe des Symbolbild der Verkehrsmöglichkeit in der Activity Verbindungsdetails(harmonische/relationierte)
        /// </summary>
        public static IColor EnquiryConnectionDetailModeOfTransportImage = new CommonColor("EnquiryConnectionDetailModeOfTransportImage");

        /// <summary>
        /// enthält die Farbe des Schattens der Activity Verbindungsdetails(harmonische/relationierte)
        /// </summary>
        public static IColor EnquiryConnectionDetailShadow = new CommonColor("EnquiryConnectionDetailShadow");

        /// <summary>
        /// enthält die Farbe des EnquiryVerbindungsansicht (harmonische/rele4_179_beliert)
        /// </summary>
        public static IColor EnquiryConnectionsSectionModelBackground = new CommonColor("EnquiryConnectionsSectionModelBackground");

        /// <summary>
        /// enthält die Farbe Verbindungslinie von EnquiryVerbindungsansicht (harmonische/rele4_179_beliert)
        /// </summary>
        public static IColor EnquiryConnectionsSectionModelLine = new CommonColor("EnquiryConnectionsSectionModelLine");

        /// <summary>
        /// enthält die Farbe des EnquiryVerkehrsansicht (harmonische/rele4_179_beliert)
        /// </summary>
        public static IColor EnquiryConnectionsSectionModelModeOfTransportImage = new CommonColor("EnquiryConnectionsSectionModelModeOfTransportImage");

        /// <summary>
        /// enthält die Farbe der Verkehrslinie von EnquiryVerkehrsansicht (harmonische/rele4_179_beliert)
        /// </summary>
        public static IColor EnquiryConnectionsSectionModelModeOfTransportIndicator = new CommonColor("EnquiryConnectionsSectionModelModeOfTransportIndicator");

        /// <summary>
        /// enhält die Farbe der Verkehrslabel von EnquiryVerkehrsansicht (harmonische/rele4_179_beliert)
        /// </summary>
        public static IColor EnquiryConnectionsSectionModelModeOfTransportLabel = new CommonColor("EnquiryConnectionsSectionModelModeOfTransportLabel");

        /// <summary>
        /// enhält die Farbe der TravelpointLine von EnquiryVerbindungsansicht (harmonische/rele4_179_beliert)
        /// </summary>
        public static IColor EnquiryConnectionsSectionModelTravelPointLine = new CommonColor("EnquiryConnectionsSectionModelTravelPointLine");

        /// <summary>
        /// enhält die Farbe der TravelpointTime von EnquiryVerbindungsansicht (harmonische/rele4_179_beliert)
        /// </summary>
        public static IColor EnquiryConnectionsSectionModelTravelPointTime = new CommonColor("EnquiryConnectionsSectionModelTravelPointTime");

        /// <summary>
        /// enhält die Farbe der TravelpointTrack von EnquiryVerbindungsansicht (harmonische/rele4_179_beliert)
        /// </summary>
        public static IColor EnquiryConnectionsSectionModelTravelPointTrack = new CommonColor("EnquiryConnectionsSectionModelTravelPointTrack");

        /// <summary>
        /// enhält die Farbe der EnquiryConnectionsSectionModelTravelPoint (harmonische/rele4_179_beliert)
        /// </summary>
        public static IColor EnquiryConnectionsSectionModelTravelPointTravelPoint = new CommonColor("EnquiryConnectionsSectionModelTravelPointTravelPoint");

        /// <summary>
        /// enthält die Farbe des aktiven Favoriten
        /// </summary>
        public static IColor EnquiryFavouriteImageActive = new CommonColor("EnquiryFavouriteImageActive");

        /// <summary>
        /// enthält die Farbe des inaktiven Favoriten
        /// </summary>
        public static IColor EnquiryFavouriteImageInactive = new CommonColor("EnquiryFavouriteImageInactive");

        /// <summary>
        /// enthält die Farbe es EnquiryFilterAndTimeBackground
        /// </summary>
        public static IColor EnquiryFilterAndTimeBackground = new CommonColor("EnquiryFilterAndTimeBackground");

        /// <summary>
        /// enhält die Farbe des LastSearches Buttons im Hintergrund der EnquiryFrageansicht(harmonische/rele4_179_beliert) (Orginal)
        /// </summary>
        public static IColor EnquiryLastSearches = new CommonColor("EnquiryLastSearches");

        /// <summary>
        /// enhält die Farbe Nicht ausgewähl des mapmarkers im MapSuchansicht (harmonische/rele4_179_beliert)
        /// </summary>
        public static IColor EnquiryMapMarker = new CommonColor("EnquiryMapMarker");

        /// <summary>
        /// enhält die Farbe Ausgewähl des mapmarkers im MapSuchansicht (harmonische/rele4_179_beliert) 
        /// </summary>
        public static IColor EnquiryMapMarkerSelected = new CommonColor("EnquiryMapMarkerSelected");

        /// <summary>
        /// enhält die Farbe des EnquiryMapsearch-Hintergrundes
        /// </summary>
        public static IColor EnquiryMapSearchBackground = new CommonColor("EnquiryMapSearchBackground");

        /// <summary>
        /// enhält die Farbe des EnquiryMapsearchz-Devider
        /// </summary>
        public static IColor EnquiryMapSearchDivider = new CommonColor("EnquiryMapSearchDivider");

        /// <summary>
        /// enhält die Farbe des EnquiryMapsearch-Schriftzugs
        /// </summary>
        public static IColor EnquiryMapSearchName = new CommonColor("EnquiryMapSearchName");

        /// <summary>
        /// enthält die Farbe des Labels des Texts wenn keine Station gefunden wurde
        /// </summary>
        public static IColor EnquiryMapSearchNoStationsText = new CommonColor("EnquiryMapSearchNoStationsText");

        /// <summary>
        /// enthält die Farbe des LabelhintergrundesText wenn keine Station gefunden wurde
        /// </summary>
        public static IColor EnquiryMapSearchNoStationsTextBackground = new CommonColor("EnquiryMapSearchNoStationsTextBackground");

        /// <summary>
        /// enthält die Farbe des Schattens des EnquiryMapsearch
        /// </summary>
        public static IColor EnquiryMapSearchShadow = new CommonColor("EnquiryMapSearchShadow");

        /// <summary>
        /// enhalten die Farbe des selectedStation überschrift und Bild (harmonische/rele4_179_beliert))
        /// </summary>
        public static IColor EnquiryMapSelectedStation = new CommonColor("EnquiryMapSelectedStation");

        /// <summary>
        /// enhält die Farbe des EnquirySuchansicht-Background (harmonische/rele4_179_beliert)
        /// </summary>
        public static IColor EnquirySearchBackground = new CommonColor("EnquirySearchBackground");

        /// <summary>
        /// enhält die Farbe des EnquirySuchansicht-ButtonBackground (harmonische/rele4_179_beliert)
        /// </summary>
        public static IColor EnquirySearchButtonBackground = new CommonColor("EnquirySearchButtonBackground");

        /// <summary>
        /// enhält die Farbe des EnquirySuchansicht-ButtonLabel (harmonische/rele4_179_beliert)
        /// </summary>
        public static IColor EnquirySearchButtonLabel = new CommonColor("EnquirySearchButtonLabel");

        /// <summary>
        /// enhält die Farbe des Divider von EnquirySuchansicht (harmonische/rele4_179_beliert) 
        /// </summary>
        public static IColor EnquirySearchDivider = new CommonColor("EnquirySearchDivider");

        /// <summary>
        /// enhält die Farbe des EnquirySuchansicht-FilterImage (harmonische/rele4_179_beliert)
        /// </summary>
        public static IColor EnquirySearchFilterImage = new CommonColor("EnquirySearchFilterImage");

        /// <summary>
        /// enhält die Farbe des Background der BackgroundImage für das Home, den Favoriten und dem letzten Suchen Symbol EnquirySuchansicht (harmonische/rele4_179_beliert)
        /// </summary>
        public static IColor EnquirySearchImages = new CommonColor("EnquirySearchImages");

        /// <summary>
        /// enhält die Farbe des EnquirySuchansicht-Label (harmonische/rele4_179_beliert)
        /// </summary>
        public static IColor EnquirySearchLabel = new CommonColor("EnquirySearchLabel");

        /// <summary>
        /// enthält die Farbe des EnquirySuchansicht-Shadow
        /// </summary>
        public static IColor EnquirySearchShadow = new CommonColor("EnquirySearchShadow");

        /// <summary>
        /// enhält die Farbe des EnquirySuchansicht-TimeImage (harmonische/rele4_179_beliert)
        /// </summary>
        public static IColor EnquirySearchTimeImage = new CommonColor("EnquirySearchTimeImage");

        /// <summary>
        /// enhält die Farbe des Hintergrund der EnquirySuchansicht Tasten (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor EnquirySearchUserInputBackground = new CommonColor("EnquirySearchUserInputBackground");

        /// <summary>
        /// enhält die Farbe des EnquirySuchansicht-LocationImage (harmonische/rele4_179_beliert)
        /// </summary>
        public static IColor EnquirySearchUserInputLocationImage = new CommonColor("EnquirySearchUserInputLocationImage");

        /// <summary>
        /// enhält die Farbe des EnquirySuchansicht-SwapImage (harmonische/rele4_179_beliert)
        /// </summary>
        public static IColor EnquirySearchUserInputSwapImage = new CommonColor("EnquirySearchUserInputSwapImage");

        /// <summary>
        /// enthält die Farbe des EnquiryStationEventModelBackground
        /// </summary>
        public static IColor EnquiryStationEventModelBackground = new CommonColor("EnquiryStationEventModelBackground");

        /// <summary>
        /// enthält die Farbe negativen Verspätung im EnquiryStationEventModel
        /// </summary>
        public static IColor EnquiryStationEventModelDiscrepancyNegative = new CommonColor("EnquiryStationEventModelDiscrepancyNegative");

        /// <summary>
        /// enthält die Farbe positiven Verspätung im EnquiryStationEventModel
        /// </summary>
        public static IColor EnquiryStationEventModelDiscrepancyPositive = new CommonColor("EnquiryStationEventModelDiscrepancyPositive");

        /// <summary>
        /// enthält die Farbe der Trennstriche im EnquiryStationEventModelDivider
        /// </summary>
        public static IColor EnquiryStationEventModelDivider = new CommonColor("EnquiryStationEventModelDivider");

        /// <summary>
        /// enthält die Farbe des EnquiryStationEventModelIndicator
        /// </summary>
        public static IColor EnquiryStationEventModelIndicator = new CommonColor("EnquiryStationEventModelIndicator");

        /// <summary>
        /// enthält die Farbe des EnquiryStationEventModelLine
        /// </summary>
        public static IColor EnquiryStationEventModelLine = new CommonColor("EnquiryStationEventModelLine");

        /// <summary>
        /// enthält die Farbe des EnquiryStationEventModelLineLabel
        /// </summary>
        public static IColor EnquiryStationEventModelLineLabel = new CommonColor("EnquiryStationEventModelLineLabel");

        /// <summary>
        /// enthält die Farbe des EnquiryStationEventModelMot-Image
        /// </summary>
        public static IColor EnquiryStationEventModelMoTImage = new CommonColor("EnquiryStationEventModelMoTImage");

        /// <summary>
        /// enthält die Farbe des EnquiryStationEventModelShadow
        /// </summary>
        public static IColor EnquiryStationEventModelShadow = new CommonColor("EnquiryStationEventModelShadow");

        /// <summary>
        /// enthält die Farbe des EnquiryStationEventModelText
        /// </summary>
        public static IColor EnquiryStationEventModelText = new CommonColor("EnquiryStationEventModelText");

        /// <summary>
        /// enhält die Farbe des EnquiryVerbindungsansichtsmodel-Background (harmonische/rele4_179_beliert)
        /// </summary>
        public static IColor EnquiryStationModelConnectionsBackground = new CommonColor("EnquiryStationModelConnectionsBackground");

        /// <summary>
        /// enhält die Farbe des Labels des EnquiryVerbindungsansichtsmodel (harmonische/rele4_179_beliert)
        /// </summary>
        public static IColor EnquiryStationModelConnectionsStation = new CommonColor("EnquiryStationModelConnectionsStation");

        /// <summary>
        /// enhält die Farbe des Time-Label des EnquiryVerbindungsansichtsmodel (harmonische/rele4_179_beliert)
        /// </summary>
        public static IColor EnquiryStationModelConnectionsTime = new CommonColor("EnquiryStationModelConnectionsTime");

        /// <summary>
        /// enhält die Farbe des Informations des EnquiryVerbindungsansichtsmodel (harmonische/rele4_179_beliert)
        /// </summary>
        public static IColor EnquiryStationModelStationMonitorStation = new CommonColor("EnquiryStationModelStationMonitorStation");

        /// <summary>
        /// enhält die Farbe der Zeit des EnquiryVerbindungsansichtsmodel (harmonische/rele4_179_beliert)
        /// </summary>
        public static IColor EnquiryStationModelStationMonitorTime = new CommonColor("EnquiryStationModelStationMonitorTime");

        /// <summary>
        /// enhält die Farbe der Track des EnquiryVerbindungsansichtsmodel (harmonische/rele4_179_beliert)
        /// </summary>
        public static IColor EnquiryStationModelStationMonitorTrack = new CommonColor("EnquiryStationModelStationMonitorTrack");

        /// <summary>
        /// enhält die Farbe des Stoptype EnquiryFrageansicht (harmonische/rele4_179_beliert)
        /// </summary>
        public static IColor EnquiryStopType = new CommonColor("EnquiryStopType");

        /// <summary>
        /// enthält die Farbe des Verbindungsicketshopdiveders
        /// </summary>
        public static IColor EnquiryTicketShopDivider = new CommonColor("EnquiryTicketShopDivider");

        /// <summary>
        /// enthält die Farbe des Verbindungsicketshoptextes
        /// </summary>
        public static IColor EnquiryTicketShopText = new CommonColor("EnquiryTicketShopText");

        /// <summary>
        /// enthält die Farbe des Verbindungsicketshoptypedimages
        /// </summary>
        public static IColor EnquiryTicketShopTypedImage = new CommonColor("EnquiryTicketShopTypedImage");

        /// <summary>
        /// enthält die Farbe der Zeitanzeige EnquiryZeiteinstellungenansicht
        /// </summary>
        public static IColor EnquiryTime = new CommonColor("EnquiryTime");

        /// <summary>
        /// enthält die Farbe der Zeitanzeige EnquiryZeiteinstellungenansicht
        /// </summary>
        public static IColor EnquiryTransitionTimeLabel = new CommonColor("EnquiryTransitionTimeLabel");

        /// <summary>
        /// enthält die Farbe der Zeilinie EnquiryZeiteinstellungenansicht
        /// </summary>
        public static IColor EnquiryTransitionTimeLine = new CommonColor("EnquiryTransitionTimeLine");

        /// <summary>
        /// enthält die Farbe des Travelinformationsmodel Hintergrundes
        /// </summary>
        public static IColor EnquiryTravelInformationsBackground = new CommonColor("EnquiryTravelInformationsBackground");

        /// <summary>
        /// enthält die Farbe der Trennstriche im Travelinformationsmodel
        /// </summary>
        public static IColor EnquiryTravelInformationsDivider = new CommonColor("EnquiryTravelInformationsDivider");

        /// <summary>
        /// enthält die Farbe das Reisedatum im Travelinformationsmodel
        /// </summary>
        public static IColor EnquiryTravelInformationsTravelDate = new CommonColor("EnquiryTravelInformationsTravelDate");

        /// <summary>
        /// enthält die Farbe des TravelInformationsTypedimages im Travelinformationsmodel
        /// </summary>
        public static IColor EnquiryTravelInformationsTypedImage = new CommonColor("EnquiryTravelInformationsTypedImage");

        /// <summary>
        /// enthält die Farbe des Favoritenbackground
        /// </summary>
        public static IColor FavoriteTicketBackground = new CommonColor("FavoriteTicketBackground");

        /// <summary>
        /// enthält die Farbe der Description des Favoriten
        /// </summary>
        public static IColor FavoriteTicketDescription = new CommonColor("FavoriteTicketDescription");

        /// <summary>
        /// enthält die Farbe des Favoriten Hintergrundes
        /// </summary>
        public static IColor FavoriteTicketHoldingBackground = new CommonColor("FavoriteTicketHoldingBackground");

        /// <summary>
        /// enthät die Farbe der des Schattes der harmonischer/relationierten Favoritenliste
        /// </summary>
        public static IColor FavoriteTicketHoldingShadow = new CommonColor("FavoriteTicketHoldingShadow");

        /// <summary>
        /// enthât die Farbe des Indikators der harmonischer/relationierten FavoriteItmen 
        /// </summary>
        public static IColor FavoriteTicketIndicator = new CommonColor("FavoriteTicketIndicator");

        /// <summary>
        /// enthát die Farbe der harmonischer/relationierten Favoriten Namen 
        /// </summary>
        public static IColor FavoriteTicketName = new CommonColor("FavoriteTicketName");

        /// <summary>
        /// enthált die Farbe der harmonischer/relationierten Favoriten values 
        /// </summary>
        public static IColor FavoriteTicketValue = new CommonColor("FavoriteTicketValue");

        /// <summary>
        /// enthält die Farbe des Hintergrund von FingerprintView (Orginal)
        /// </summary>
        public static IColor FingerprintBackground = new CommonColor("FingerprintBackground");

        /// <summary>
        /// enthält die Farbe der HintergrundFarbe der FingerprintView (Model)
        /// </summary>
        public static IColor FingerprintBackgroundBlurred = new CommonColor("FingerprintBackgroundBlurred");

        /// <summary>
        /// enthält die Farbe der Info-Label von FingerprintView (Orginal)
        /// </summary>
        public static IColor FingerprintInfo = new CommonColor("FingerprintInfo");

        /// <summary>
        /// enthält die Farbe der Status der FingerprintView (Orginal)
        /// </summary>
        public static IColor FingerprintStatus = new CommonColor("FingerprintStatus");

        /// <summary>
        /// enthält die Farbe der HeaderItembackground item
        /// </summary>
        public static IColor HeaderItemBackground = new CommonColor("HeaderItemBackground");

        /// <summary>
        /// enthält die Farbe der Detailtexte des Headeritems
        /// </summary>
        public static IColor HeaderItemDetail = new CommonColor("HeaderItemDetail");

        /// <summary>
        /// enthält die Farbe der Linie des Headeritems
        /// </summary>
        public static IColor HeaderItemDivider = new CommonColor("HeaderItemDivider");

        /// <summary>
        /// enthält die Hintergrundfarbe des HeaderItem in der Enquiry
        /// </summary>
        public static IColor HeaderItemEnquiryBackground = new CommonColor("HeaderItemEnquiryBackground");

        /// <summary>
        /// enthält die Farbe des Headers des HeaderItem in der Enquiry
        /// </summary>
        public static IColor HeaderItemEnquiryHeader = new CommonColor("HeaderItemEnquiryHeader");

        /// <summary>
        /// enthält die Farbe des Headeritem header
        /// </summary>
        public static IColor HeaderItemHeader = new CommonColor("HeaderItemHeader");

        /// <summary>
        /// enthät die Farbe des Details im HelpsupportItem
        /// </summary>
        public static IColor HelpSupportDetail = new CommonColor("HelpSupportDetail");

        /// <summary>
        /// enthät die Farbe des Dividers im HelpsupportItem
        /// </summary>
        public static IColor HelpSupportDivider = new CommonColor("HelpSupportDivider");

        /// <summary>
        /// enthät die Farbe des FAQ im HelpsupportItem
        /// </summary>
        public static IColor HelpSupportFAQ = new CommonColor("HelpSupportFAQ");

        /// <summary>
        /// enthät die Farbe des Footer im HelpsupportItem
        /// </summary>
        public static IColor HelpSupportFooter = new CommonColor("HelpSupportFooter");

        /// <summary>
        /// enthät die Farbe des Footer Dividers im HelpsupportItem
        /// </summary>
        public static IColor HelpSupportFooterDivider = new CommonColor("HelpSupportFooterDivider");

        /// <summary>
        /// enthät die Farbe des Headers im HelpsupportItem
        /// </summary>
        public static IColor HelpSupportHeader = new CommonColor("HelpSupportHeader");

        /// <summary>
        /// enhält die Farbe des ImageDialog Backgrounds (harmonische/relationierten)
        /// </summary>
        public static IColor ImageDialogBackground = new CommonColor("ImageDialogBackground");

        /// <summary>
        /// enhält die Farbe des Hintergrundes der ImageDialog (harmonische/relationierten)
        /// </summary>
        public static IColor ImageDialogBackgroundBlurred = new CommonColor("ImageDialogBackgroundBlurred");

        /// <summary>
        /// enhält die Farbe des Details der ImageDialog (harmonische/relationierten)
        /// </summary>
        public static IColor ImageDialogDetailText = new CommonColor("ImageDialogDetailText");

        /// <summary>
        /// enhält die Farbe des DoNotShowAgain Texts in der ImageDialog (harmonische/relationierten)
        /// </summary>
        public static IColor ImageDialogDoNotShowAgainText = new CommonColor("ImageDialogDoNotShowAgainText");

        /// <summary>
        /// enhält die Farbe des InfoDialog Backgroundtextes (harmonische/relationierten)
        /// </summary>
        public static IColor InfoDialogBackground = new CommonColor("InfoDialogBackground");

        /// <summary>
        /// enhält die Farbe des InfoDialog Contents Backgroundtextes (harmonische/relationierten)
        /// </summary>
        public static IColor InfoDialogContent = new CommonColor("InfoDialogContent");

        /// <summary>
        /// wird im Informationsitem FAQ benutzt
        /// </summary>
        public static IColor InfoFAQItemBackground = new CommonColor("InfoFAQItemBackground");

        /// <summary>
        /// enthält die Farbe des Hintergundtexts im Informationsitem
        /// </summary>
        public static IColor InfoItemBackground = new CommonColor("InfoItemBackground");

        /// <summary>
        /// enthält die Farbe des Trennstriches im Informationsitem
        /// </summary>
        public static IColor InfoItemDivider = new CommonColor("InfoItemDivider");

        /// <summary>
        /// enthält die Farbe des Haupttexts im Informationsitem für den geschlossenen Zustand
        /// </summary>
        public static IColor InfoItemImageClosed = new CommonColor("InfoItemImageClosed");

        /// <summary>
        /// enthält die Farbe des Haupttexts im Informationsitem für den geöffneten Zustand
        /// </summary>
        public static IColor InfoItemImageOpened = new CommonColor("InfoItemImageOpened");

        /// <summary>
        /// enthält die Farbe des Subtitles im Informationsitem
        /// </summary>
        public static IColor InfoItemSubTitle = new CommonColor("InfoItemSubTitle");

        /// <summary>
        /// enthält die Farbe des Subtitles im Informationsitem welches "geöffnet" ist
        /// </summary>
        public static IColor InfoItemSubTitleOpened = new CommonColor("InfoItemSubTitleOpened");

        /// <summary>
        /// enthält die Farbe des BesondereKennzeichenText im Informationsitem
        /// </summary>
        public static IColor InfoItemTextViewContent = new CommonColor("InfoItemTextViewContent");

        /// <summary>
        /// enthält die Farbe des Titels im Informationsitem
        /// </summary>
        public static IColor InfoItemTitle = new CommonColor("InfoItemTitle");

        /// <summary>
        /// enthält die Farbe des ausgewählten Titels im Informationsitem
        /// </summary>
        public static IColor InfoItemTitleOpened = new CommonColor("InfoItemTitleOpened");

        /// <summary>
        /// enthält die Farbe des Background Item im  LabelValueItem
        /// </summary>
        public static IColor LabelValueItemBackground = new CommonColor("LabelValueItemBackground");

        /// <summary>
        /// enthält die Farbe des Dividers im  LabelValueItem
        /// </summary>
        public static IColor LabelValueItemDivider = new CommonColor("LabelValueItemDivider");

        /// <summary>
        /// enthält die Farbe des Lables im  LabelValueItem
        /// </summary>
        public static IColor LabelValueItemLabel = new CommonColor("LabelValueItemLabel");

        /// <summary>
        /// enthält die Farbe des Values im  LabelValueItem
        /// </summary>
        public static IColor LabelValueItemValue = new CommonColor("LabelValueItemValue");

        /// <summary>
        /// enhält die Farbe des Hintergrunds  in den Legal Information (harmonische/rele4_179_beliert)
        /// </summary>
        public static IColor LegalBackground = new CommonColor("LegalBackground");

        /// <summary>
        /// enhält die Farbe des Hintergrund des Textes in den Legal Information (harmonische/rele4_179_beliert)
        /// </summary>
        public static IColor LegalContent = new CommonColor("LegalContent");

        /// <summary>
        /// This is the only key in the list whose name ends in "Color". The suffix is part of the
        /// stored string, so the key is "LinkTextColor" and not "LinkText", and any rename must
        /// keep the field and the string in step.
        /// </summary>
        public static IColor LinkTextColor = new CommonColor("LinkTextColor");

        /// <summary>
        /// enthãlt die Farbe des Hintergrundes des UserInput.
        /// </summary>
        public static IColor ListSelectionDialogBackground = new CommonColor("ListSelectionDialogBackground");

        /// <summary>
        /// enthãlt die Farbe des Descriptions des UserInput.
        /// </summary>
        public static IColor ListSelectionDialogDescription = new CommonColor("ListSelectionDialogDescription");

        /// <summary>
        /// enthãlt die Farbe des Devider des UserInput.
        /// </summary>
        public static IColor ListSelectionDialogDivider = new CommonColor("ListSelectionDialogDivider");

        /// <summary>
        /// enthãlt die Farbe des FrameBackground des UserInput.
        /// </summary>
        public static IColor ListSelectionDialogFrameBackground = new CommonColor("ListSelectionDialogFrameBackground");

        /// <summary>
        /// enthält die Farbe des Hintergrundes des ListSelectionItems
        /// </summary>
        public static IColor ListSelectionItemBackground = new CommonColor("ListSelectionItemBackground");

        /// <summary>
        /// enthält die Farbe des DropDownHintergrundes im ListSelectionItem
        /// </summary>
        public static IColor ListSelectionItemDropDownBackground = new CommonColor("ListSelectionItemDropDownBackground");

        /// <summary>
        /// enthält die Farbe des DropDownRahmens im ListSelectionItem
        /// </summary>
        public static IColor ListSelectionItemDropDownBorder = new CommonColor("ListSelectionItemDropDownBorder");

        /// <summary>
        /// enthält die Farbe des FragezeichenBildes im ListselectionItem
        /// </summary>
        public static IColor ListSelectionItemHelpImage = new CommonColor("ListSelectionItemHelpImage");

        /// <summary>
        /// enthält die Farbe des ListselectionItemHint
        /// </summary>
        public static IColor ListSelectionItemHint = new CommonColor("ListSelectionItemHint");

        /// <summary>
        /// enthält die Farbe des ListselectionItemTitle
        /// </summary>
        public static IColor ListSelectionItemTitle = new CommonColor("ListSelectionItemTitle");

        /// <summary>
        /// enthält die Farbe der ListselectionParameter
        /// </summary>
        public static IColor ListSelectionLabel = new CommonColor("ListSelectionLabel");

        /// <summary>
        /// enthält die Farbe des Hintergrundes des UserInputParameter.
        /// </summary>
        public static IColor ListSelectionParameterBackground = new CommonColor("ListSelectionParameterBackground");

        /// <summary>
        /// enthält die Farbe des DetailLinks des UserInput.
        /// </summary>
        public static IColor ListSelectionParameterDetailLeft = new CommonColor("ListSelectionParameterDetailLeft");

        /// <summary>
        /// enthält die Farbe des DetailRechts des UserInput.
        /// </summary>
        public static IColor ListSelectionParameterDetailRight = new CommonColor("ListSelectionParameterDetailRight");

        /// <summary>
        /// enthält die Farbe des Headers des UserInputParameter.
        /// </summary>
        public static IColor ListSelectionParameterHeader = new CommonColor("ListSelectionParameterHeader");

        /// <summary>
        /// enthält die Farbe des LadeindicatorenItems
        /// </summary>
        public static IColor LoadingIndicatorItem = new CommonColor("LoadingIndicatorItem");

        /// <summary>
        /// enthält die Farbe des AlgementenHintergrundstextes fürs Laden
        /// </summary>
        public static IColor LoadingIndicatorItemBackground = new CommonColor("LoadingIndicatorItemBackground");

        /// <summary>
        /// enthält die Farbe des Hintergrundtextes im LoadingIndicatorItem der Connectionansicht
        /// </summary>
        public static IColor LoadingIndicatorItemBackgroundConnections = new CommonColor("LoadingIndicatorItemBackgroundConnections");

        /// <summary>
        /// enthält die Farbe des Hintergrundtextes im LoadingIndicatorItem der Stationansicht
        /// </summary>
        public static IColor LoadingIndicatorItemBackgroundStations = new CommonColor("LoadingIndicatorItemBackgroundStations");

        /// <summary>
        /// enthält die Farbe des Hintergrundtextes im LoadingIndicatorItem derTariffPointselectionSearchansicht
        /// </summary>
        public static IColor LoadingIndicatorItemBackgroundTariffPointSelectionSearch = new CommonColor("LoadingIndicatorItemBackgroundTariffPointSelectionSearch");

        /// <summary>
        /// enthält die Farbe des Hintergrundtextes im LoadingIndicatorItem der Tickethistoryansicht
        /// </summary>
        public static IColor LoadingIndicatorItemBackgroundTicketHistory = new CommonColor("LoadingIndicatorItemBackgroundTicketHistory");


        /// <summary>
        /// enthält die Farbe des BuyButton im  LoadingIndicatorItem für die Connectionansicht
        /// </summary>
        public static IColor LoadingIndicatorItemBuyButton = new CommonColor("LoadingIndicatorItemBuyButton");

        /// <summary>
        /// enthält die Farbe des LadeindicatorenItems für Connetions
        /// </summary>
        public static IColor LoadingIndicatorItemConnections = new CommonColor("LoadingIndicatorItemConnections");

        /// <summary>
        /// enthält die Farbe des LadeindicatorenItems für Stations
        /// </summary>
        public static IColor LoadingIndicatorItemStations = new CommonColor("LoadingIndicatorItemStations");

        /// <summary>
        /// enthält die Farbe des LadeindikatoritemsTariffpointselectionSearch
        /// </summary>
        public static IColor LoadingIndicatorItemTariffPointSelectionSearch = new CommonColor("LoadingIndicatorItemTariffPointSelectionSearch");

        /// <summary>
        /// enthält die Farbe des LadeindikatoritemsTookethistory
        /// </summary>
        public static IColor LoadingIndicatorItemTicketHistory = new CommonColor("LoadingIndicatorItemTicketHistory");

        /// <summary>
        /// enthält die Farbe des Hintergrunds des LoadingSpinners(Original)
        /// </summary>
        public static IColor LoadingSpinnerBackground = new CommonColor("LoadingSpinnerBackground");

        /// <summary>
        /// enthält die Farbe des Hintergrunds des LoadingSpinners(Model)
        /// </summary>
        public static IColor LoadingSpinnerBackgroundBlurred = new CommonColor("LoadingSpinnerBackgroundBlurred");

        /// <summary>
        /// enthält die Farbe des LabelinhaltesTextes im LoadingSpinner ansonsten
        /// </summary>
        public static IColor LoadingSpinnerContent = new CommonColor("LoadingSpinnerContent");

        /// <summary>
        /// As with every other field, the stored name is the field identifier itself,
        /// "MapInfoWindowText". Renaming only one of the two breaks that match.
        /// </summary>
        public static IColor MapInfoWindowText = new CommonColor("MapInfoWindowText");

        /// <summary>
        /// enhält die Farbe des Hintergrundes in der Menuansicht (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor MenuBackground = new CommonColor("MenuBackground");

        /// <summary>
        /// enhält die Farbe des InfoText (Beschreibung) in der Menuansicht (harmonische/rele_4179_beliert))
        /// </summary>
        public static IColor MenuDetail = new CommonColor("MenuDetail");

        /// <summary>
        /// enhält die Farbe des Header im Menutext (Hauptmenüpunkt) (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor MenuHeader = new CommonColor("MenuHeader");

        /// <summary>
        /// enhält die Farbe des Loadings in der Menuansicht (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor MenuLoading = new CommonColor("MenuLoading");

        /// <summary>
        /// enhält die Farbe des Verkehrsmittels (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor ModeOfTransportImage = new CommonColor("ModeOfTransportImage");

        /// <summary>
        /// enhält die Farbe des Verkehrsmittels (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor ModeOfTransportName = new CommonColor("ModeOfTransportName");

        /// <summary>
        /// enthält die Farbeder Hintergrundfarbe des MultipleChoiceMenüitems
        /// </summary>
        public static IColor MultipleChoiceMenuItemBackground = new CommonColor("MultipleChoiceMenuItemBackground");

        /// <summary>
        /// enthält die Farbe der Trennstriche im MultipleChoiceMenüitem
        /// </summary>
        public static IColor MultipleChoiceMenuItemDivider = new CommonColor("MultipleChoiceMenuItemDivider");

        /// <summary>
        /// enthält die Farbe des Titels im MultipleChoiceMenüitem
        /// </summary>
        public static IColor MultipleChoiceMenuItemTitle = new CommonColor("MultipleChoiceMenuItemTitle");

        /// <summary>
        /// enthät die Farbe der Dividerlinie des Alertdialogs für Multiple Choice
        /// </summary>
        public static IColor MultipleChoiceRequestParamsAlertActionDivider = new CommonColor("MultipleChoiceRequestParamsAlertActionDivider");

        /// <summary>
        /// enthät die Farbe der Labels des Alertdialogs für Multiple Choice
        /// </summary>
        public static IColor MultipleChoiceRequestParamsAlertActionLabel = new CommonColor("MultipleChoiceRequestParamsAlertActionLabel");

        /// <summary>
        /// enthät die Farbe des Switchhintergrundes des Alertdialogs für Multiple Choice
        /// </summary>
        public static IColor MultipleChoiceRequestParamsAlertActionSwitchBackground = new CommonColor("MultipleChoiceRequestParamsAlertActionSwitchBackground");

        /// <summary>
        /// enthät die Farbe des Switchs des Alertdialogs für Multiple Choice
        /// </summary>
        public static IColor MultipleChoiceRequestParamsAlertActionSwitchTint = new CommonColor("MultipleChoiceRequestParamsAlertActionSwitchTint");

        /// <summary>
        /// enthät die Farbe des Switchs welcher ein ist des Alertdialogs für Multiple Choice
        /// </summary>
        public static IColor MultipleChoiceRequestParamsAlertActionSwitchTintOn = new CommonColor("MultipleChoiceRequestParamsAlertActionSwitchTintOn");

        /// <summary>
        /// enthát die Farbe des Hintergrund vom MyAppitem
        /// </summary>
        public static IColor MyAppItemBackground = new CommonColor("MyAppItemBackground");

        /// <summary>
        /// enthält die Farbe des Hintergrundes
        /// </summary>
        public static IColor NavigationbarBackground = new CommonColor("NavigationbarBackground");

        /// <summary>
        /// enthält die Farbe des Schriftzuges des Namen der Vorderfarbe
        /// </summary>
        public static IColor NavigationbarContent = new CommonColor("NavigationbarContent");

        /// <summary>
        /// enthält die Farbe des Schriftzuges des Namen der Vorderfarbe (disablte)
        /// </summary>
        public static IColor NavigationbarContentDisabled = new CommonColor("NavigationbarContentDisabled");

        /// <summary>
        /// enthält die Farbe des Teiler der Kopfleiste
        /// </summary>
        public static IColor NavigationbarDivider = new CommonColor("NavigationbarDivider");

        /// <summary>
        /// enthält die Farbe des unteren Schattens für die Kopfzeile des Teilers
        /// </summary>
        public static IColor NavigationbarDividerShadow = new CommonColor("NavigationbarDividerShadow");

        /// <summary>
        /// enthält die Farbe der Navigationskopfzeile in bearbeitbarem Zustand
        /// </summary>
        public static IColor NavigationbarEditText = new CommonColor("NavigationbarEditText");

        /// <summary>
        /// enthält die Farbe des unteren Schattens im Navigationsfach
        /// </summary>
        public static IColor NavigationbarShadow = new CommonColor("NavigationbarShadow");

        /// <summary>
        /// enthät die Farbe des Hintergrunds des Navigationbars
        /// </summary>
        public static IColor NavigationbarSubBackground = new CommonColor("NavigationbarSubBackground");

        /// <summary>
        /// enthält die Farbe des Schriftzuges des Navigationshintergrund
        /// </summary>
        public static IColor NavigationbarSubContent = new CommonColor("NavigationbarSubContent");

        /// <summary>
        /// enthält die Farbe des Navigationskopf Hintergrunds für den Subbereiche
        /// </summary>
        public static IColor NavigationbarSubSubBackground = new CommonColor("NavigationbarSubSubBackground");

        /// <summary>
        /// enthält die Farbe des Schriftzuges des Navigationshintergrunds für Subbereiche
        /// </summary>
        public static IColor NavigationbarSubSubContent = new CommonColor("NavigationbarSubSubContent");

        /// <summary>
        /// enthält die Farbe der LED des Hintergrunds des des NotificationLEDColorView-Inhalts
        /// </summary>
        public static IColor NotificationLEDColor = new CommonColor("NotificationLEDColor");

        /// <summary>
        /// enthält die Farbe des Texts der Onboardingsansicht
        /// </summary>
        public static IColor OnBoardingDetail = new CommonColor("OnBoardingDetail");

        /// <summary>
        /// enthält die Farbe des Headers der Onboardingsansicht
        /// </summary>
        public static IColor OnBoardingHeader = new CommonColor("OnBoardingHeader");

        /// <summary>
        /// enthält die Farbe des PageControl der Onboardingsansicht
        /// </summary>
        public static IColor OnBoardingPageControl = new CommonColor("OnBoardingPageControl");

        /// <summary>
        /// enthält die Farbe des PageControlCurrent der Onboardingsansicht
        /// </summary>
        public static IColor OnBoardingPageControlCurrent = new CommonColor("OnBoardingPageControlCurrent");

        /// <summary>
        /// enthält die Farbe des Skipbuttons der Onboardingsansicht
        /// </summary>
        public static IColor OnBoardingSkip = new CommonColor("OnBoardingSkip");

        /// <summary>
        /// enthält die Farbe des Dividers der Passegierinput Control
        /// </summary>
        public static IColor PassengerInputDivider = new CommonColor("PassengerInputDivider");

        /// <summary>
        /// enthät die Farbe des Headers der Passegierinput Control
        /// </summary>
        public static IColor PassengerInputHeader = new CommonColor("PassengerInputHeader");

        /// <summary>
        /// enthät die Farbe des Zahlungsmethoden Hintergund im aktiven Zustand
        /// </summary>
        public static IColor PayMethodActiveBackground = new CommonColor("PayMethodActiveBackground");

        /// <summary>
        /// enthät die Farbe der Zahlungsmethoden in im aktiven Zustand
        /// </summary>
        public static IColor PayMethodActiveContent = new CommonColor("PayMethodActiveContent");

        /// <summary>
        /// enthät die Farbe der sekundären Zahlungsmethoden in im aktiven Zustand
        /// </summary>
        public static IColor PayMethodActiveContentSecondary = new CommonColor("PayMethodActiveContentSecondary");

        /// <summary>
        /// enthät die Farbe des Zahlungsmethoden Hintergund im Inaktivenzustand
        /// </summary>
        public static IColor PayMethodInactiveBackground = new CommonColor("PayMethodInactiveBackground");

        /// <summary>
        /// enthät die Farbe des Auswahltextes im aktivenZahlungsmethoden Hintergund im Inaktivenzustand
        /// </summary>
        public static IColor PayMethodInactiveContent = new CommonColor("PayMethodInactiveContent");

        /// <summary>
        /// enthät die Farbe der sekundären Zahlungsmethoden im inaktiven Zustand
        /// </summary>
        public static IColor PayMethodInactiveContentSecondary = new CommonColor("PayMethodInactiveContentSecondary");

        /// <summary>
        /// enthät die Farbe des PayMethod Hintergrundes
        /// </summary>
        public static IColor PayMethodModelBackground = new CommonColor("PayMethodModelBackground");

        /// <summary>
        /// enthält die Farbe des Hintergrundes bei ausgewählter Zahlungsmethode
        /// </summary>
        public static IColor PayMethodModelBackgroundSelected = new CommonColor("PayMethodModelBackgroundSelected");


        /// <summary>
        /// enthät die Farbe des PayMethod Rahmes
        /// </summary>
        public static IColor PayMethodModelBorder = new CommonColor("PayMethodModelBorder");

        /// <summary>
        /// enthät die Farbe des PayMethod Details
        /// </summary>
        public static IColor PayMethodModelDetail = new CommonColor("PayMethodModelDetail");

        /// <summary>
        /// enthät die Farbe des PayMethod headers
        /// </summary>
        public static IColor PayMethodModelHeader = new CommonColor("PayMethodModelHeader");

        /// <summary>
        /// enthät die Farbe des PIN Headers
        /// </summary>
        public static IColor PINHeader = new CommonColor("PINHeader");

        /// <summary>
        /// enthält die Hintergrundfarbe der PlaceholderView in der Productsansicht (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor PlaceholderBackground = new CommonColor("PlaceholderBackground");

        /// <summary>
        /// enthält die Farbe des zur Produktübersicht zurück Knopfes
        /// </summary>
        public static IColor ProductDisplayBackButton = new CommonColor("ProductDisplayBackButton");

        /// <summary>
        /// enthält die Farbe des Buttontextes um Bundle activieren
        /// </summary>
        public static IColor ProductDisplayBundleTicketActivation = new CommonColor("ProductDisplayBundleTicketActivation");

        /// <summary>
        /// enthält die Farbe des Buttontextes um Bundle (noch) nicht activieren
        /// </summary>
        public static IColor ProductDisplayBundleTicketActivationInactive = new CommonColor("ProductDisplayBundleTicketActivationInactive");

        /// <summary>
        /// enthält die Farbe des TitelsBerclicheTicket activieren
        /// </summary>
        public static IColor ProductDisplayBundleTicketsActivatedTickets = new CommonColor("ProductDisplayBundleTicketsActivatedTickets");

        /// <summary>
        /// enthält die Farbe des HintergrundesBerclicheTicket activieren
        /// </summary>
        public static IColor ProductDisplayBundleTicketsBackground = new CommonColor("ProductDisplayBundleTicketsBackground");

        /// <summary>
        /// enthält die Farbe des DetailsBerclicheTicket activieren
        /// </summary>
        public static IColor ProductDisplayBundleTicketsDetail = new CommonColor("ProductDisplayBundleTicketsDetail");

        /// <summary>
        /// enthält die Farbe des HeadersBerclicheTicket activieren
        /// </summary>
        public static IColor ProductDisplayBundleTicketsHeader = new CommonColor("ProductDisplayBundleTicketsHeader");

        /// <summary>
        /// enthält die Favoritenbildfarbe in der Produktanzeige (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor ProductDisplayFavouriteImage = new CommonColor("ProductDisplayFavouriteImage");

        /// <summary>
        /// enthält die Farbe(aktiv) der Favoritenbildfarbe in der Produktanzeige (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor ProductDisplayFavouriteImageActive = new CommonColor("ProductDisplayFavouriteImageActive");

        /// <summary>
        /// enthät die Farbe des Buttons des aktuellen BergPatterns in der ProdcutDisplay
        /// </summary>
        public static IColor ProductDisplayPatternCurrentPayMethod = new CommonColor("ProductDisplayPatternCurrentPayMethod");

        /// <summary>
        /// enthät die Farbe des Terms Infos in der BergPattern in der ProdcutDisplay
        /// </summary>
        public static IColor ProductDisplayPatternTermsInfo = new CommonColor("ProductDisplayPatternTermsInfo");

        /// <summary>
        /// enthält die Farbe des Zahlungsmethodeninfos in der Produktanzeige (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor ProductDisplayPaymentAdditionalInfo = new CommonColor("ProductDisplayPaymentAdditionalInfo");

        /// <summary>
        /// enthält die Farbe des Hintergrund der Zahlungsmethoden in der Produktanzeige (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor ProductDisplayPaymentBackground = new CommonColor("ProductDisplayPaymentBackground");

        /// <summary>
        /// enthält die Farbe des Zahlungsmethoden in der Produktanzeige (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor ProductDisplayPaymentPayMethod = new CommonColor("ProductDisplayPaymentPayMethod");

        /// <summary>
        /// enthält die Farbe der Zahlungsmethoden Beschreibung in der Produktanzeige (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor ProductDisplayPaymentPayMethodDescription = new CommonColor("ProductDisplayPaymentPayMethodDescription");

        /// <summary>
        /// enthält die Farbe des Schatten der Zahlungsmethoden in der Produktanzeige (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor ProductDisplayPaymentShadow = new CommonColor("ProductDisplayPaymentShadow");

        /// <summary>
        /// enthält die Farbe des Hintergrundbilds des Warenkorbs in der Produktanzeige (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor ProductDisplayShoppingCartImage = new CommonColor("ProductDisplayShoppingCartImage");

        /// <summary>
        /// enthält die Farbe des Hintergrunds in den Hinweisen zu den Rabatten in der Produktanzeige (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor ProductDisplayTicketDiscountInformationBackground = new CommonColor("ProductDisplayTicketDiscountInformationBackground");

        /// <summary>
        /// enthält die Farbe des Hintergrunds des BackgroundGooglePay in den Hinweisen zu den Rabatten in der Produktanzeige (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor ProductDisplayTicketDiscountInformationBackgroundGooglePay = new CommonColor("ProductDisplayTicketDiscountInformationBackgroundGooglePay");

        /// <summary>
        /// enthält die Farbe des Textinhalts in den Hinweisen zu den Rabatten in der Produktanzeige (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor ProductDisplayTicketDiscountInformationContent = new CommonColor("ProductDisplayTicketDiscountInformationContent");

        /// <summary>
        /// enthält die Farbe des Textinhalts des BackgroundGooglePay in den Hinweisen zu den Rabatten in der Produktanzeige (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor ProductDisplayTicketDiscountInformationContentGooglePay = new CommonColor("ProductDisplayTicketDiscountInformationContentGooglePay");

        /// <summary>
        /// enthält die Farbe des Ticketinfosymbol in der Produktanzeige (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor ProductDisplayTicketInfoIcon = new CommonColor("ProductDisplayTicketInfoIcon");

        /// <summary>
        /// enthält die Farbe des Inhaltsbeschreibung (Sub-Header)di Productgroupsansicht (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor ProductGroupDetail = new CommonColor("ProductGroupDetail");

        /// <summary>
        /// enthält die Farbe der Trennstriche (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor ProductGroupsDivider = new CommonColor("ProductGroupsDivider");

        /// <summary>
        /// enhält die Farbe der Image in der Productgroupsansicht (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor ProductGroupsTypedLocationImage = new CommonColor("ProductGroupsTypedLocationImage");

        /// <summary>
        /// enhält die Farbe der Productgroupdansicht Überschrift (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor ProductGroupTitle = new CommonColor("ProductGroupTitle");

        /// <summary>
        /// enhält die Farbe der Productgroupansicht  der Grundfarbe beim groupselwszionsmodel (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor ProductGroupTypeModelBackground = new CommonColor("ProductGroupTypeModelBackground");

        /// <summary>
        /// enthält die Farbe der Produktauswahl-basisParameter für denLadeindikator
        /// </summary>
        public static IColor ProductParameterActivityIndicator = new CommonColor("ProductParameterActivityIndicator");

        /// <summary>
        /// enthält die Farbe des Produktauswahl-basisParameter Hinter der Ausschnitte
        /// </summary>
        public static IColor ProductParameterBackground = new CommonColor("ProductParameterBackground");

        /// <summary>
        /// enthält die Farbe des ProduktauswahlParameter werden in den Bereichen Ausführung (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor ProductParameterDetail = new CommonColor("ProductParameterDetail");

        /// <summary>
        /// enthält die Farbe des Produktauswahl-basisParameter Devidersf(harmonische/rele_4179_beliert) 
        /// </summary>
        public static IColor ProductParameterDivider = new CommonColor("ProductParameterDivider");

        /// <summary>
        /// enthält die Farbe des Produktauswahl-basisParameter ErrorLabel (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor ProductParameterError = new CommonColor("ProductParameterError");

        /// <summary>
        /// enthält die Farbe des ProduktauswahlParameter gibt im Kopfbereiche (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor ProductParameterHeader = new CommonColor("ProductParameterHeader");

        /// <summary>
        /// enthält die Farbe des Produktauswahl-basisParameter horizontalAnsicht  (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor ProductParameterHorizontalLayoutBackground = new CommonColor("ProductParameterHorizontalLayoutBackground");

        /// <summary>
        /// enthält die Farbe des Produktauswahl-basisParameter horizontalAnsicht Dividers (harmonische/rele_4179_beliert) 
        /// </summary>
        public static IColor ProductParameterHorizontalLayoutDivider = new CommonColor("ProductParameterHorizontalLayoutDivider");

        /// <summary>
        /// enthält die Farbe des Produktauswahl-basisParameter horizontalAnsicht LinkeTexts (harmonische/rele_4179_beliert) 
        /// </summary>
        public static IColor ProductParameterHorizontalLayoutLabelLeft = new CommonColor("ProductParameterHorizontalLayoutLabelLeft");

        /// <summary>
        /// enthält die Farbe des Produktauswahl-basisParameter horizontalAnsicht RechtenTexts (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor ProductParameterHorizontalLayoutLabelRight = new CommonColor("ProductParameterHorizontalLayoutLabelRight");

        /// <summary>
        /// enthält die Farbe des Produktauswahl-basisParameter inaktiven Bildes (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor ProductParameterImageInactive = new CommonColor("ProductParameterImageInactive");

        /// <summary>
        /// enthält die Farbe des Produktauswahl-basisParameter gewählten Indikator (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor ProductParameterIndicatorImage = new CommonColor("ProductParameterIndicatorImage");

        /// <summary>
        /// enthält die Farbe des Produktauswahl-basisParameter Texts im aktiven Zustand. (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor ProductParameterText = new CommonColor("ProductParameterText");

        /// <summary>
        /// enthält die Farbe des Produktauswahl-basisParameter im inaktiven Text. (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor ProductParameterTextInactive = new CommonColor("ProductParameterTextInactive");

        /// <summary>
        /// enthält die Farbe des Image in der Productgroupsansicht (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor ProductRelationalGroupImageBackground = new CommonColor("ProductRelationalGroupImageBackground");

        /// <summary>
        /// enthâlt die Farbe dtes Hintergrund im RadioButton (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor RadioButtonBackground = new CommonColor("RadioButtonBackground");

        /// <summary>
        /// enthâlt die Farbedie Form des RadioButtons (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor RadioButtonCircle = new CommonColor("RadioButtonCircle");

        /// <summary>
        /// enthâlt die Farbedie gewählte Form des RadioButtons (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor RadioButtonCircleChecked = new CommonColor("RadioButtonCircleChecked");

        /// <summary>
        ///  enthâlt die Farbe des Buttons im RadioButton (harmonische/rele_4179_beliert) 
        /// </summary>
        public static IColor RadioButtonFrame = new CommonColor("RadioButtonFrame");

        /// <summary>
        /// enthâlt die Farbe des MenuItems des RadioButtons (harmonische/rele_4179_beliert) 
        /// </summary>
        public static IColor RadioButtonMenuBackground = new CommonColor("RadioButtonMenuBackground");

        /// <summary>
        /// enthâlt die Farbe des Details des RadioButtonsMenüs (harmonische/rele_4179_beliert) 
        /// </summary>
        public static IColor RadioButtonMenuDetail = new CommonColor("RadioButtonMenuDetail");

        /// <summary>
        /// enthâlt die Farbe des Frames des RadioButtonsMenüs (harmonische/rele_4179_beliert) 
        /// </summary>
        public static IColor RadioButtonMenuFrame = new CommonColor("RadioButtonMenuFrame");

        /// <summary>
        /// enthâlt die Farbe des Frames des RadioButtonsMenüs (harmonische/rele_4179_beliert) 
        /// </summary>
        public static IColor RadioButtonMenuFrameBorder = new CommonColor("RadioButtonMenuFrameBorder");

        /// <summary>
        /// enthâlt die Farbe des Headers des RadioButtonsMenüs (harmonische/rele_4179_beliert) 
        /// </summary>
        public static IColor RadioButtonMenuHeader = new CommonColor("RadioButtonMenuHeader");

        /// <summary>
        /// enthâlt die Farbe des Texts des RadioButtons (harmonische/rele_4179_beliert) 
        /// </summary>
        public static IColor RadioButtonText = new CommonColor("RadioButtonText");

        /// <summary>
        /// enthät die Farbe des RegisterPaymethosProviderLabels in der LoginContrlTemplatecontrol
        /// </summary>
        public static IColor RegisterPayMethodProviderLabel = new CommonColor("RegisterPayMethodProviderLabel");

        /// <summary>
        /// enthält die Farbe des Hintergrunds des relationIERTTickets Modelansicht(harmonische/rele4179_beliert).
        /// </summary>
        public static IColor RelationalGroupModelBackground = new CommonColor("RelationalGroupModelBackground");

        /// <summary>
        /// enthält die Farbe der Trennstriche des RelationalGroupModelModelBackground
        /// </summary>
        public static IColor RelationalGroupModelDivider = new CommonColor("RelationalGroupModelDivider");

        /// <summary>
        /// enthält die Farbe der RelationalGroupModelBackground OverlayColor
        /// </summary>
        public static IColor RelationalGroupModelOverlay = new CommonColor("RelationalGroupModelOverlay");

        /// <summary>
        /// enthält die Farbe des RelationalGroupModelShadow
        /// </summary>
        public static IColor RelationalGroupModelShadow = new CommonColor("RelationalGroupModelShadow");

        /// <summary>
        /// enthät die Farbe des RelationalGroupModeltextes
        /// </summary>
        public static IColor RelationalGroupModelText = new CommonColor("RelationalGroupModelText");

        /// <summary>
        /// enthält die Farbeder Titelleiste in der Produktanzeige Revalationiertes Bundle-Ticket (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor RelationalProductDisplayBundleTicketsActivatedBundleTickets = new CommonColor("RelationalProductDisplayBundleTicketsActivatedBundleTickets");

        /// <summary>
        /// enthält die Farbe des Inhaltsbeschreibung (Sub-Header)in der Produktanzeige Revalationiertes Bundle-Ticket (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor RelationalProductDisplayBundleTicketsDescription = new CommonColor("RelationalProductDisplayBundleTicketsDescription");

        /// <summary>
        /// enthält die Farbe des Headers in der Produktanzeige Revalationiertes Bundle-Ticket (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor RelationalProductDisplayBundleTicketsHeader = new CommonColor("RelationalProductDisplayBundleTicketsHeader");

        /// <summary>
        /// enthält die Farbe des Haupttexts der Infowidgets für den geschlossenen Zustand
        /// </summary>
        public static IColor RelationalProductDisplayInfoWidgetImageClosed = new CommonColor("RelationalProductDisplayInfoWidgetImageClosed");

        /// <summary>
        /// enthält die Farbe des Haupttexts der Infowidgets für den geöffneten Zustand
        /// </summary>
        public static IColor RelationalProductDisplayInfoWidgetImageOpened = new CommonColor("RelationalProductDisplayInfoWidgetImageOpened");

        /// <summary>
        /// enthält die Farbe des Texts in Infowidgets der sonstige Zustand der verfügt
        /// </summary>
        public static IColor RelationalProductDisplayInfoWidgetText = new CommonColor("RelationalProductDisplayInfoWidgetText");

        /// <summary>
        /// enthält die Farbe des Titels in der Infowidgets
        /// </summary>
        public static IColor RelationalProductDisplayInfoWidgetTitle = new CommonColor("RelationalProductDisplayInfoWidgetTitle");

        /// <summary>
        /// enthält die Farbe des Hintergrunds der Pattern im Produktanzeige (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor RelationalProductDisplayPatternBackground = new CommonColor("RelationalProductDisplayPatternBackground");

        /// <summary>
        /// enthält die Farbe der des StylannPattern im Produktanzeige (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor RelationalProductDisplayPatternDetail = new CommonColor("RelationalProductDisplayPatternDetail");

        /// <summary>
        /// enthält die Farbe des Headersder Pattern im Produktanzeige (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor RelationalProductDisplayPatternHeader = new CommonColor("RelationalProductDisplayPatternHeader");

        /// <summary>
        /// enthält die Farbe der des StyllLabels im Zahlungsart im Produktanzeige (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor RelationalProductDisplayPaymethod = new CommonColor("RelationalProductDisplayPaymethod");

        /// <summary>
        /// enthält die Farbe des Schattens der Pattern im Produktanzeige (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor RelationalProductDisplayShadow = new CommonColor("RelationalProductDisplayShadow");

        /// <summary>
        /// enthältdie Aufzahlung der Zielstation TicketsShopRelational (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor RelationalTicketShopDestinationStationText = new CommonColor("RelationalTicketShopDestinationStationText");

        /// <summary>
        /// enthältdie Aufzahlung der Zielstation  - Warnung TicketsShopRelational (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor RelationalTicketShopDestinationStationTextWarning = new CommonColor("RelationalTicketShopDestinationStationTextWarning");

        /// <summary>
        /// enthält die Farbe der Trennstriche TicketsShopRelational (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor RelationalTicketShopDivider = new CommonColor("RelationalTicketShopDivider");

        /// <summary>
        /// enthält die Farbe des LabelsBildansicht TicketsShopRelational (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor RelationalTicketShopImageViewLabel = new CommonColor("RelationalTicketShopImageViewLabel");

        /// <summary>
        /// enthält die Farbe der Button im  TicketsShopRelational (harmonische/rele_4179_beliert) 
        /// </summary>
        public static IColor RelationalTicketShopInputBackground = new CommonColor("RelationalTicketShopInputBackground");

        /// <summary>
        /// enthält die Farbe der Schatten im TicketsShopRelational (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor RelationalTicketShopInputShadow = new CommonColor("RelationalTicketShopInputShadow");

        /// <summary>
        /// enthält die Farbe der des EditIcons in der TicketsShopRelational (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor RelationalTicketShopPayMethodEditIcon = new CommonColor("RelationalTicketShopPayMethodEditIcon");

        /// <summary>
        /// enthält die Farbe der des PresentationsPageControlanzeige in der TicketsShopRelational (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor RelationalTicketShopPresentationPageControl = new CommonColor("RelationalTicketShopPresentationPageControl");

        /// <summary>
        /// enthât die Farbe der des PresentationsPageControlanzeige in der TicketsShopRelational (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor RelationalTicketShopPresentationPageControlCurrent = new CommonColor("RelationalTicketShopPresentationPageControlCurrent");

        /// <summary>
        /// enthälrt die Farbe des Einkaufswagens in der TicketsShopRelational (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor RelationalTicketShopShoppingCartImage = new CommonColor("RelationalTicketShopShoppingCartImage");

        /// <summary>
        /// enthâlt die Farbe des sinners in der TicketsShopRelational (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor RelationalTicketShopSpinner = new CommonColor("RelationalTicketShopSpinner");

        /// <summary>
        /// enthält die Aufzählung der Startstation TicketsShopRelational (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor RelationalTicketShopStartStationText = new CommonColor("RelationalTicketShopStartStationText");

        /// <summary>
        /// enthâlten die Aufzählung der Startstation -  Warnung TicketsShopRelational (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor RelationalTicketShopStartStationTextWarning = new CommonColor("RelationalTicketShopStartStationTextWarning");

        /// <summary>
        /// enthält die Farbe des swapImegesp TicketsShopRelational (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor RelationalTicketShopSwapImage = new CommonColor("RelationalTicketShopSwapImage");

        /// <summary>
        /// enthält die Farbe der des IconAnschreibung TicketsShopRelational (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor RelationalTicketShopTicketInfoIcon = new CommonColor("RelationalTicketShopTicketInfoIcon");

        /// <summary>
        /// enthält die Farbe des Images TicketsShopRelational (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor RelationalTicketShopTypedLocationImage = new CommonColor("RelationalTicketShopTypedLocationImage");

        /// <summary>
        /// enthält die Farbe des Background von  der RelationStationsItem (harmonische/relationierten)
        /// </summary>
        public static IColor RelationStationsItemBackground = new CommonColor("RelationStationsItemBackground");

        /// <summary>
        /// enthält die Farbe der Zielstation von  der RelationStationsItem (harmonische/relationierten)
        /// </summary>
        public static IColor RelationStationsItemDestinationStation = new CommonColor("RelationStationsItemDestinationStation");

        /// <summary>
        /// enthält die Farbe des Labelimage von  der RelationStationsItem (harmonische/relationierten)
        /// </summary>
        public static IColor RelationStationsItemImage = new CommonColor("RelationStationsItemImage");

        /// <summary>
        /// enthält die Farbe der Startstation von  der RelationStationsItem (harmonische/relationierten)
        /// </summary>
        public static IColor RelationStationsItemStartStation = new CommonColor("RelationStationsItemStartStation");

        /// <summary>
        /// enthält die Farbe der Aufzählung der Produktbeschreibung im Alert Dialog
        /// </summary>
        public static IColor RequestParamsSelectionAlertActionDescription = new CommonColor("RequestParamsSelectionAlertActionDescription");

        /// <summary>
        /// enthält die Farbe der des Divider im Alert Dialog
        /// </summary>
        public static IColor RequestParamsSelectionAlertActionDivider = new CommonColor("RequestParamsSelectionAlertActionDivider");

        /// <summary>
        /// enthält die Farbe der des Indikators im Alert Dialog
        /// </summary>
        public static IColor RequestParamsSelectionAlertActionIndicator = new CommonColor("RequestParamsSelectionAlertActionIndicator");

        /// <summary>
        /// enthält die Farbe der des Wert im Alert Dialog
        /// </summary>
        public static IColor RequestParamsSelectionAlertActionValue = new CommonColor("RequestParamsSelectionAlertActionValue");

        /// <summary>
        /// enthält die Farbe der Trennstriche im Devloper Menu item
        /// </summary>
        public static IColor ResourceViewDivider = new CommonColor("ResourceViewDivider");

        /// <summary>
        /// enthält die Farbe der Lokalisierten Texteiner Ressource in Entwickler Menu item(für IDs)
        /// </summary>
        public static IColor ResourceViewId = new CommonColor("ResourceViewId");

        /// <summary>
        /// enthält die Farbe der Lokalisierten Texte einer Ressource Entwickler Menu item(für Screen Causers)
        /// </summary>
        public static IColor ResourceViewScreen = new CommonColor("ResourceViewScreen");

        /// <summary>
        /// enthält die Farbe der Lokalisierten Texteiner Ressource in Entwickler Menu item
        /// </summary>
        public static IColor ResourceViewText = new CommonColor("ResourceViewText");

        /// <summary>
        /// enthält die Farbe der Lokalisierten Texte einer Ressource Entwickler Menu item(für Typenanzeigen)
        /// </summary>
        public static IColor ResourceViewType = new CommonColor("ResourceViewType");

        /// <summary>
        /// enthält die Farbe der Settings Item
        /// </summary>
        public static IColor SettingsItemBackground = new CommonColor("SettingsItemBackground");

        /// <summary>
        /// enthält die Farbedes Hintergrundes der Einkaufswagenansicht (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor ShoppingCartBackground = new CommonColor("ShoppingCartBackground");

        /// <summary>
        /// enthält die Farbe des Headers der ShoppingCart (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor ShoppingCartHeader = new CommonColor("ShoppingCartHeader");

        /// <summary>
        /// enthält die Farbeder Einkaufswagen item in der SumItem (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor ShoppingCartSumItemBackground = new CommonColor("ShoppingCartSumItemBackground");

        /// <summary>
        /// enthält die Farbe des Preises in der SumItem (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor ShoppingCartSumPrice = new CommonColor("ShoppingCartSumPrice");

        /// <summary>
        /// enthält die Farbe des Actionimages der RelationalSimpleTextInputControl
        /// </summary>
        public static IColor SimpleTextInputAdditionalActionImage = new CommonColor("SimpleTextInputAdditionalActionImage");

        /// <summary>
        /// enthält die Farbe des HintergrundS der RelationalSimpleTextInputControl
        /// </summary>
        public static IColor SimpleTextInputBackground = new CommonColor("SimpleTextInputBackground");

        /// <summary>
        /// enthält die Farbe des TeilerS der RelationalSimpleTextInputControl
        /// </summary>
        public static IColor SimpleTextInputDivider = new CommonColor("SimpleTextInputDivider");

        /// <summary>
        /// enthält die Farbe des Errortextes der RelationalSimpleTextInputControl
        /// </summary>
        public static IColor SimpleTextInputErrorText = new CommonColor("SimpleTextInputErrorText");

        /// <summary>
        /// enthält die Farbe des Headers der RelationalSimpleTextInputControl
        /// </summary>
        public static IColor SimpleTextInputHeaderText = new CommonColor("SimpleTextInputHeaderText");

        /// <summary>
        /// enthält die Farbe des Platzhalters der RelationalSimpleTextInputControl
        /// </summary>
        public static IColor SimpleTextInputPlaceholderText = new CommonColor("SimpleTextInputPlaceholderText");

        /// <summary>
        /// enthält die Farbe des Textfeldhintergrundes der RelationalSimpleTextInputControl
        /// </summary>
        public static IColor SimpleTextInputTextFieldBackground = new CommonColor("SimpleTextInputTextFieldBackground");

        /// <summary>
        /// enthält die Farbe des Rahmens der RelationalSimpleTextInputControl
        /// </summary>
        public static IColor SimpleTextInputTextFieldBorder = new CommonColor("SimpleTextInputTextFieldBorder");

        /// <summary>
        /// enthält die Farbe des Layouts(unter Eingabe) der RelationalSimpleTextInputControl
        /// </summary>
        public static IColor SimpleTextInputTextFieldHighlightedBackground = new CommonColor("SimpleTextInputTextFieldHighlightedBackground");

        /// <summary>
        /// enthält die Farbe des Eingabetexts der RelationalSimpleTextInputControl
        /// </summary>
        public static IColor SimpleTextInputTextFieldText = new CommonColor("SimpleTextInputTextFieldText");

        /// <summary>
        /// enthält die Farbe des Unterstrichs der RelationalSimpleTextInputControl
        /// </summary>
        public static IColor SimpleTextInputTextFieldUnderline = new CommonColor("SimpleTextInputTextFieldUnderline");

        /// <summary>
        /// enthält die Farbe des Inaktiven Unterstrichs der RelationalSimpleTextInputControl
        /// </summary>
        public static IColor SimpleTextInputTextFieldUnderlineInactive = new CommonColor("SimpleTextInputTextFieldUnderlineInactive");

        /// <summary>
        /// enthält die Farbe des Rahmens im SingleDropDown
        /// </summary>
        public static IColor SingleDropDownDivider = new CommonColor("SingleDropDownDivider");

        /// <summary>
        /// enthält die Farbe des Rahmens im SingleRequestParam alert Action
        /// </summary>
        public static IColor SingleRequestParamsAlertActionDivider = new CommonColor("SingleRequestParamsAlertActionDivider");

        /// <summary>
        /// enthält die Farbe des Labels im SingleRequestParam alert Action
        /// </summary>
        public static IColor SingleRequestParamsAlertActionLabel = new CommonColor("SingleRequestParamsAlertActionLabel");

        /// <summary>
        /// enthält die Farbe des Hintergrundes für das User Input
        /// </summary>
        public static IColor SingleRequestParamsSelectionBackground = new CommonColor("SingleRequestParamsSelectionBackground");

        /// <summary>
        /// enthält die Farbe des Rahmens für das User Input
        /// </summary>
        public static IColor SingleRequestParamsSelectionDivider = new CommonColor("SingleRequestParamsSelectionDivider");

        /// <summary>
        /// enthält die Farbe des Titels für das User Input
        /// </summary>
        public static IColor SingleRequestParamsSelectionTitle = new CommonColor("SingleRequestParamsSelectionTitle");

        /// <summary>
        /// enthält die Farbe des Hintergrundes der SingleTicketControl
        /// </summary>
        public static IColor SingleTicketBackground = new CommonColor("SingleTicketBackground");

        /// <summary>
        /// enthält die Farbe der Anzahl in der SingleTicketControl
        /// </summary>
        public static IColor SingleTicketCount = new CommonColor("SingleTicketCount");

        /// <summary>
        /// enthält die Farbe des SingleTickets Icons
        /// </summary>
        public static IColor SingleTicketDeleteIcon = new CommonColor("SingleTicketDeleteIcon");

        /// <summary>
        /// enthält die Farbe des Labels in der SingleTicketControl
        /// </summary>
        public static IColor SingleTicketDetailLabel = new CommonColor("SingleTicketDetailLabel");

        /// <summary>
        /// enthält die Farbe der Trennstriche der SingleTicketControl
        /// </summary>
        public static IColor SingleTicketDivider = new CommonColor("SingleTicketDivider");

        /// <summary>
        /// enthält die Farbe des Header-Labels der SingleTicketControl
        /// </summary>
        public static IColor SingleTicketHeaderLabel = new CommonColor("SingleTicketHeaderLabel");

        /// <summary>
        /// enthält die Farbe der des Details in der einzelne TicketHistory (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor SingleTicketHistoryDetail = new CommonColor("SingleTicketHistoryDetail");

        /// <summary>
        /// enthält die Farbe des Tastenessensbildes in der einzelne TicketHistory (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor SingleTicketHistoryFavouriteImage = new CommonColor("SingleTicketHistoryFavouriteImage");

        /// <summary>
        /// enthält die Farbe des aktiven Tastenessensbildes in der einzelne TicketHistory (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor SingleTicketHistoryFavouriteImageActive = new CommonColor("SingleTicketHistoryFavouriteImageActive");

        /// <summary>
        /// enthàlt die Farbe der Trennlineieben in der einzelne TicketHistory (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor SingleTicketHistoryHeader = new CommonColor("SingleTicketHistoryHeader");

        /// <summary>
        /// enthàlt die Farbe der des SingleTicketHistoryelement in der einzelne TicketHistory (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor SingleTicketHistoryItemBackground = new CommonColor("SingleTicketHistoryItemBackground");

        /// <summary>
        /// enthàlt die Farbe der des textes des SingleTicketHistoryelement in der einzelne TicketHistory (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor SingleTicketHistoryItemDetail = new CommonColor("SingleTicketHistoryItemDetail");

        /// <summary>
        /// enthàlt die Farbe der des Dividatorstriches(der Aufzählunghline) des SingleTicketHistoryelement in der einzelne TicketHistory (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor SingleTicketHistoryItemDivider = new CommonColor("SingleTicketHistoryItemDivider");

        /// <summary>
        /// enthàlt die Farbe der des Headertextes des SingleTicketHistoryelement in der einzelne TicketHistory (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor SingleTicketHistoryItemHeader = new CommonColor("SingleTicketHistoryItemHeader");

        /// <summary>
        /// enthält die Farbe des InfoIcon der der SingleTicket(harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor SingleTicketInfoIcon = new CommonColor("SingleTicketInfoIcon");

        /// <summary>
        /// enthält die Farbe des InfoImage der SingleTicket, der Ticketsortenansicht (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor SingleTicketInfoImage = new CommonColor("SingleTicketInfoImage");

        /// <summary>
        /// enthält die Farbe des InfoImageDisabled der SingleTicket, der Ticketsortenansicht (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor SingleTicketInfoImageDisabled = new CommonColor("SingleTicketInfoImageDisabled");

        /// <summary>
        /// enthält die Farbe des Preises der SingleTicket, der Ticketsortenansicht (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor SingleTicketPrice = new CommonColor("SingleTicketPrice");

        /// <summary>
        /// enthält die Farbe des SingleTicketPriceLevelLabel
        /// </summary>
        public static IColor SingleTicketPriceLevelLabel = new CommonColor("SingleTicketPriceLevelLabel");

        /// <summary>
        /// enthält die Farbe des Labels in der SingleTicketControl
        /// </summary>
        public static IColor SingleTicketStartPointLabel = new CommonColor("SingleTicketStartPointLabel");

        /// <summary>
        /// The key string is "SingleTicketTariffClassAndPriceLabel", identical to the field name.
        /// This key is separate from SingleTicketPrice and SingleTicketPriceLevelLabel, so each of
        /// the three can be given its own colour.
        /// </summary>
        public static IColor SingleTicketTariffClassAndPriceLabel = new CommonColor("SingleTicketTariffClassAndPriceLabel");

        /// <summary>
        /// The key string is "SingleTicketValidityLabel", identical to the field name. It is a
        /// separate instance from the validity keys of the ticket item, such as TicketItemValidFrom
        /// and TicketItemValidUntil, and is not equal to any of them.
        /// </summary>
        public static IColor SingleTicketValidityLabel = new CommonColor("SingleTicketValidityLabel");

        /// <summary>
        /// enthält die Farbe des Starts loading (Orginal)
        /// </summary>
        public static IColor StartLoading = new CommonColor("StartLoading");

        /// <summary>
        /// enthält die Farbe des Hintergrund der Stationdarstellung (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor StationModelBackground = new CommonColor("StationModelBackground");

        /// <summary>
        /// enthält die Farbe des Label der Entfernung der Stationdarstellung (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor StationModelDistance = new CommonColor("StationModelDistance");

        /// <summary>
        /// enthält die Farbe der Trennstriche der Stationdarstellung (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor StationModelDivider = new CommonColor("StationModelDivider");

        /// <summary>
        /// enthält die Farbe des Label des Namens in der Stationdarstellung (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor StationModelName = new CommonColor("StationModelName");

        /// <summary>
        /// enthält die Farbe des Hintergrundes der Anzeige der Stationenansicht (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor StationMonitorDetailBackground = new CommonColor("StationMonitorDetailBackground");

        /// <summary>
        /// enthält die Farbe der  Gleisbezeichnung in der  Anzeige der Stationenansicht (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor StationMonitorDetailBadge = new CommonColor("StationMonitorDetailBadge");

        /// <summary>
        /// enthält die Farbe der  Trennstriche in der  Anzeige der Stationenansicht (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor StationMonitorDetailDivider = new CommonColor("StationMonitorDetailDivider");

        /// <summary>
        /// enthält die Farbe des aktiven Favoriten in der  Anzeige der Stationenansicht (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor StationMonitorDetailFavouriteImageActive = new CommonColor("StationMonitorDetailFavouriteImageActive");

        /// <summary>
        /// enthält die Farbe des inaktiven Favoriten in der  Anzeige der Stationenansicht (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor StationMonitorDetailFavouriteImageInactive = new CommonColor("StationMonitorDetailFavouriteImageInactive");

        /// <summary>
        /// enthält die Farbe des Verkehrs Indikator in der  Anzeige der Stationenansicht (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor StationMonitorDetailIndicator = new CommonColor("StationMonitorDetailIndicator");

        /// <summary>
        /// enthält die Farbe des Informationten Hintergrundes in der  Anzeige der Stationenansicht (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor StationMonitorDetailInfoBackground = new CommonColor("StationMonitorDetailInfoBackground");

        /// <summary>
        /// enthält die Farbe des Schattens in der  Anzeige der Stationenansicht (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor StationMonitorDetailShadow = new CommonColor("StationMonitorDetailShadow");

        /// <summary>
        /// enthält die Farbe des Textes in der  Anzeige der Stationenansicht (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor StationMonitorDetailText = new CommonColor("StationMonitorDetailText");

        /// <summary>
        /// enthält die Farbe des Texts in Information-Hintergrund (harmonische/relationierten)
        /// </summary>
        public static IColor StationMonitorDetailTextInfo = new CommonColor("StationMonitorDetailTextInfo");

        /// <summary>
        /// enthält die Farbe der Standortbildzeichnung in der Stationansichtan* (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor StationMonitorDetailTypedLocationImage = new CommonColor("StationMonitorDetailTypedLocationImage");

        /// <summary>
        /// enthält die Farbe des StationenmonitorFilterimageundzeit-Hintergrund (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor StationMonitorFilterAndTimeBackground = new CommonColor("StationMonitorFilterAndTimeBackground");

        /// <summary>
        /// enthält die Farbe des Hintergrundes der StationenmonitorEingabeansicht (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor StationMonitorInputBackground = new CommonColor("StationMonitorInputBackground");

        /// <summary>
        /// enthält die Farbe des letzten Suchen der StationenmonitorEingabeansicht (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor StationMonitorLastSearches = new CommonColor("StationMonitorLastSearches");

        /// <summary>
        /// enthält die Farbe de Standortbildzeichnung der StationenmonitorEingabeansicht (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor StationMonitorLocationImage = new CommonColor("StationMonitorLocationImage");

        /// <summary>
        /// enthält die Farbe des Hintergrundes der StationenmonitorModel (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor StationMonitorModelBackground = new CommonColor("StationMonitorModelBackground");

        /// <summary>
        /// enthält die Farbe der Trennstriche der StationenmonitorModel (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor StationMonitorModelDivider = new CommonColor("StationMonitorModelDivider");

        /// <summary>
        /// enthält die Farbe des Schattens der StationenmonitorModel (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor StationMonitorModelShadow = new CommonColor("StationMonitorModelShadow");

        /// <summary>
        /// enthält die Farbe des Texts der StationenmonitorModel (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor StationMonitorModelText = new CommonColor("StationMonitorModelText");

        /// <summary>
        /// enthält die Farbe des StoptType der StationenmonitorModel (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor StationMonitorStopType = new CommonColor("StationMonitorStopType");

        /// <summary>
        ///enthält die Farbe des TimeImage der StationenmonitorModel (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor StationMonitorTimeImage = new CommonColor("StationMonitorTimeImage");

        /// <summary>
        /// enthält die Farbe des TimeLabel der StationenmonitorModel (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor StationMonitorTimeLabel = new CommonColor("StationMonitorTimeLabel");

        /// <summary>
        /// enthält die Farbe des Hintergrunds in der Statusleiste
        /// </summary>
        public static IColor StatusbarBackground = new CommonColor("StatusbarBackground");

        /// <summary>
        /// enthät die Farbe des Hintergrunds in der Statusleiste Android
        /// </summary>
        public static IColor StatusbarBackgroundAndroid = new CommonColor("StatusbarBackgroundAndroid");

        /// <summary>
        /// enthält die Farbe des Inhalts in der Statusleiste (Form ... )
        /// </summary>
        public static IColor StatusbarContent = new CommonColor("StatusbarContent");

        /// <summary>
        /// enthält die Farbe des aktuellen Stepper Wertes
        /// </summary>
        public static IColor StepperCurrentValueText = new CommonColor("StepperCurrentValueText");

        /// <summary>
        /// enthält die Farbe des Steppericons Background erhälten
        /// </summary>
        public static IColor StepperIconsBackground = new CommonColor("StepperIconsBackground");

        /// <summary>
        /// enthält die Farbe des Steppericons Foreground erhälten
        /// </summary>
        public static IColor StepperIconsForeground = new CommonColor("StepperIconsForeground");

        /// <summary>
        /// enthält die Farbe der Stepper item Background
        /// </summary>
        public static IColor StepperItemBackground = new CommonColor("StepperItemBackground");

        /// <summary>
        /// enthält die Farbe des Steppericons DEscription
        /// </summary>
        public static IColor StepperItemDescription = new CommonColor("StepperItemDescription");

        /// <summary>
        /// enthält die Farbeder Hintergrundfarbe der SubscriptionDisplayModel
        /// </summary>
        public static IColor SubscriptionDisplayModelBackground = new CommonColor("SubscriptionDisplayModelBackground");

        /// <summary>
        /// enthält die Farbe des Bildes der Abo-Anzeigenkopie (harmonische/rele4_179_beliert)
        /// </summary>
        public static IColor SubscriptionDisplayModelImage = new CommonColor("SubscriptionDisplayModelImage");

        /// <summary>
        /// enthält die Farbe der Linien der Abo-Anzeigenkopie (harmonische/rele4_179_beliert)
        /// </summary>
        public static IColor SubscriptionDisplayModelLine = new CommonColor("SubscriptionDisplayModelLine");

        /// <summary>
        /// enthält die Farbe der Texts der Abo-Anzeigenkopie (harmonische/rele4_179_beliert)
        /// </summary>
        public static IColor SubscriptionDisplayModelText = new CommonColor("SubscriptionDisplayModelText");

        /// <summary>
        /// enthält die Farbe des Hintergrundes im SwitchItem
        /// </summary>
        public static IColor SwitchItemBackground = new CommonColor("SwitchItemBackground");

        /// <summary>
        /// enthält die Farbe der Details im SwitchItem
        /// </summary>
        public static IColor SwitchItemDetail = new CommonColor("SwitchItemDetail");

        /// <summary>
        /// enthält die Farbe der Trennstriche im SwitchItem
        /// </summary>
        public static IColor SwitchItemDivider = new CommonColor("SwitchItemDivider");

        /// <summary>
        /// enthält die Farbe der Haupttexts im SwitchItem
        /// </summary>
        public static IColor SwitchItemHeader = new CommonColor("SwitchItemHeader");

        /// <summary>
        /// enthält die Farbe der des Details im Inverted SwitchItem
        /// </summary>
        public static IColor SwitchItemInvertedDetail = new CommonColor("SwitchItemInvertedDetail");

        /// <summary>
        /// enthält die Farbe des Trennstriches im Inverted SwitchItem
        /// </summary>
        public static IColor SwitchItemInvertedDivider = new CommonColor("SwitchItemInvertedDivider");

        /// <summary>
        /// enthält die Farbe des Haupttexts im Inverted SwitchItem
        /// </summary>
        public static IColor SwitchItemInvertedHeader = new CommonColor("SwitchItemInvertedHeader");

        /// <summary>
        /// enthål die Farbe des HintergrundesSchalters im Inverted SwitchItem
        /// </summary>
        public static IColor SwitchItemInvertedSwitchBackground = new CommonColor("SwitchItemInvertedSwitchBackground");

        /// <summary>
        /// enthål die Farbe des Schalters inverted und nicht aktiv im SwitchItem
        /// </summary>
        public static IColor SwitchItemInvertedSwitchTint = new CommonColor("SwitchItemInvertedSwitchTint");

        /// <summary>
        /// enthål die Farbe des Schalters inverted und aktiv im SwitchItem
        /// </summary>
        public static IColor SwitchItemInvertedSwitchTintOn = new CommonColor("SwitchItemInvertedSwitchTintOn");

        /// <summary>
        /// enthålt die Farbe des HintergrundesSchalters des Schalters für das SwitchItem
        /// </summary>
        public static IColor SwitchItemSwitchBackground = new CommonColor("SwitchItemSwitchBackground");

        /// <summary>
        /// enthålt die Farbe der Schalters des Schalters für das SwitchItem
        /// </summary>
        public static IColor SwitchItemSwitchTint = new CommonColor("SwitchItemSwitchTint");

        /// <summary>
        /// enthålt die Farbe des Schalters aktiv des Schalters für das SwitchItem
        /// </summary>
        public static IColor SwitchItemSwitchTintOn = new CommonColor("SwitchItemSwitchTintOn");

        /// <summary>
        /// enthål die Farbe des tabbar Backgrounds
        /// </summary>
        public static IColor TabBackground = new CommonColor("TabBackground");

        /// <summary>
        /// enthål die Farbe des selektierten tabbar Backgrounds
        /// </summary>
        public static IColor TabBackgroundSelected = new CommonColor("TabBackgroundSelected");

        /// <summary>
        /// enthält die Farbe des Hintergrunds auf den Navigationsknöpfen
        /// </summary>
        public static IColor TabCategoryButtonBackgroundActive = new CommonColor("TabCategoryButtonBackgroundActive");

        /// <summary>
        /// enthält die Farbe des inkativen Hintergrundes auf den Navigationsknöpfen
        /// </summary>
        public static IColor TabCategoryButtonBackgroundInactive = new CommonColor("TabCategoryButtonBackgroundInactive");

        /// <summary>
        /// enthält die Farbe des Rahmens auf den Navigationsknöpfen
        /// </summary>
        public static IColor TabCategoryButtonBorderActive = new CommonColor("TabCategoryButtonBorderActive");

        /// <summary>
        /// enthält die Farbe des inaktiven Rahmens auf den Navigationsknöpfen
        /// </summary>
        public static IColor TabCategoryButtonBorderInactive = new CommonColor("TabCategoryButtonBorderInactive");

        /// <summary>
        /// enthält die Farbe der aktiven Navigationsbuttons
        /// </summary>
        public static IColor TabCategoryButtonContentActive = new CommonColor("TabCategoryButtonContentActive");

        /// <summary>
        /// enthält die Farbe der inaktiven Navigationsknöpfe
        /// </summary>
        public static IColor TabCategoryButtonContentInactive = new CommonColor("TabCategoryButtonContentInactive");

        /// <summary>
        /// enthål die Farbe des Sources der Tabbaritmen
        /// </summary>
        public static IColor TabContent = new CommonColor("TabContent");

        /// <summary>
        /// enthål die Farbe des selektierten Sources der Tabbaritems
        /// </summary>
        public static IColor TabContentSelected = new CommonColor("TabContentSelected");

        /// <summary>
        /// enthält die Farbe des Hintergrundes des Vollbildbuttons in der Haltestellenauswahlsansicht (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor TariffPointSelectionGoogleMapFullScreenButtonBackground = new CommonColor("TariffPointSelectionGoogleMapFullScreenButtonBackground");

        /// <summary>
        /// enthält die Farbe des Schattens des Vollbildbuttons in der Haltestellenauswahlsansicht (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor TariffPointSelectionGoogleMapFullScreenButtonShadow = new CommonColor("TariffPointSelectionGoogleMapFullScreenButtonShadow");

        /// <summary>
        /// enthält die Farbe des Tintc des Vollbildbuttons in der Haltestellenauswahlsansicht (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor TariffPointSelectionGoogleMapFullScreenButtonTint = new CommonColor("TariffPointSelectionGoogleMapFullScreenButtonTint");

        /// <summary>
        /// enthält die Farbe des Hintergrunds der Positionsbestimmung in der Haltestellenauswahlsansicht der Googlemap  (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor TariffPointSelectionGoogleMapLocateButtonBackground = new CommonColor("TariffPointSelectionGoogleMapLocateButtonBackground");

        /// <summary>
        /// enthält die Farbe des Schattens des Hintergrunds der Positionsbestimmung in der Haltestellenauswahlsansicht der Googlemap  (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor TariffPointSelectionGoogleMapLocateButtonShadow = new CommonColor("TariffPointSelectionGoogleMapLocateButtonShadow");

        /// <summary>
        /// enthält die Farbe des Tintsdes Hintergrunds der Positionsbestimmung in der Haltestellenauswahlsansicht der Googlemap  (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor TariffPointSelectionGoogleMapLocateButtonTint = new CommonColor("TariffPointSelectionGoogleMapLocateButtonTint");

        /// <summary>
        /// enthält die Farbe der Label des Names in der Haltestellenauswahlsansicht der Googlemap (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor TariffPointSelectionGoogleMapNoStationsLabel = new CommonColor("TariffPointSelectionGoogleMapNoStationsLabel");

        /// <summary>
        /// enthält die Farbe des Hintergrundes des Namens in der Haltestellenauswahlsansicht der Googlemap (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor TariffPointSelectionGoogleMapNoStationsLabelBackground = new CommonColor("TariffPointSelectionGoogleMapNoStationsLabelBackground");

        /// <summary>
        /// enthält die Farbe des Ladebildschirms in der Haltestellenauswahlsansicht der Googlemap (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor TariffPointSelectionGoogleMapSpinner = new CommonColor("TariffPointSelectionGoogleMapSpinner");

        /// <summary>
        /// enthält die Farbe des Ladebildschirm BG in der Haltestellenauswahlsansicht der Googlemap (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor TariffPointSelectionGoogleMapSpinnerBackground = new CommonColor("TariffPointSelectionGoogleMapSpinnerBackground");

        /// <summary>
        /// enthält die Farbe des Ladebildschirm Schatten in der Haltestellenauswahlsansicht der Googlemap (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor TariffPointSelectionGoogleMapSpinnerShadow = new CommonColor("TariffPointSelectionGoogleMapSpinnerShadow");

        /// <summary>
        /// enthål die Farbe des Headers für die TariffPointSelectionTabPageView
        /// </summary>
        public static IColor TariffPointSelectionHeader = new CommonColor("TariffPointSelectionHeader");

        /// <summary>
        /// enhält die Farbe des selectedStation überschrift und Bild (harmonische/rele4_179_beliert))
        /// </summary>
        public static IColor TariffPointSelectionMapSelectedStation = new CommonColor("TariffPointSelectionMapSelectedStation");

        /// <summary>
        /// enthält die Farbe des Hintergrundfarbe der NoGPSControl-NezwerkeAnbür
        /// </summary>
        public static IColor TariffPointSelectionNoGPSBackground = new CommonColor("TariffPointSelectionNoGPSBackground");

        /// <summary>
        /// enhält die Farbe des Bildes der NoGPSControl-NezwerkeAnbür(harmonische/relationierten)
        /// </summary>
        public static IColor TariffPointSelectionNoGPSImage = new CommonColor("TariffPointSelectionNoGPSImage");

        /// <summary>
        /// enhält die Farbe des Labels der NoGPSControl-NezwerkeAnbür(harmonische/relationierten)
        /// </summary>
        public static IColor TariffPointSelectionNoGPSLabel = new CommonColor("TariffPointSelectionNoGPSLabel");

        /// <summary>
        /// enhält die Farbe des LabelClickbutton der NoGPSControl-NezwerkeAnbür(harmonische/relationierten)
        /// </summary>
        public static IColor TariffPointSelectionNoGPSLabelClick = new CommonColor("TariffPointSelectionNoGPSLabelClick");

        /// <summary>
        /// enthält die Farbe des Suchtext-Löschen-Bildes der TariffPointSelectionTabPageView
        /// </summary>
        public static IColor TariffPointSelectionSearchDeleteSearchTextImage = new CommonColor("TariffPointSelectionSearchDeleteSearchTextImage");

        /// <summary>
        /// enthält die Farbe des Devider der TariffPointSelectionTabPageView
        /// </summary>
        public static IColor TariffPointSelectionSearchDivider = new CommonColor("TariffPointSelectionSearchDivider");

        /// <summary>
        /// enthält die Farbe des ImagesSearch der TariffPointSelectionTabPageView
        /// </summary>
        public static IColor TariffPointSelectionSearchImage = new CommonColor("TariffPointSelectionSearchImage");

        /// <summary>
        /// enthält die Farbe des Bildes der TariffPointSelectionTabPageView
        /// </summary>
        public static IColor TariffPointSelectionSearchImages = new CommonColor("TariffPointSelectionSearchImages");

        /// <summary>
        /// enthält die Farbe des Texts im Bild der TariffPointSelectionTabPageView
        /// </summary>
        public static IColor TariffPointSelectionSearchImagesText = new CommonColor("TariffPointSelectionSearchImagesText");

        /// <summary>
        /// enthålt die Farbe des Hintergrunds der SelectButton der TariffPointSelectionTabPageView
        /// </summary>
        public static IColor TariffPointSelectionSelectButtonHoldingBackground = new CommonColor("TariffPointSelectionSelectButtonHoldingBackground");

        /// <summary>
        /// enthålt die Farbe des Schattens der SelectButton der TariffPointSelectionTabPageView
        /// </summary>
        public static IColor TariffPointSelectionSelectButtonHoldingShadow = new CommonColor("TariffPointSelectionSelectButtonHoldingShadow");

        /// <summary>
        /// enthält die Farbe des ZoneName in der Productgroupsansicht (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor TariffZoneName = new CommonColor("TariffZoneName");

        /// <summary>
        /// enthält die Farbe des Enquiry Hintergrundes f?r End, Startpunkt und sonstige Textfelder
        /// </summary>
        public static IColor TextInputWidgetEnquiryTextFieldBackground = new CommonColor("TextInputWidgetEnquiryTextFieldBackground");

        /// <summary>
        /// enthält die Farbe des Enquiry Rahmens f?r End, Startpunkt und sonstige Textfelder
        /// </summary>
        public static IColor TextInputWidgetEnquiryTextFieldBorder = new CommonColor("TextInputWidgetEnquiryTextFieldBorder");

        /// <summary>
        /// enthält die Farbe des Enquiry Hintergrundes f?r End, Startpunkt und sonstige bearbeitete Textfelder
        /// </summary>
        public static IColor TextInputWidgetEnquiryTextFieldHighlightedBackground = new CommonColor("TextInputWidgetEnquiryTextFieldHighlightedBackground");

        /// <summary>
        /// enthält die Farbe des Enquiry Textplatzhalters f?r End, Startpunkt und sonstige Textfelder
        /// </summary>
        public static IColor TextInputWidgetEnquiryTextFieldPlaceholder = new CommonColor("TextInputWidgetEnquiryTextFieldPlaceholder");

        /// <summary>
        /// enthält die Farbe des Enquiry Texts f?r End, Startpunkt und sonstige Textfelder
        /// </summary>
        public static IColor TextInputWidgetEnquiryTextFieldText = new CommonColor("TextInputWidgetEnquiryTextFieldText");

        /// <summary>
        /// enthält die Farbe des Hintergrunds des TextItems
        /// </summary>
        public static IColor TextItemBackground = new CommonColor("TextItemBackground");

        /// <summary>
        /// enthält die Farbe des Vordergrundtextes im TextItem
        /// </summary>
        public static IColor TextItemText = new CommonColor("TextItemText");

        /// <summary>
        /// enthält die Farbe des Textes im TextItemText für die CreditCardLogPayInfo
        /// </summary>
        public static IColor TextItemTextCreditCardLogPayInfo = new CommonColor("TextItemTextCreditCardLogPayInfo");

        /// <summary>
        /// enthält die Farbe des Ticketsansicht-Hintergrundes (Model) (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor TicketBackground = new CommonColor("TicketBackground");

        /// <summary>
        /// enthält die Farbe der Ticketgruppe Präsentation in der Ticketsansicht (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor TicketGroupPresentationHeader = new CommonColor("TicketGroupPresentationHeader");

        /// <summary>
        /// enthält die Farbe des Hintergrunds des Ticketsverlaufsitems in der Ticketsansicht (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor TicketHistoryItemBackground = new CommonColor("TicketHistoryItemBackground");

        /// <summary>
        /// enthält die Farbe des Details des Ticketsverlaufsitems in der Ticketsansicht (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor TicketHistoryItemDetail = new CommonColor("TicketHistoryItemDetail");

        /// <summary>
        /// enthält die Farbe der Header des Ticketsverlaufsitems in der Ticketsansicht (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor TicketHistoryItemHeader = new CommonColor("TicketHistoryItemHeader");

        /// <summary>
        /// enthält die Farbe des Indikatorenbilds des Ticketsverlaufsitems in der Ticketsansicht (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor TicketHistoryItemIndicatorImage = new CommonColor("TicketHistoryItemIndicatorImage");

        /// <summary>
        /// enthält die Farbe des BackgroundItmes im Ticketshalter signalisieren die Ticketsansicht (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor TicketHolderItemBackground = new CommonColor("TicketHolderItemBackground");

        /// <summary>
        /// enthält die Farbe des Rahmens im TicketsShalteritem signalisieren die Ticketsansicht (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor TicketHolderItemBorder = new CommonColor("TicketHolderItemBorder");

        /// <summary>
        /// enthält die Farbe des Details im TicketsShalteritem signalisieren die Ticketsansicht (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor TicketHolderItemDetail = new CommonColor("TicketHolderItemDetail");

        /// <summary>
        ///  enthält die Farbe des Headerim  im TicketsShalteritem signalisieren die Ticketsansicht (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor TicketHolderItemHeader = new CommonColor("TicketHolderItemHeader");

        /// <summary>
        /// enthält die Farbe des BackgroundItmes im Ticket die Ticketsansicht (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor TicketItemBackground = new CommonColor("TicketItemBackground");

        /// <summary>
        /// enthält die Farbe des Start im Ticket die Ticketsansicht (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor TicketItemFrom = new CommonColor("TicketItemFrom");

        /// <summary>
        /// enthält die Farbe der Beschreibung im Start im Ticket die Ticketsansicht (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor TicketItemFromDesc = new CommonColor("TicketItemFromDesc");

        /// <summary>
        /// enthält die Farbe der Kopfzeile im Start im Ticket die Ticketsansicht (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor TicketItemHeader = new CommonColor("TicketItemHeader");

        /// <summary>
        /// enthält die Farbe der inwieweit Fokussierten zusammenhängenden Ticket die Ticketsansicht (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor TicketItemHoldingBackground = new CommonColor("TicketItemHoldingBackground");

        /// <summary>
        /// enthät die Farbe des der IndikatorImage im Ticket die Ticketsansicht (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor TicketItemIndicatorImage = new CommonColor("TicketItemIndicatorImage");

        /// <summary>
        /// enthät die Farbe des Kaufdatums im Ticket die Ticketsansicht (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor TicketItemPurchaseDate = new CommonColor("TicketItemPurchaseDate");

        /// <summary>
        /// enthät die Farbe des Schatten am im Ticket die Ticketsansicht (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor TicketItemShadow = new CommonColor("TicketItemShadow");

        /// <summary>
        /// enthät die Farbe der Gültigkeit im  Ticket die Ticketsansicht (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor TicketItemSpatialValidity = new CommonColor("TicketItemSpatialValidity");

        /// <summary>
        /// enthält die Farbe des bis am Ticket die Ticketsansicht (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor TicketItemTo = new CommonColor("TicketItemTo");

        /// <summary>
        /// enthält die Farbe der Beschreibung bis am Ticket die Ticketsansicht (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor TicketItemToDesc = new CommonColor("TicketItemToDesc");

        /// <summary>
        /// enthält die Farbe der Gültigkeit  am Ticket die Ticketsansicht (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor TicketItemValidFrom = new CommonColor("TicketItemValidFrom");

        /// <summary>
        /// enthält die Farbe der Gültigkeit (seit) am Ticket die Ticketsansicht (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor TicketItemValidSince = new CommonColor("TicketItemValidSince");

        /// <summary>
        /// enthält die Farbe der Gültigkeit (bis) am Ticket die Ticketsansicht (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor TicketItemValidUntil = new CommonColor("TicketItemValidUntil");

        /// <summary>
        /// enthàlt die Farbe des Ticketenergänzende Information auf der Linie die Ticketsansicht (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor TicketItemVia = new CommonColor("TicketItemVia");

        /// <summary>
        /// enthàlt die Farbe der Beschreibung für Ticketenergänzende Information auf der Linie in der Ticketsansicht (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor TicketItemViaDesc = new CommonColor("TicketItemViaDesc");

        /// <summary>
        /// enthàlt die Farbe des Hintergrundes für das Ende der ProgressBar in der Ticketsansicht (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor TicketProgressBarInvalidEndBackground = new CommonColor("TicketProgressBarInvalidEndBackground");

        /// <summary>
        /// enthàlt die Farbe des fordersten Plans für das Ende der ProgressBar in der Ticketsansicht (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor TicketProgressBarInvalidEndForeground = new CommonColor("TicketProgressBarInvalidEndForeground");

        /// <summary>
        /// enthàlt die Farbe des Hintergrundes für den Anfang der ProgressBar in der Ticketsansicht (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor TicketProgressBarInvalidStartBackground = new CommonColor("TicketProgressBarInvalidStartBackground");

        /// <summary>
        /// enthàlt die Farbe des fordersten Plans für den Anfang der ProgressBar in der Ticketsansicht (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor TicketProgressBarInvalidStartForeground = new CommonColor("TicketProgressBarInvalidStartForeground");

        /// <summary>
        /// enthàlt die Farbe des fordersten Plans für die Time in der ProgressBar in der Ticketsansicht (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor TicketProgressBarInvalidTime = new CommonColor("TicketProgressBarInvalidTime");

        /// <summary>
        /// enthält die Farbe des Hintergrunds  in das Ende der Fortschrittsleiste in der Ticketsansicht (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor TicketProgressBarValidEndBackground = new CommonColor("TicketProgressBarValidEndBackground");

        /// <summary>
        /// enthàlt die Farbe des fordersten Plans  in das Ende der Fortschrittsleiste in der Ticketsansicht (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor TicketProgressBarValidEndForeground = new CommonColor("TicketProgressBarValidEndForeground");

        /// <summary>
        /// enthàlt die Farbe des Hintergrundes im Anfang der ProgressBar in der Ticketsansicht (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor TicketProgressBarValidStartBackground = new CommonColor("TicketProgressBarValidStartBackground");

        /// <summary>
        /// enthàlt die Farbe des fordersten Plans im Anfang der ProgressBar in der Ticketsansicht (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor TicketProgressBarValidStartForeground = new CommonColor("TicketProgressBarValidStartForeground");

        /// <summary>
        /// enthàlt die Farbe der ValidTime in der ProgressBar in der Ticketsansicht (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor TicketProgressBarValidTime = new CommonColor("TicketProgressBarValidTime");

        /// <summary>
        /// enthàlt die Farbe des  Ladefelds des TicketShop
        /// </summary>
        public static IColor TicketShopLoadingDescription = new CommonColor("TicketShopLoadingDescription");

        /// <summary>
        /// enthàlt die Farbe des Ladespinners des TicketShops
        /// </summary>
        public static IColor TicketShopLoadingSpinner = new CommonColor("TicketShopLoadingSpinner");

        /// <summary>
        /// enthält die Farbe des Ticketskopfzeilemuster-Hintergrundes (Model) (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor TicketShopPatternCartButtonBackground = new CommonColor("TicketShopPatternCartButtonBackground");

        /// <summary>
        /// enthàlt die Farbe des Inhaltes des Karten-Musters in der Ticketsansicht (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor TicketShopPatternCartButtonContent = new CommonColor("TicketShopPatternCartButtonContent");

        /// <summary>
        /// enthàlt die Farbe der Ticketskopfzeilemuster in der Ticketsansicht (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor TicketShopPatternTitle = new CommonColor("TicketShopPatternTitle");
        
        /// <summary>
        /// enthält die Farbe des Hintergrundes der TravelEnquiryConnectionModel
        /// </summary>
        public static IColor TravelEnquiryConnectionModelBackground = new CommonColor("TravelEnquiryConnectionModelBackground");

        /// <summary>
        /// enthält die Farbe der Trennstriche der TravelEnquiryConnectionModel
        /// </summary>
        public static IColor TravelEnquiryConnectionModelDivider = new CommonColor("TravelEnquiryConnectionModelDivider");

        /// <summary>
        /// enthät die Farbe des Bildes der TravelEnquiryConnectionModel
        /// </summary>
        public static IColor TravelEnquiryConnectionModelImage = new CommonColor("TravelEnquiryConnectionModelImage");

        /// <summary>
        /// enthät die Farbe des Schattens der TravelEnquiryConnectionModel
        /// </summary>
        public static IColor TravelEnquiryConnectionModelShadow = new CommonColor("TravelEnquiryConnectionModelShadow");

        /// <summary>
        /// enthät die Farbe des Semitextes der TravelEnquiryConnectionModel
        /// </summary>
        public static IColor TravelEnquiryConnectionModelText = new CommonColor("TravelEnquiryConnectionModelText");

        /// <summary>
        /// enhält die Farbe der Hintergrundfarbe der TravelInformationansicht (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor TravelInformationModelBackground = new CommonColor("TravelInformationModelBackground");

        /// <summary>
        /// enhält die Farbe der Trennstriche der TravelInformationansicht (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor TravelInformationModelDivider = new CommonColor("TravelInformationModelDivider");

        /// <summary>
        /// enhält die Farbe des Schatten im Hintergrund der TravelInformationansicht (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor TravelInformationModelShadow = new CommonColor("TravelInformationModelShadow");

        /// <summary>
        /// enhält die Farbe der Details  in der TravelInformationansicht (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor TravelInformationModelText = new CommonColor("TravelInformationModelText");

        /// <summary>
        /// enthält die Farbe des Ziel-Labels in der Verbindungsverbindungsliste (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor TravelPointsDestination = new CommonColor("TravelPointsDestination");

        /// <summary>
        /// enthält die Farbe der Beschreibung in der Ziel-Labels in der Verbindungsverbindungsliste (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor TravelPointsDestinationDescription = new CommonColor("TravelPointsDestinationDescription");

        /// <summary>
        /// enthält die Farbe des Abfahrt-Labels in der Verbindungsverbindungsliste (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor TravelPointsStart = new CommonColor("TravelPointsStart");

        /// <summary>
        /// enthält die Farbe der Beschreibung in der Abfahrt-Labels in der Verbindungsverbindungsliste (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor TravelPointsStartDescription = new CommonColor("TravelPointsStartDescription");

        /// <summary>
        /// enthält die Farbe der VIA in der Verbindungsverbindungsliste (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor TravelPointsVia = new CommonColor("TravelPointsVia");

        /// <summary>
        ///  enthält die Farbe der Beschreibung  in der VIA in der Verbindungsverbindungsliste (harmonische/rele_4179_beliert)
        /// </summary>
        public static IColor TravelPointsViaDescription = new CommonColor("TravelPointsViaDescription");

        /// <summary>
        /// enthát die Farbe des Hintergrundes UserNotificationTicketSchhop
        /// </summary>
        public static IColor UserNotificationTicketShopBackground = new CommonColor("UserNotificationTicketShopBackground");

        /// <summary>
        ///  enthát die Farbe der Front UserNotificationTicketSchop
        /// </summary>
        public static IColor UserNotificationTicketShopForeground = new CommonColor("UserNotificationTicketShopForeground");

        /// <summary>
        /// enthát die Farbe des Hintergrundes UserNotificationTicketWallet
        /// </summary>
        public static IColor UserNotificationTicketWalletBackground = new CommonColor("UserNotificationTicketWalletBackground");

        /// <summary>
        ///  enthát die Farbe der Front UserNotificationTicketWallet
        /// </summary>
        public static IColor UserNotificationTicketWalletForeground = new CommonColor("UserNotificationTicketWalletForeground");

        /// <summary>
        /// enthält die Farbe des Buttons zu den Favoriten in der Walletansicht (harmonische/rele_4179_beliert_
        /// </summary>
        public static IColor WalletFavoriteButton = new CommonColor("WalletFavoriteButton");

        /// <summary>
        /// enthält die Farbe des Buttons zu den letzten Suchen in der Walletansicht (harmonische/rele_4179_beliert_
        /// </summary>
        public static IColor WalletHistoryButton = new CommonColor("WalletHistoryButton");

        /// <summary>
        /// enthält das Image Farbe in der Walletansicht (harmonische/rele_4179_beliert_
        /// </summary>
        public static IColor WalletImage = new CommonColor("WalletImage");

        /// <summary>
        /// enthält das ImageLabel Farbe in der Walletansicht (harmonische/rele_4179_beliert_
        /// </summary>
        public static IColor WalletImageLabel = new CommonColor("WalletImageLabel");

        #endregion
    }
}
