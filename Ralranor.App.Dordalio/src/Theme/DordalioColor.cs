/*
 * Defines the app's named color entries as static IColor fields, each built from the string of its
 * own field name. Every initializer passes nameof(itself) through the DordalioColor constructor to
 * CommonColor, so the name the base receives always matches the identifier. For example,
 * CiboCheckOutButtonBackground hands "CiboCheckOutButtonBackground" to CommonColor. What is done
 * with that name is decided in CommonColor. This class only supplies the names and one
 * IColor-typed handle per entry. All fields are created once, during the type's static
 * initialization, before any of them is first read.
 */
using Ralranor.App.Common.Theme;
using Ralranor.App.Core.Contracts.UserInterface.Style;

namespace Ralranor.App.Dordalio.Theme
{
    /// <summary>
    /// Adds no state or behavior beyond its constructor. Its IColor implementation comes from
    /// CommonColor, because the assignments to IColor fields compile and this class declares no
    /// interface of its own. Callers see each entry only through the IColor interface.
    /// </summary>
    public class DordalioColor : CommonColor
    {
        /// <summary>
        /// Forwards the name unchanged to CommonColor. The constructor is public, so code elsewhere
        /// can create further colors with any name, not only the ones listed in this class.
        /// </summary>
        public DordalioColor(string name)
            : base(name)
        {
        }

