using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.UserTracking;
using Ralranor.App.Module.TicketingApp;
using Ralranor.App.Module.VasWebApi.Contracts;

namespace Ralranor.App.Common.ViewModels.LegalViewModel
{
    /// <summary>
    /// The map provider's privacy notice, opened from the map screens' consent link: a privacy
    /// policy with a content file of its own and no extra items.
    /// </summary>
    public class GoogleMapsPrivacyPolicyLegalViewModel : LegalViewModel, IGoogleMapsPrivacyPolicyLegalViewModel
    {
        public GoogleMapsPrivacyPolicyLegalViewModel(ICoreApp coreApp, ITicketingServiceApp ticketingServiceApp, IPlatformResourceService platformResourceService,
            ISystemInfoHelper systemInfoHelper, IFeatureFlags featureFlags, IConnectivityChecker connectivityChecker, IVasWebApi vasWebApi, IUserTracker userTracker = null)
            : base(coreApp, ticketingServiceApp, platformResourceService, systemInfoHelper, featureFlags, connectivityChecker, vasWebApi, userTracker)
        {
            Setup(LegalDocument.PrivacyPolicy, null);
        }

        protected override string ContentFileName(LegalDocument legalDocument)
        {
            return "DSE_GOOGLE_MAPS";
        }
    }
}
