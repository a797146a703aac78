/*
 * Opens the legal and about screens as dialogs. Each command resolves its view model from the core
 * app, sets up the legal ones with the document to show, and awaits the presenter until the dialog
 * call completes.
 */
using System.Threading.Tasks;
using Ralranor.App.Common.Commands;
using Ralranor.App.Common.ViewModels.LegalViewModel;
using Ralranor.App.Common.ViewModels.Settings;
using Ralranor.App.Core.Architecture;

namespace Ralranor.App.Norravia.Utilities
{
    public class NorraviaTermsHelper : ITermsHelper
    {
        private readonly ICoreApp _coreApp;
        private readonly IPresenter _presenter;

        public NorraviaTermsHelper(
            ICoreApp coreApp,
            IPresenter presenter)
        {
            _coreApp = coreApp;
            _presenter = presenter;
        }

        public async Task OpenDataProtectionCommand()
        {
            var vm = _coreApp.GetService<ILegalViewModel>();
            // The privacy policy uses its own additional item; the other legal documents share
            // NORRAVIA.
            vm.Setup(LegalDocument.PrivacyPolicy, LegalAdditionalItems.NORRAVIAPrivacyPolicy);
            await _presenter.PresentDialogAsync(vm);
        }

        public async Task OpenTermsCommand()
        {
            var vm = _coreApp.GetService<ILegalViewModel>();
            vm.Setup(LegalDocument.TermsAndConditions, LegalAdditionalItems.NORRAVIA);
            await _presenter.PresentDialogAsync(vm);
        }
        public async Task OpenMarketingByMailCommand()
        {
            var vm = _coreApp.GetService<ILegalViewModel>();
            vm.Setup(LegalDocument.MarketingByMail, LegalAdditionalItems.NORRAVIA);
            await _presenter.PresentDialogAsync(vm);
        }
        public async Task OpenTrackingInfoCommand()
        {
            var vm = _coreApp.GetService<ILegalViewModel>();
            vm.Setup(LegalDocument.TrackingInfo, LegalAdditionalItems.NORRAVIA);
            await _presenter.PresentDialogAsync(vm);
        }
        public async Task OpenAboutCommand()
        {
            // The about view model is presented without any Setup call.
            var vm = _coreApp.GetService<IAboutViewModel>();
            await _presenter.PresentDialogAsync(vm);
        }
    }
}
