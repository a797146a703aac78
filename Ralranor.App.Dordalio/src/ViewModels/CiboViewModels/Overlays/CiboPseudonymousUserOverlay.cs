/*
 * Overlay for pseudonymous users with three choices: create a new account, ask by email for the
 * existing account to be updated, or not use the feature. The constructor resolves the service
 * helper and the ticketing service, sets the texts and builds three buttons. The last button
 * reuses CloseCommand directly. The registration action closes the overlay before presenting its
 * dialog, while the mail action closes it only after its own work is done.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Menus;
using Ralranor.App.UITest.Shared.Dordalio;
using Ralranor.App.Common.Extensions;
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Dordalio.Utilities;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Module.Ticketing.Contracts;
using Ralranor.App.Common.ViewModels.LoginAndRegistration;

namespace Ralranor.App.Dordalio.ViewModels.CiboViewModels.Overlays
{
    public class CiboPseudonymousUserOverlay : BaseCiboOverlay
    {
        private readonly IServiceHelper _serviceHelper;
        private readonly ITicketingService _ticketingService;

        public CiboPseudonymousUserOverlay(IAppContext app) : base(app)
        {
            _serviceHelper = App.Resolve<IServiceHelper>();
            _ticketingService = App.Resolve<ITicketingService>();

            HeaderText = App.GetResString(DordalioText.CIBO_OVERLAY_PSEUDONYMOUS_HEADER);
            DetailText = App.GetResString(DordalioText.CIBO_OVERLAY_PSEUDONYMOUS_DESCRIPTION);

            SetDatasource();
        }

        public PermissionOverlayType Type { get; }

        private void SetDatasource()
        {
            // The primary create-account button comes first, then the two secondary ones. The
            // decline button only closes the overlay.
            DatasourceList.AddRange(new List<MenuItem>
            {
                new StyledButtonMenuItem(CoreApp, PrimaryButtonColors)
                {
                    TestAutomationId = UITestAutomationDordalio.CiboOverlays.CreateNewAccountButton,
                    Title = App.GetResString(DordalioText.CIBO_OVERLAY_PSEUDONYMOUS_CREATE_ACCOUNT_BUTTON),
                    ButtonCommand = new AsyncCommand(OpenRegistration)
                },

                new StyledButtonMenuItem(CoreApp, SecondaryButtonColors)
                {
                    TestAutomationId = UITestAutomationDordalio.CiboOverlays.UpdateAccountButton,
                    Title = App.GetResString(DordalioText.CIBO_OVERLAY_PSEUDONYMOUS_UPDATE_ACCOUNT_BUTTON),
                    ButtonCommand = new AsyncCommand(OpenMail)
                },

                new StyledButtonMenuItem(CoreApp, SecondaryButtonColors)
                {
                    TestAutomationId = UITestAutomationDordalio.CiboOverlays.DontUseButton,
                    Title = App.GetResString(DordalioText.CIBO_OVERLAY_PSEUDONYMOUS_DONT_USE_BUTTON),
                    ButtonCommand = CloseCommand
                }
            });
        }

        private async Task OpenRegistration()
        {
            // The registration view model is resolved before closing and is presented as a new
            // dialog once this overlay's close has been awaited.
            var registerVm = App.Resolve<IRegistrationViewModel>();
            await CloseCommand?.Execute();
            await App.Presenter.PresentDialogAsync(registerVm);
        }

        private async Task OpenMail()
        {
            // The recipient address comes from the mapping helper. A null or blank value leads to
            // the error dialog instead of a mail.
            var mail = DordalioClientMappingHelper.GetCurrentEMailAddress(App);

            if (mail != null && !string.IsNullOrWhiteSpace(mail))
            {
                // The user's own address fills placeholder {0} of the mail body. With no session
                // or credentials it is the empty string, so string.Format still succeeds.
                var email = _ticketingService.Session?.Credentials?.Email ?? "";
                var mailbody = string.Format(App.GetResString(DordalioText.CIBO_UPDATE_ACCOUNT_MAIL_BODY), email);
                var mailsubject = App.GetResString(DordalioText.CIBO_UPDATE_ACCOUNT_MAIL_SUBJECT);

                // Composing the mail is left to the service helper, and any result of WriteEmail
                // is not checked here.
                await _serviceHelper.WriteEmail(new[] { mail }, mailsubject, mailbody);
            }
            else
            {
                // Generic error dialog with its own automation id, so UI tests can tell this
                // failure apart.
                var message = App.Resolve<IInfoDialogViewModel>();
                message.Setup(
                    App.GetResString(Text.ERROR),
                    App.GetResString(Text.DIALOG_UNKNOWN_ERROR),
                    UITestAutomationDordalio.CiboOverlays.UpdateAccountUnknownError);

                await App.Presenter.PresentDialogAsync(message);
            }

            // Runs in both branches, after the mail or the error dialog has been awaited.
            await CloseCommand?.Execute();
        }
    }
}
