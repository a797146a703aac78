using Ralranor.Api.Core.Contracts;

namespace Ralranor.App.Core.Contracts.UserInterface.Style
{
    /// <summary>
    /// Named sizes follow the platform text styles; Fix means FontSizeFixed is used instead.
    /// </summary>
    public enum FontSize
    {
        Body,
        Callout,
        Caption1,
        Caption2,
        Footnote,
        Headline,
        Subheadline,
        LargeTitle,
        Title1,
        Title2,
        Title3,

        Fix,

        // Sizes the Android font conversion (012) names.
        XxSmall,
        XSmall,
        Small,
        Tiny,
        ExSmall,
        // Name the Dordalio help screen (038) uses for its 16-point content text.
        FontSize_16_Content = Callout
    }

    /// <summary>
    /// Values match the standard numeric weight scale, so they can be cast to an int for a weight
    /// of 100 to 900.
    /// </summary>
    public enum FontWeight
    {
        UltraLight = 100,
        Thin = 200,
        Light = 300,
        Regular = 400,
        Medium = 500,
        Semibold = 600,
        Bold = 700,
        Heavy = 800,
        Black = 900,
        // The upright normal weight, as the shared theme (007 CommonFonts) names it.
        Roman = Regular,
        // Names the Android font conversion (012) uses.
        Extralight = UltraLight,
        Normal = Regular,
        // Name the Dordalio fonts (038) use.
        SemiBold = Semibold
    }

    public interface IFont
    {
        string Name {get; }
        FontSize FontSize { get; }
        FontWeight FontWeight { get; }
        bool IsMonoSpaced { get; }
        /// <summary>
        /// Used only when FontSize is Fix; FontSizeFixedSmall is the reduced variant.
        /// </summary>
        int FontSizeFixed { get; }
        int FontSizeFixedSmall { get; }
    }
}
