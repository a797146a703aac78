/*
 * Adapts the shared payment helper: the constructor resolves the core app, resources cache and
 * configuration from the app context, forwards the presenter and the injected services, and turns
 * off pay-method logo registration.
 */
using Ralranor.App.Common.Payment;
using Ralranor.App.Common.ViewModels.Payment;
using Ralranor.App.Common.ViewModels.Settings;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Dordalio.ViewModels;

namespace Ralranor.App.Dordalio.Utilities
{
    public class DordalioPaymentHelper : PaymentHelper
    {
        public DordalioPaymentHelper(IAppContext app, IKeyValueDatabase db, IVasWebApi vasWebApi, ISystemInfoHelper systemInfoHelper)
            : base(app.Resolve<ICoreApp>(), app.Presenter, app.Resolve<IResourcesCacheService>(), db, vasWebApi, systemInfoHelper, app.Resolve<IConfiguration>(),
                new PaymentHelperConfig { RegisterPayMethodLogo = RegisterPayMethodLogo.None })
        {
        }

        public override IPayMethodsViewModel CreatePayMethodsViewModel(
            PayMethodsViewModelInitType initType = PayMethodsViewModelInitType.Default)
        {
            // The init type is passed through unchanged, so the caller decides how the pay-methods
            // view model starts.
            return new DordalioPayMethodsViewModel(App, initType);
        }
    }
}
