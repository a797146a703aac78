/*
 * Shows a barcode dialog and raises the screen brightness while it is on screen. On presentation
 * it saves the current brightness and animates to full, and on dismissal it animates back to the
 * saved value, so the two overrides work as a pair. The back command dismisses the dialog, which
 * triggers the restore.
 */
using Ralranor.App.Common.BarcodeImplemantation;
using Ralranor.App.Common.Theme;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Module.Ticketing.TicketingService.Utilities;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.TicketingApp;
using System.Threading.Tasks;

namespace Ralranor.App.Common.ViewModels
{
    public class BarcodeViewModel : ViewModel, IBarcodeViewModel, IBackableViewModel
    {
        /// <summary>
        /// This duration is passed to SetBrightnessAnimated in both directions, and
        /// BarcodeViewBrightness is the target while the dialog is shown.
        /// </summary>
        public const float BrigthnessAnimationTime = 750;
        public const float BarcodeViewBrightness = 1;

        public BarcodeViewModel(ICoreApp coreApp,
            IPlatformService platformService,
            IScreenBrightnessService screenBrightnessService,
            ITicketingServiceApp ticketingServiceApp) :
            base(coreApp)
        {
            BrightnessService = screenBrightnessService;
            TargetSystem = TicketingServiceModelsToWebApiModelsConverter.ConvertBackgroundSystemType(ticketingServiceApp.BackgroundSystemType);
            // Android gets the barcode title; every other platform gets the wallet title.
            Title = platformService.GetPlatform() == Platform.Android ? GetResString(Text.BARCODE) : GetResString(Text.WALLET_TITLE);
            BackCommand = new AsyncCommand(async () => 
            {
                await Presenter.DismissDialogAsync(this);
            });
        }

        public bool BackImageHidden { get; set; } = false;
        public IImage BackImage { get; set; } = CommonImageRessource.ICON_NAV_BACK;
        public Base64Image BarcodeData { get; set; }
        public float InitialBrightness { get; private set; }
        public IScreenBrightnessService BrightnessService { get; }
        public TargetSystem TargetSystem { get; set; }

        public ICommand BackCommand { get; }

        protected override void OnNotifyPresentation()
        {
            base.OnNotifyPresentation();

            // The brightness is read before it is changed; reading it afterwards would store the
            // raised value, and the restore would then change nothing.
            InitialBrightness = BrightnessService.GetCurrentBrightness();
            BrightnessService.SetBrightnessAnimated(BarcodeViewBrightness, BrigthnessAnimationTime);
        }

        protected override Task <bool> OnNotifyDismissAsync()
        {
            // Restores the brightness captured at presentation before calling the base dismissal.
            BrightnessService.SetBrightnessAnimated(InitialBrightness, BrigthnessAnimationTime);

            return base.OnNotifyDismissAsync();
        }

    }
}
