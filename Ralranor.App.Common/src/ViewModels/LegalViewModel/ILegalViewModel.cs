namespace Ralranor.App.Common.ViewModels.LegalViewModel
{
    using System;
    using Ralranor.App.Core.Architecture;
    using Ralranor.App.Core.Contracts;
    using Ralranor.App.Core.Contracts.UserInterface.Style;
    using Ralranor.App.Core.Menus;

    /// <summary>
    /// Shows one legal document, with optional extra controls.
    /// </summary>
    public interface ILegalViewModel : IMenuViewModel
    {
        LegalDocument LegalDocument { get; }

        LegalAdditionalItems? LegalAdditionalItem { get; }

        ICommand CloseCommand { get; }

        ICommand SelfDisclosureCommand { get; }

        IColor TextColor { get; }

        IColor BackgroundColor { get; }

        /// <summary>
        /// Raw document content to display.
        /// </summary>
        byte[] Data { get; set; }

        /// <summary>
        /// By default the screen shows only the self disclosure button; pass null for no extras.
        /// </summary>
        void Setup(LegalDocument legalDocument, LegalAdditionalItems? legalAdditionalItem = LegalAdditionalItems.SelfDisclosureButton);
    }

    public enum LegalDocument
    {
        TermsOfService,
        PrivacyPolicy,
        TrackingInfo,
        MarketingByMail,
        // Names the Norravia brand opens the documents by.
        Agb = TermsOfService,
        TermsAndConditions = TermsOfService,
        Dse = PrivacyPolicy,
        // Names the Dordalio brand uses; aliases share the value of the member they name.
        DataPrivacy = PrivacyPolicy, Tac = TermsOfService, AgbAvt = TermsOfService
    }

    /// <summary>
    /// Flags, so the values can be combined; each value is its own bit.
    /// </summary>
    [Flags]
    public enum LegalAdditionalItems
    {
        UserTrackerSwitch = 1,
        SelfDisclosureButton = 2,
        // The Norravia brand's extras: its privacy policy also shows the tracking switch.
        NORRAVIA = SelfDisclosureButton,
        NORRAVIAPrivacyPolicy = UserTrackerSwitch | SelfDisclosureButton,
        // Names the Dordalio legal pages open with.
        Menu = SelfDisclosureButton, DatenschutzHinweisAdditional = SelfDisclosureButton
    }
}
