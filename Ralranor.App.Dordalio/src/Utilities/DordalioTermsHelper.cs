/*
 * Opens the about, data privacy, terms and marketing-by-mail screens as dialogs through the app
 * presenter, and each method completes when that presentation task completes. The three legal
 * screens use one view model type resolved from the container. Setup tells that view model which
 * document to show and adds the menu item.
 */
using Ralranor.App.Common.Commands;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts.UserInterface;
using Ralranor.App.Dordalio.Theme;
using Ralranor.App.Dordalio.ViewModels;
using System;
using System.Threading.Tasks;

namespace Ralranor.App.Dordalio.Utilities
{
    public class DordalioTermsHelper : ITermsHelper
    {
        protected readonly IAppContext _app;

        public DordalioTermsHelper(IAppContext app)
        {
            _app = app;
        }

        public virtual async Task OpenAboutCommand()
        {
            var viewModel = new DordalioAboutViewModel(_app);
            await _app.Presenter.PresentDialogAsync(viewModel);
        }

        public virtual async Task OpenDataProtectionCommand()
        {
            // Setup has to run before the dialog is presented, because this call is the only place
            // where the resolved view model learns which document to show.
            var viewModel = _app.Resolve<Common.ViewModels.LegalViewModel.ILegalViewModel>();
            viewModel.Setup(Common.ViewModels.LegalViewModel.LegalDocument.DataPrivacy, Common.ViewModels.LegalViewModel.LegalAdditionalItems.Menu);
            await _app.Presenter.PresentDialogAsync(viewModel);
        }

        public virtual async Task OpenTermsCommand()
        {
            var viewModel = _app.Resolve<Common.ViewModels.LegalViewModel.ILegalViewModel>();
            viewModel.Setup(Common.ViewModels.LegalViewModel.LegalDocument.Tac, Common.ViewModels.LegalViewModel.LegalAdditionalItems.Menu);
            await _app.Presenter.PresentDialogAsync(viewModel);
        }

        public virtual async Task OpenMarketingByMailCommand()
        {
            var viewModel = _app.Resolve<Common.ViewModels.LegalViewModel.ILegalViewModel>();
            viewModel.Setup(Common.ViewModels.LegalViewModel.LegalDocument.MarketingByMail, Common.ViewModels.LegalViewModel.LegalAdditionalItems.Menu);
            await _app.Presenter.PresentDialogAsync(viewModel);
        }

        public Task OpenTrackingInfoCommand()
        {
            // The exception is thrown synchronously rather than returned as a faulted task, so it
            // surfaces at the call itself, before any await.
            throw new NotSupportedException();
        }
    }
}
