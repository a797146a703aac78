/*
 * Process-wide static settings for showing product parameters: text labels, colors, images, a
 * via-text enum value and a flag for skipping pre-purchase rules. Every property is a settable
 * static with no initializer, so strings, colors and images stay null and the flag stays false
 * until startup code assigns them, and any assignment is seen by every reader.
 */
using System;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Module.Ticketing.Contracts.Common;

namespace Ralranor.App.Module.Ticketing.ProductParameter
{
    public static class ParameterConfig
    {
        public static string ImmediatelyString { get; set; }
        public static string PleaseSelectString { get; set; }
        public static string PleaseEnterString { get; set; }
        public static string FullyEnteredString { get; set; }
        public static string NotRequiredString { get; set; }

        public static IColor DefaultHeaderColor { get; set; }
        public static IColor DefaultTextColor { get; set; }
        public static IColor InactiveTextColor { get; set; }
        public static IColor AttentionTextColor { get; set; }


        public static IColor IndicatorImageColor { get; set; }
        public static IImage IndicatorImage { get; set; }
        public static IImage WarningIcon { get; set; }
        public static IImage LocationImage { get; set; }
        public static IImage ActiveImage { get; set; }
        public static IImage InactiveImage { get; set; }

        /// <summary>
        /// Typed as plain Enum, so a value of any enum type can be stored here.
        /// </summary>
        public static Enum ViaText { get; set; }

        public static bool IgnorePrePurchaseRules { get; set; }
    }
}
