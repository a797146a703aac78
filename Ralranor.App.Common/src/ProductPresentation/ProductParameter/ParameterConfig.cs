/*
 * Process-wide static settings read by the parameter classes when they build display text and
 * color functions: localized strings, colors and images. Each value is null until assigned.
 */
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;

namespace Ralranor.App.Common.ProductPresentation.ProductParameter
{
	public static class ParameterConfig
	{
		public static ITextResource ImmediatelyString { get; set; }
		public static ITextResource PleaseSelectString { get; set; }
		public static ITextResource PleaseEnterString { get; set; }
		public static ITextResource FullyEnteredString { get; set; }
		public static ITextResource NotRequiredString { get; set; }
		public static ITextResource ViaText { get; set; }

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
		/// When true, BeginParameter stores a MaxCount of 100 whatever is set, and accepts selected
		/// dates outside MinDate to MaxDate. PurchaseAllowed also returns true for dates after
		/// MaxDate.
		/// </summary>
		public static bool IgnorePrePurchaseRules { get; set; }
	}
}
