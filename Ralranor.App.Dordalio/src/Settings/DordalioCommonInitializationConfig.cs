using System;
using System.Net.Http;
using Ralranor.App.Common.Settings;
using Ralranor.App.Common.Tickets.TicketHistory;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Common.ViewModels.LoginAndRegistration;
using Ralranor.App.Common.ZCheckOutStuff.AuslagernTicketingService.TicketingService;
using Ralranor.App.Core;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.InputValidation;
using Ralranor.App.Module.Ticketing.Contracts;
using Ralranor.App.Module.Ticketing.Contracts.Common;
using Ralranor.App.Module.Ticketing.Contracts.User;
using Ralranor.App.Module.Ticketing.ProductService;
using Ralranor.App.Module.Ticketing.Strategy;
using Ralranor.App.Dordalio.Models;
using Ralranor.App.Dordalio.Settings.CheckOut;
using Ralranor.App.Dordalio.Utilities;
using Ralranor.App.Dordalio.ViewModels;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Core.Architecture;
using ITicketItemHelper = Ralranor.App.Module.TicketingApp.ProductService.ITicketItemHelper;
using IUserStorage = Ralranor.App.Module.TicketingApp.Contracts.User.IUserStorage;

namespace Ralranor.App.Dordalio.Settings
{
    /// <summary>
    ///     DORDALIO common initialization config.
    /// </summary>
    public class DordalioCommonInitializationConfig
    {
        /// <summary>
        /// Http Client
        /// </summary>
        public HttpClient HttpClient { get; }

        /// <summary>
        /// Transportation company type
        /// </summary>
        public TransportationCompanyType InitialTransportationCompanyType { get; }

        /// <summary>
        ///     Gets or sets LoginHelper.
        /// </summary>
        public Func<ILoginHelper> LoginHelper { get; set; }

        /// <summary>
        ///     Gets or sets LoginStrategy.
        /// </summary>
        public CommonLoginStrategy LoginStrategy { get; set; }

        /// <summary>
        /// Session loader.
        /// </summary>
        public ISessionLoader SessionLoader { get; set; }

        /// <summary>
        ///     Gets or sets CheckOutHelperConfig.
        /// </summary>
        public Func<CheckOutHelperConfig> CheckOutHelperConfig { get; set; }

        /// <summary>
        ///     Gets or sets MyAppVm.
        /// </summary>
        public Func<BaseMyAppViewModel> MyAppVm { get; set; }


        /// <summary>
        /// Gets or sets TicketItemHelper.
        /// </summary>
        public Func<ITicketItemHelper> TicketItemHelper { get; set; }


        /// <summary>
        ///     Gets or sets the RegistrationVmFunc.
        /// </summary>
        public Func<IRegistrationViewModel> RegistrationVm { get; set; }

        /// <summary>
        ///     Gets or sets the ForgotPasswordViewModel.
        /// </summary>
        public Func<ForgotPasswordViewModel> CreateForgottenPasswordVm { get; set; }

        /// <summary>
        ///     Gets or sets the WebViewTask RedirectSuccessfulScheme.
        /// </summary>
        public string WebViewTaskRedirectSuccessfulScheme { get; set; }

