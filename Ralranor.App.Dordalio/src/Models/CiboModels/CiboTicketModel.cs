/*
 * Wraps a CiboTicket for display as a menu item. It builds a labelled trip id and picks the
 * company logo once, at construction. It also offers two async commands that open dialogs through
 * the app presenter: a full-screen barcode view and a check-out dialog. Colors and texts come from
 * fixed theme values set by initializers.
 */
using System;
using System.Threading.Tasks;
using Ralranor.App.Common.BarcodeImplemantation;
using Ralranor.App.Common.Extensions;
using Ralranor.App.Common.Models;
using Ralranor.App.Common.Theme;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Core;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Menus;
using Ralranor.App.Module.Ticketing.Contracts;
using Ralranor.App.PeldaVia.Models;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Dordalio.Theme;
using Ralranor.App.Dordalio.Settings;
using Ralranor.App.Dordalio.ViewModels.CiboViewModels;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Core.Architecture;

namespace Ralranor.App.Dordalio.Models.CiboModels
{
    public class CiboTicketModel : MenuItem
    {
        /// <summary>
        /// Kept so BarCode always reads the barcode from the ticket that was passed in.
        /// </summary>
        private readonly CiboTicket _ticket;
        public IImage ETicketLogo { get; } = Theme.DordalioImageRessource.ICON_LOGO_ETICKET;
        public IImage CompanyLogo { get; private set; }
        public Base64Image BarCode => _ticket.BarCode;
        public string TripId { get; }
        public ITextResource CheckOutDescription { get; } = DordalioText.CIBO_CHECKOUT_QUESTION;
        public ITextResource CheckOutButtonText { get; } = DordalioText.CIBO_CHECKOUT_BUTTON;
        public ButtonColorsModel CheckOutButtonColors { get; } = new ColorsModel.CiboCheckOutButtonColorModel();
        public ICommand BarCodeFullscreenCommand { get; }
        public ICommand CheckOutCommand { get; }

        public IColor BackgroundColor { get; } = DordalioColor.CiboTicketModelBackgroundColor;
        public IColor TripIdTextColor { get; } = DordalioColor.CiboTicketModelTripIdTextColor;
        public IColor CheckOutDescriptionTextColor { get; } = DordalioColor.CiboTicketModelCheckOutQuestionTextColor;

        public CiboTicketModel(CiboTicket ticket)
        {
            _ticket = ticket;
            // A null ticket or a blank trip id leaves TripId null. For a trip id of 4711, TripId
            // becomes the resolved TICKET_ID_VALUE text, a space, then 4711.
            if (!string.IsNullOrWhiteSpace(_ticket?.TripId))
            {
                TripId = $"{CoreApp.Resolve<IAppContext>().GetResString(Ralranor.App.Module.Ticketing.Text.TICKET_ID_VALUE)} {_ticket.TripId}";
            }
            // Throws ArgumentOutOfRangeException for an unmapped company type, so the model cannot
            // be constructed in that case.
            SetCompanyLogo();

            BarCodeFullscreenCommand = new AsyncCommand(BarCodeFullScreenTask);
            CheckOutCommand = new AsyncCommand(CheckOutTask);
        }

        /// <summary>
        /// Creates a fresh check-out view model on every run and waits until the dialog
        /// presentation task completes.
        /// </summary>
        private async Task CheckOutTask()
        {
            var model = new DordalioCiboCheckOutViewModel(CoreApp.Resolve<IAppContext>(), null);
            await CoreApp.Resolve<IAppContext>().Presenter.PresentDialogAsync(model);
        }

        private async Task BarCodeFullScreenTask()
        {
            await PresendBarcode();
        }

        /// <summary>
        /// Runs only from the constructor, so a later change of CurrentType does not change the
        /// logo of an existing model. A new company type needs a case here to avoid the throw.
        /// </summary>
        private void SetCompanyLogo()
        {
            switch (DordalioCommonInitialization.CurrentType)
            {
                case TransportationCompanyType.StadtwerkeMuenster:
                    CompanyLogo = Theme.DordalioImageRessource.ICON_LOGO_STADTWERKE;
                    break;
                case TransportationCompanyType.Eurobahn:
                    CompanyLogo = Theme.DordalioImageRessource.ICON_LOGO_EUROBAHN;
                    break;
                case TransportationCompanyType.Valravel:
                    CompanyLogo = Theme.DordalioImageRessource.ICON_LOGO_VALRAVEL;
                    break;
                case TransportationCompanyType.Bralaza:
                    CompanyLogo = Theme.DordalioImageRessource.ICON_LOGO_BRALAZA;
                    break;
                case TransportationCompanyType.Hamm:
                    CompanyLogo = Theme.DordalioImageRessource.ICON_LOGO_HAMM;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Resolves the barcode view model, hands it the ticket's current barcode, then presents it
        /// as a dialog.
        /// </summary>
        private async Task PresendBarcode()
        {
            var viewModel = CoreApp.Resolve<IBarcodeViewModel>();
            viewModel.BarcodeData = BarCode;
            await CoreApp.Resolve<IAppContext>().Presenter.PresentDialogAsync(viewModel);
        }
    }
}
