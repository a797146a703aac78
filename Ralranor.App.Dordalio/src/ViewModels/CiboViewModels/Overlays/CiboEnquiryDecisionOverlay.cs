/*
 * Overlay that asks whether to handle an enquiry through the check-in flow or through the classic
 * ticket shop, with a switch to not show it again. The constructor resolves CiboEnquiryHelper,
 * sets the texts and builds a menu list of the switch, a spacer and two buttons. The classic-shop
 * button only records the choice in ShouldUseClassicTicketShop and dismisses the overlay, so the
 * caller must read that flag afterwards. The check-in button either switches to an already open
 * check-in tab or presents a new check-in dialog, and hands over the optional start location in
 * both cases. The switch state is saved when the overlay is notified of its dismissal.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Ralranor.App.Common.Extensions;
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Common.Models;
using Ralranor.App.Common.Utilities;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Core;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Collections;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Menus;
using Ralranor.App.Dordalio.Utilities;
using Ralranor.TravelEnquiry.Models;
using Ralranor.App.UITest.Shared.Dordalio;
using Ralranor.App.Dordalio.Theme;


namespace Ralranor.App.Dordalio.ViewModels.CiboViewModels.Overlays
{
    public class CiboEnquiryDecisionOverlay : BaseCiboOverlay
    {
        private readonly CiboEnquiryHelper _enquiryHelper;
        /// <summary>
        /// Optional start station for the check-in view model. It may be null and is forwarded
        /// unchanged.
        /// </summary>
        private readonly TypedLocation _startLocation;

        /// <summary>
        /// Kept as a field, not only placed in the list, so OnNotifyDismissAsync can read its State
        /// when the overlay closes.
        /// </summary>
        private readonly StyledSwitchMenuItem _dontShowAgainSwitch = new StyledSwitchMenuItem();

        public CiboEnquiryDecisionOverlay(IAppContext app, TypedLocation startLocation = null) : base(app)
        {
            _enquiryHelper = App.Resolve<CiboEnquiryHelper>();
            _startLocation = startLocation;

            HeaderText = App.GetResString(DordalioText.CIBO_OVERLAY_ENQUIRY_HEADER);
            DetailText = App.GetResString(DordalioText.CIBO_OVERLAY_ENQUIRY_DESCRIPTION);

            SetDatasource();
        }

        public bool ShouldUseClassicTicketShop { get; private set; }

        /// <summary>
        /// Saves the opt-out only when the switch is on. Turning it off never writes false, so an
        /// earlier opt-out stays. The save is awaited before the base dismissal runs.
        /// </summary>
        protected override async Task<bool> OnNotifyDismissAsync()
        {
            if (_dontShowAgainSwitch.State)
            {
                await _enquiryHelper.SetCiboDecisionOverlayStateForCurrentUser(true);
            }

            return await base.OnNotifyDismissAsync();
        }

        private void SetDatasource()
        {
            _dontShowAgainSwitch.TestAutomationId = UITestAutomationDordalio.CiboOverlays.EnquiryDontUseAgainSwitch;
            _dontShowAgainSwitch.Title = App.GetResString(DordalioText.CIBO_OVERLAY_ENQUIRY_DONT_SHOW_AGAIN);
            _dontShowAgainSwitch.Colors = new SwitchColorsModel
            {
                HeaderTextColor = DordalioColor.CiboOverlayDontShowAgainSwitchHeader,
                DetailTextColor = DordalioColor.CiboOverlayDontShowAgainSwitchDetail,
                DividerColor = DordalioColor.CiboOverlayDontShowAgainSwitchDivider,
                SwitchTintOnColor = DordalioColor.CiboOverlayDontShowAgainSwitchTintOn,
                SwitchTintColor = DordalioColor.CiboOverlayDontShowAgainSwitchTint,
                SwitchBackgroundColor = DordalioColor.CiboOverlayDontShowAgainSwitchBackground
            };

            // Items appear in this order: the switch, a spacer of 12, then the primary check-in
            // button above the secondary classic-shop button.
            DatasourceList.AddRange(new List<MenuItem>
            {
                _dontShowAgainSwitch,

                new StyledPlaceholderMenuItem(CoreApp) {Spacing = 12},
                new StyledButtonMenuItem(CoreApp, PrimaryButtonColors)
                {
                    TestAutomationId = UITestAutomationDordalio.CiboOverlays.EnquiryUseEezyButton,
                    Title = App.GetResString(DordalioText.CIBO_OVERLAY_ENQUIRY_USE_BUTTON),
                    ButtonCommand = new AsyncCommand(OpenCheckInVm)
                },
                new StyledButtonMenuItem(CoreApp, SecondaryButtonColors)
                {
                    TestAutomationId = UITestAutomationDordalio.CiboOverlays.EnquiryUseClassicShopButton,
                    Title = App.GetResString(DordalioText.CIBO_OVERLAY_ENQUIRY_CLASSIC_SHOP_BUTTON),
                    ButtonCommand = new AsyncCommand(UseClassicShop)
                }
            });
        }

        private async Task UseClassicShop()
        {
            // Set before dismissing, so code reacting to the closed dialog already sees the
            // choice. The check-in path never sets it, so it stays false there.
            ShouldUseClassicTicketShop = true;
            await App.Presenter.DismissDialogAsync(this);
        }

        private async Task OpenCheckInVm()
        {
            var tabAlreadyOpen = false;

            // Only a main presentation that is a MainViewModel can hold the tab. Anything else,
            // including null, takes the new-dialog branch below.
            var pres = App.Presenter?.MainPresentation?.ViewModel;
            if (pres is MainViewModel mainVm)
            {
                // check if the vm is already open in a tab
                var checkInVmTabIndex = mainVm.Tabs.GetTabIndex<DordalioCheckInAndCheckedInViewModel>();
                // A negative index means no such tab exists.
                if (checkInVmTabIndex >= 0)
                {
                    var checkInVm = mainVm.Tabs.GetViewModel<DordalioCheckInAndCheckedInViewModel>();
                    if (checkInVm != null)
                    { //should never be null if checkInVmTabIndex is not <0
                        // Dismisses every dialog, not only this overlay, so no dialog stays over
                        // the tab about to be selected.
                        await App.Presenter.DismissAllDialogsAsync();

                        checkInVm.SetStartStationFromEnquiry(_startLocation);
                        mainVm.CurrentTabIndex = checkInVmTabIndex;

                        // Set only when the tab was found and its view model came back non-null. A
                        // null view model therefore also falls back to a new dialog.
                        tabAlreadyOpen = true;
                    }
                }
            }

            if (!tabAlreadyOpen)
            { // create a new vm and open it in a new dialog
                var checkInVm = new DordalioCheckInAndCheckedInViewModel(App, false);

                // The start station is set before presenting, so the new dialog opens with it.
                // This overlay is dismissed before the new one is presented, so the two are not
                // stacked.
                checkInVm.SetStartStationFromEnquiry(_startLocation);

                await App.Presenter.DismissDialogAsync(this);
                await App.Presenter.PresentDialogAsync(checkInVm);
            }

        }
    }
}
