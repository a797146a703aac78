/*
 * Adds four switches to the shared feature flags, all off by default; UseSSO2 chooses the customer
 * data strategy when ticketing services are registered.
 */
using Ralranor.App.Common.Settings;

namespace Ralranor.App.Norravia.Settings
{
	public class NorraviaFeatureFlags : FeatureFlags
	{
		public bool AlwaysShowTimeTicketsInfo { get; set; } = false;
		public bool ShowTermsUpdateView { get; set; } = false;
		public bool ShowConsentView { get; set; } = false;
		public bool UseSSO2 { get; set; } = false;
	}
}