        /// <summary>
        /// Each initializer uses nameof, so renaming a field also changes the string handed to
        /// CommonColor, and anything keyed on the old string would no longer match it. The
        /// Cibo-prefixed entries are grouped by screen element in the next part of the name, such
        /// as CheckOutButton, Onboarding, Overlay, PriceListing or Station. Within each element,
        /// the parts are usually Background, Border and Content.
        /// </summary>
        public static IColor CiboButtonAddStationManuallyBackground = new DordalioColor(nameof(CiboButtonAddStationManuallyBackground));
        public static IColor CiboButtonAddStationManuallyBorder = new DordalioColor(nameof(CiboButtonAddStationManuallyBorder));
        public static IColor CiboButtonAddStationManuallyContent = new DordalioColor(nameof(CiboButtonAddStationManuallyContent));
        public static IColor CiboCheckOutButtonBackground = new DordalioColor(nameof(CiboCheckOutButtonBackground));
        public static IColor CiboCheckOutButtonBorder = new DordalioColor(nameof(CiboCheckOutButtonBorder));
        public static IColor CiboCheckOutButtonContent = new DordalioColor(nameof(CiboCheckOutButtonContent));
        /// <summary>
        /// The Disabled variants are separate instances with their own names. Showing a button as
        /// disabled means picking these fields instead of the plain ones; nothing in this class
        /// switches between them.
        /// </summary>
        public static IColor CiboCheckOutButtonDisabledBackground = new DordalioColor(nameof(CiboCheckOutButtonDisabledBackground));
        public static IColor CiboCheckOutButtonDisabledBorder = new DordalioColor(nameof(CiboCheckOutButtonDisabledBorder));
        public static IColor CiboCheckOutButtonDisabledContent = new DordalioColor(nameof(CiboCheckOutButtonDisabledContent));
        public static IColor CiboCheckOutCompleteContent = new DordalioColor(nameof(CiboCheckOutCompleteContent));
        public static IColor CiboCheckOutContactContent = new DordalioColor(nameof(CiboCheckOutContactContent));
        public static IColor CiboCounterTextColor = new DordalioColor(nameof(CiboCounterTextColor));
        public static IColor CiboEditPayMethodTint = new DordalioColor(nameof(CiboEditPayMethodTint));
        public static IColor CiboFirstClassSwitchBackground = new DordalioColor(nameof(CiboFirstClassSwitchBackground));
        public static IColor CiboHeaderTextColor = new DordalioColor(nameof(CiboHeaderTextColor));
        public static IColor CiboLoadingIndicatorBackgroundColor = new DordalioColor(nameof(CiboLoadingIndicatorBackgroundColor));
        public static IColor CiboLoadingIndicatorContentColor = new DordalioColor(nameof(CiboLoadingIndicatorContentColor));
        public static IColor CiboOnboardingBackground = new DordalioColor(nameof(CiboOnboardingBackground));
        /// <summary>
        /// Onboarding entries come in four numbered sets, First to Fourth, and each set has
        /// Description, Header and Title. A further page would need all three new fields, added
        /// alongside the shared PageControl and Skip entries.
        /// </summary>
        public static IColor CiboOnboardingFirstDescription = new DordalioColor(nameof(CiboOnboardingFirstDescription));
        public static IColor CiboOnboardingFirstHeader = new DordalioColor(nameof(CiboOnboardingFirstHeader));
        public static IColor CiboOnboardingFirstTitle = new DordalioColor(nameof(CiboOnboardingFirstTitle));
        public static IColor CiboOnboardingFourthDescription = new DordalioColor(nameof(CiboOnboardingFourthDescription));
        public static IColor CiboOnboardingFourthHeader = new DordalioColor(nameof(CiboOnboardingFourthHeader));
        public static IColor CiboOnboardingFourthTitle = new DordalioColor(nameof(CiboOnboardingFourthTitle));
        /// <summary>
        /// PageControl and PageControlCurrent are separate entries, so the current page indicator
        /// can be colored apart from the others.
        /// </summary>
        public static IColor CiboOnboardingPageControl = new DordalioColor(nameof(CiboOnboardingPageControl));
        public static IColor CiboOnboardingPageControlCurrent = new DordalioColor(nameof(CiboOnboardingPageControlCurrent));
        public static IColor CiboOnboardingSecondDescription = new DordalioColor(nameof(CiboOnboardingSecondDescription));
        public static IColor CiboOnboardingSecondHeader = new DordalioColor(nameof(CiboOnboardingSecondHeader));
        public static IColor CiboOnboardingSecondTitle = new DordalioColor(nameof(CiboOnboardingSecondTitle));
        public static IColor CiboOnboardingSkip = new DordalioColor(nameof(CiboOnboardingSkip));
        public static IColor CiboOnboardingThirdDescription = new DordalioColor(nameof(CiboOnboardingThirdDescription));
        public static IColor CiboOnboardingThirdHeader = new DordalioColor(nameof(CiboOnboardingThirdHeader));
        public static IColor CiboOnboardingThirdTitle = new DordalioColor(nameof(CiboOnboardingThirdTitle));
        /// <summary>
        /// The Overlay entries cover the overlay's background, texts, two buttons and a switch. The
        /// primary button has only Background and Content, while the secondary one also has a
        /// Border entry.
        /// </summary>
        public static IColor CiboOverlayBackground = new DordalioColor(nameof(CiboOverlayBackground));
        public static IColor CiboOverlayDetailTextColor = new DordalioColor(nameof(CiboOverlayDetailTextColor));
        public static IColor CiboOverlayDontShowAgainSwitchBackground = new DordalioColor(nameof(CiboOverlayDontShowAgainSwitchBackground));
        public static IColor CiboOverlayDontShowAgainSwitchDetail = new DordalioColor(nameof(CiboOverlayDontShowAgainSwitchDetail));
        public static IColor CiboOverlayDontShowAgainSwitchDivider = new DordalioColor(nameof(CiboOverlayDontShowAgainSwitchDivider));
        public static IColor CiboOverlayDontShowAgainSwitchHeader = new DordalioColor(nameof(CiboOverlayDontShowAgainSwitchHeader));
        public static IColor CiboOverlayDontShowAgainSwitchTint = new DordalioColor(nameof(CiboOverlayDontShowAgainSwitchTint));
        /// <summary>
        /// TintOn is a distinct entry from Tint, so the on and off states of this switch can be
        /// given different colors.
        /// </summary>
        public static IColor CiboOverlayDontShowAgainSwitchTintOn = new DordalioColor(nameof(CiboOverlayDontShowAgainSwitchTintOn));
        public static IColor CiboOverlayHeaderTextColor = new DordalioColor(nameof(CiboOverlayHeaderTextColor));
        public static IColor CiboOverlayPrimaryButtonBackground = new DordalioColor(nameof(CiboOverlayPrimaryButtonBackground));
        public static IColor CiboOverlayPrimaryButtonContent = new DordalioColor(nameof(CiboOverlayPrimaryButtonContent));
        public static IColor CiboOverlaySecondaryButtonBackground = new DordalioColor(nameof(CiboOverlaySecondaryButtonBackground));
        public static IColor CiboOverlaySecondaryButtonBorder = new DordalioColor(nameof(CiboOverlaySecondaryButtonBorder));
        public static IColor CiboOverlaySecondaryButtonContent = new DordalioColor(nameof(CiboOverlaySecondaryButtonContent));
        /// <summary>
        /// This is separate from CiboOverlayBackground, so the two backgrounds can be set
        /// independently.
        /// </summary>
        public static IColor CiboOverlayTransparentBackground = new DordalioColor(nameof(CiboOverlayTransparentBackground));
        public static IColor CiboPriceListingAdditionalDescription = new DordalioColor(nameof(CiboPriceListingAdditionalDescription));
        public static IColor CiboPriceListingBackground = new DordalioColor(nameof(CiboPriceListingBackground));
        public static IColor CiboPriceListingDescription = new DordalioColor(nameof(CiboPriceListingDescription));
        public static IColor CiboPriceListingDivider = new DordalioColor(nameof(CiboPriceListingDivider));
        public static IColor CiboPriceListingPrice = new DordalioColor(nameof(CiboPriceListingPrice));
        public static IColor CiboRefreshStationImageColor = new DordalioColor(nameof(CiboRefreshStationImageColor));
        public static IColor CiboSecondsTextColor = new DordalioColor(nameof(CiboSecondsTextColor));
        public static IColor CiboSelectStationListBackground = new DordalioColor(nameof(CiboSelectStationListBackground));
        public static IColor CiboStationBackground = new DordalioColor(nameof(CiboStationBackground));
        public static IColor CiboStationDistanceTextColor = new DordalioColor(nameof(CiboStationDistanceTextColor));
        public static IColor CiboStationDivider = new DordalioColor(nameof(CiboStationDivider));
        public static IColor CiboStationNameTextColor = new DordalioColor(nameof(CiboStationNameTextColor));
        /// <summary>
        /// CheckedIn and CheckedOut each get their own Background and Content pair. Choosing
        /// between them depends on a state held outside this class.
        /// </summary>
        public static IColor CiboTabFooterCheckedInBackground = new DordalioColor(nameof(CiboTabFooterCheckedInBackground));
        public static IColor CiboTabFooterCheckedInContent = new DordalioColor(nameof(CiboTabFooterCheckedInContent));
        public static IColor CiboTabFooterCheckedOutBackground = new DordalioColor(nameof(CiboTabFooterCheckedOutBackground));
        public static IColor CiboTabFooterCheckedOutContent = new DordalioColor(nameof(CiboTabFooterCheckedOutContent));
        public static IColor CiboTicketModelBackgroundColor = new DordalioColor(nameof(CiboTicketModelBackgroundColor));
        public static IColor CiboTicketModelCheckOutQuestionTextColor = new DordalioColor(nameof(CiboTicketModelCheckOutQuestionTextColor));
        public static IColor CiboTicketModelTripIdTextColor = new DordalioColor(nameof(CiboTicketModelTripIdTextColor));
        public static IColor CiboTripCounterBackgroundColor = new DordalioColor(nameof(CiboTripCounterBackgroundColor));
        public static IColor CiboTripDataModelBackgroundColor = new DordalioColor(nameof(CiboTripDataModelBackgroundColor));
        public static IColor CiboTripDataModelDescriptionTextColor = new DordalioColor(nameof(CiboTripDataModelDescriptionTextColor));
        public static IColor CiboTripDataModelDividerColor = new DordalioColor(nameof(CiboTripDataModelDividerColor));
        public static IColor CiboTripDataModelValueTextColor = new DordalioColor(nameof(CiboTripDataModelValueTextColor));
        public static IColor CiboValidSinceTextColor = new DordalioColor(nameof(CiboValidSinceTextColor));
        /// <summary>
        /// From here the entries leave the Cibo prefix and use other prefixes, such as Login,
        /// MyDordalio, Registration and SingleTicket. The whole list is in case-insensitive
        /// alphabetical order of identifiers, except for the DordalioTicketProgress group.
        /// </summary>
        public static IColor FellowPassengersBackground = new DordalioColor(nameof(FellowPassengersBackground));
        public static IColor FellowPassengersDivider = new DordalioColor(nameof(FellowPassengersDivider));
        public static IColor HelpCallTitle = new DordalioColor(nameof(HelpCallTitle));
        public static IColor HelpEmailTitle = new DordalioColor(nameof(HelpEmailTitle));
        /// <summary>
        /// Only the image, subtitle and title have an Opened variant here; TextViewContent has no
        /// closed or opened pair.
        /// </summary>
        public static IColor InfoFAQItemImageOpened = new DordalioColor(nameof(InfoFAQItemImageOpened));
        public static IColor InfoFAQItemSubTitleOpened = new DordalioColor(nameof(InfoFAQItemSubTitleOpened));
        public static IColor InfoFAQItemTextViewContent = new DordalioColor(nameof(InfoFAQItemTextViewContent));
        public static IColor InfoFAQItemTitleOpened = new DordalioColor(nameof(InfoFAQItemTitleOpened));
        public static IColor LoginBackground = new DordalioColor(nameof(LoginBackground));
        public static IColor LoginBackImage = new DordalioColor(nameof(LoginBackImage));
        public static IColor LoginDivider = new DordalioColor(nameof(LoginDivider));
        public static IColor LoginNoAccount = new DordalioColor(nameof(LoginNoAccount));
        /// <summary>
        /// LoginRegistration entries are a separate group from the Registration entries further
        /// down. They have distinct names, so setting one group does not affect the other.
        /// </summary>
        public static IColor LoginRegistrationBackground = new DordalioColor(nameof(LoginRegistrationBackground));
        public static IColor LoginRegistrationBackImage = new DordalioColor(nameof(LoginRegistrationBackImage));
        public static IColor LoginRegistrationLogoImage = new DordalioColor(nameof(LoginRegistrationLogoImage));
        public static IColor LoginRegistrationShadow = new DordalioColor(nameof(LoginRegistrationShadow));
        public static IColor LoginRegistrationSubTitle = new DordalioColor(nameof(LoginRegistrationSubTitle));
        public static IColor LoginText = new DordalioColor(nameof(LoginText));
        public static IColor LoginTextShadow = new DordalioColor(nameof(LoginTextShadow));
        /// <summary>
        /// The MyDordalio entries include color entries named for images, such as AboutImage and
        /// TitleImage, alongside text and background entries.
        /// </summary>
        public static IColor MyDordalioAboutImage = new DordalioColor(nameof(MyDordalioAboutImage));
        public static IColor MyDordalioBackground = new DordalioColor(nameof(MyDordalioBackground));
        public static IColor MyDordalioEmailAddress = new DordalioColor(nameof(MyDordalioEmailAddress));
        public static IColor MyDordalioOverlayBackground = new DordalioColor(nameof(MyDordalioOverlayBackground));
        public static IColor MyDordalioSubTitle = new DordalioColor(nameof(MyDordalioSubTitle));
        public static IColor MyDordalioTitleImage = new DordalioColor(nameof(MyDordalioTitleImage));
        public static IColor MyDordalioUserName = new DordalioColor(nameof(MyDordalioUserName));
        /// <summary>
        /// The Registration group has Background, BackImage, Divider, Text and TextShadow, like the
        /// Login group, but as separate fields with their own names.
        /// </summary>
        public static IColor RegistrationAccountAlreadyExists = new DordalioColor(nameof(RegistrationAccountAlreadyExists));
        public static IColor RegistrationBackground = new DordalioColor(nameof(RegistrationBackground));
        public static IColor RegistrationBackImage = new DordalioColor(nameof(RegistrationBackImage));
        public static IColor RegistrationDivider = new DordalioColor(nameof(RegistrationDivider));
        public static IColor RegistrationText = new DordalioColor(nameof(RegistrationText));
        public static IColor RegistrationTextShadow = new DordalioColor(nameof(RegistrationTextShadow));
        public static IColor SettingsStartingName = new DordalioColor(nameof(SettingsStartingName));
        public static IColor SingleTicketEAVCode = new DordalioColor(nameof(SingleTicketEAVCode));
        public static IColor SingleTicketHistoryBackground = new DordalioColor(nameof(SingleTicketHistoryBackground));
        public static IColor SingleTicketPriceLevel = new DordalioColor(nameof(SingleTicketPriceLevel));
        public static IColor SingleTicketPriceLevelDescription = new DordalioColor(nameof(SingleTicketPriceLevelDescription));
        /// <summary>
        /// These four entries sit out of alphabetical order, between the SingleTicket and Ticket
        /// entries. The order has no effect on values, because no initializer reads another field.
        /// </summary>
        public static IColor DordalioTicketProgressProgressBarBackground = new DordalioColor(nameof(DordalioTicketProgressProgressBarBackground));
        public static IColor DordalioTicketProgressProgressBarCurrentTime = new DordalioColor(nameof(DordalioTicketProgressProgressBarCurrentTime));
        public static IColor DordalioTicketProgressValidSince = new DordalioColor(nameof(DordalioTicketProgressValidSince));
        public static IColor DordalioTicketProgressValidSinceBackground = new DordalioColor(nameof(DordalioTicketProgressValidSinceBackground));
        public static IColor TicketBackContentPrimary = new DordalioColor(nameof(TicketBackContentPrimary));
        public static IColor TicketBackContentSecondary = new DordalioColor(nameof(TicketBackContentSecondary));
        public static IColor TicketHeaderHeader = new DordalioColor(nameof(TicketHeaderHeader));
        public static IColor TicketHeaderProgressBackground = new DordalioColor(nameof(TicketHeaderProgressBackground));
        public static IColor TicketPauschalPreisAdditionalContent = new DordalioColor(nameof(TicketPauschalPreisAdditionalContent));
        /// <summary>
        /// This is the last field in textual order, so it is the last one set during static
        /// initialization. No initializer depends on another, so reordering or adding entries does
        /// not change any existing value.
        /// </summary>
        public static IColor TransportationCompanyName = new DordalioColor(nameof(TransportationCompanyName));
    }
}
