using Ralranor.Api.Core.Contracts;
using Ralranor.App.Common.Services.AuthenticationServices;
using Ralranor.App.Common.Settings;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Services.AuthenticationServices;
using Ralranor.App.Module.VasWebApi.Contracts;

namespace Ralranor.App.Norravia.Settings;

/// <summary>
/// Norravia authentication settings. It sets its own fingerprint error text and exposes the base
/// PIN and access control configs through their provider interfaces.
/// </summary>
public class NorraviaAuthenticationServicesConfigs : AuthenticationServicesConfigs, IPinServiceConfigProvider, IAccessControlConfigProvider
{
    public NorraviaAuthenticationServicesConfigs(
        ICoreApp coreApp,
        IPresenter presenter,
        IResourcesCacheService resourcesCacheService,
        IVasWebApi vasWebApi,
        IConfiguration configuration,
        IPlatformService platformService) :
        base(coreApp, presenter, resourcesCacheService, vasWebApi, configuration, platformService)
    {
    }

    protected override ITextResource FingerprintSavingError => NorraviaText.ERROR_SAVING_FINGERPRINT;

    /// <summary>
    /// Explicit interface implementations give the base class's configs to callers that only know
    /// the provider interfaces.
    /// </summary>
    BasePinServiceConfig IPinServiceConfigProvider.PinServiceConfig => PinServiceConfig;
    AccessControlConfig IAccessControlConfigProvider.AccessControlConfig => AccessControlConfig;
}