        /// <summary>
        ///     Gets or sets the WebViewTask RedirectErrorScheme.
        /// </summary>
        public string WebViewTaskRedirectErrorScheme { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether Cibo NRW is possible.
        /// </summary>
        [Obsolete("Use FeatureFlags instead.")]
        public bool HasCiboNrw { get; set; }


        /// <summary>
        /// Gets or sets a value indicating whether check out is possible without online plausibility check.
        /// </summary>
        [Obsolete("Use FeatureFlags instead.")]
        public bool HasCiboForceCheckOut { get; set; }

        /// <summary>
        /// Gets or sets TicketHistoryServiceConfig.
        /// </summary>
        public TicketHistoryServiceConfig TicketHistoryServiceConfig { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="DordalioCommonInitializationConfig"/> class.
        /// </summary>
        public DordalioCommonInitializationConfig(HttpClient httpClient, TransportationCompanyType initialTransportationCompanyType)
        {
            // The context is captured once here; the registration, app and check-out factories
            // below reuse it when they are invoked later, while the login helper factory reads
            // CoreApp.Current again at call time.
            var appContext = CoreApp.Resolve<IAppContext>();
            // Resolved once and shared by the login strategy and the login and check-out helper
            // factories, so all of them use the same web API instance.
            var webApi = appContext.Resolve<IVasWebApi>();

            // Both obsolete flags default to true; a caller can still switch them off after
            // construction.
            this.HasCiboNrw = true;
            this.HasCiboForceCheckOut = true;

            // The client is get-only, so this is the only place it can be set, and a null client
            // fails here rather than at first use.
            this.HttpClient = httpClient ??
                              throw new ArgumentNullException(nameof(httpClient),
                                  $"{nameof(DordalioCommonInitializationConfig)} - Http Client can not be null");

            this.InitialTransportationCompanyType = initialTransportationCompanyType;

            this.RegistrationVm = () => new DordalioRegistrationViewModel(appContext);

            // Built immediately, so ITimeService and IKeyValueDatabase must already be registered
            // when this constructor runs.
            this.LoginStrategy = new CommonLoginStrategy(webApi, appContext.Resolve<ITimeService>(), appContext.Resolve<IKeyValueDatabase>());

            this.SessionLoader = appContext.Resolve<ISessionLoader>();

            this.MyAppVm = () => new MyDordalioViewModel(appContext);

            this.LoginHelper = () => new DordalioLoginHelper(CoreApp.Resolve<IAppContext>(), webApi);

            // The services for the check-out helper are resolved only when the factory is invoked,
            // not at construction time.
            this.CheckOutHelperConfig = () => new DordalioCheckOutHelperConfig(
                appContext,
                appContext.Resolve<ISystemInfoHelper>(),
                webApi,
                appContext.Resolve<ITicketingService>(),
                appContext.Resolve<InputDataValidation>(),
                appContext.Resolve<IPlatformService>(),
                appContext.Resolve<IUserStorage>());
        }


        /// <summary>
        /// Checks if the configuration is setup properly.
        /// Throws an <see cref="ArgumentNullException"/> if not.
        /// </summary>
        /// <exception cref="ArgumentNullException">Thrown when the configuration values are incorrect.</exception>
        public void CheckConfig()
        {
            // Messages are prefixed with the DordalioCommonInitialization name, not with this
            // class name.
            var strError = $"{nameof(DordalioCommonInitialization)} -";

            if (this.LoginStrategy == null)
            {
                throw new ArgumentNullException(nameof(this.LoginStrategy), $"{strError} Login Strategy can not be null");
            }

            // TicketItemHelper is never set by the constructor, so the caller must assign it
            // before calling this check.
            if (this.TicketItemHelper == null)
            {
                throw new ArgumentNullException(nameof(this.TicketItemHelper), $"{strError} {nameof(TicketItemHelper)} can not be null");
            }

            if (this.LoginHelper == null)
            {
                throw new ArgumentNullException(nameof(this.LoginHelper), $"{strError} Login Helper can not be null");
            }

            if (this.CheckOutHelperConfig == null)
            {
                throw new ArgumentNullException(nameof(this.CheckOutHelperConfig), $"{strError} {nameof(CheckOutHelperConfig)} can not be null");
            }

            // Both redirect schemes also start unset and must be assigned; whitespace-only values
            // fail like null ones.
            if (string.IsNullOrWhiteSpace(this.WebViewTaskRedirectSuccessfulScheme))
            {
                throw new ArgumentNullException(nameof(this.WebViewTaskRedirectSuccessfulScheme), $"{strError} {nameof(this.WebViewTaskRedirectSuccessfulScheme)} can not be null or whitespace");
            }

            if (string.IsNullOrWhiteSpace(this.WebViewTaskRedirectErrorScheme))
            {
                throw new ArgumentNullException(nameof(this.WebViewTaskRedirectErrorScheme), $"{strError} {nameof(this.WebViewTaskRedirectErrorScheme)} can not be null or whitespace");
            }
        }
    }
}
