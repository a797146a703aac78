/*
 * Builds a dialog menu that asks the user to accept updated terms and saves that acceptance to the
 * user's account. Turning the terms switch on enables the Accept button. Accept copies the session
 * user's profile into a new User with both acceptance flags set, sends it through ChangeUserData,
 * and shows progress through the shared ICommandProgressViewModel. It records the outcome in
 * AcceptanceState and closes the dialog only on success. Deny sets AcceptanceState to false and
 * closes the dialog, while Back closes it without changing that state.
 */
namespace Ralranor.App.Common.ViewModels.TermsUpdate {
    using System;
    using System.Threading.Tasks;
    using Ralranor.App.Common.Commands;
    using Ralranor.App.Common.MenuItems;
    using Ralranor.App.Common.Models;
    using Ralranor.App.Common.Theme;
    using Ralranor.App.Core;
    using Ralranor.App.Core.Architecture;
    using Ralranor.App.Core.Architecture.Commands;
    using Ralranor.App.Core.Collections;
    using Ralranor.App.Core.Contracts;
    using Ralranor.App.Core.Logging;
    using Ralranor.App.Core.Menus;
    using Ralranor.App.Core.Storage.DataSources;
    using Ralranor.App.Core.Utilities;
    using Ralranor.App.Module.Ticketing;
    using Ralranor.App.Module.Ticketing.TicketingService.Models.Account;
    using Ralranor.App.Module.TicketingApp;
    using Ralranor.App.UITest.Shared;
    using static Ralranor.App.UITest.Shared.UITestAutomation;
    using Ralranor.Api.Core.Contracts;

    public class TermsUpdateViewModel : MenuViewModel, ITermsUpdateViewModel {
        /// <summary>
        /// Starts disabled and is enabled only while the terms switch is on, through the switch's
        /// StateChangedCommand.
        /// </summary>
        public readonly StyledButtonMenuItem AcceptButton;

        public TermsUpdateViewModel(
            ICoreApp coreApp,
            ITicketingServiceApp ticketingService,
            ITimeService timeService,
            IPlatformService platformService,
            ITermsHelper termsHelper)
            : base(coreApp) {

            this.AcceptButton = new StyledButtonMenuItem(this.CoreApp) {
                TestAutomationId = TermsUpdateView.TermsUpdateAcceptButton,
                Title = this.GetResString(Text.CONTINUE),
                IsEnabled = false,
                IsVisible = VisibilityState.Visible
            };

            this.AcceptButton.ButtonCommand = new AsyncCommand(
                    this.AcceptButton,
                    async (cmd, param) => {
                        try {
                            // Checks the enabled state again, so the command does nothing if it
                            // runs while the switch is off.
                            if (!this.AcceptButton.IsEnabled) {
                                return;
                            }

                            // The save runs as its own command, so the progress view model can
                            // follow its StatusCode: first the saving text, then the error text on
                            // failure.
                            var termsUpdateCmd = new AsyncCommand(
                                async (termsUpdateCmd, cmdParam) => {
                                    termsUpdateCmd.StatusCode = Text.TERMS_UPDATE_SAVE_DATA;

                                    // Every profile field is copied unchanged from the session
                                    // user, including the marketing consent. Only the two
                                    // acceptance flags, set to true, and their dates, set to the
                                    // current server time, differ from the stored profile.
                                    var userData = new User()
                                    {
                                        Addresses = ticketingService.Session.User.Addresses,
                                        BirthDate = ticketingService.Session.User.BirthDate,
                                        SocialPassNumber = ticketingService.Session.User.SocialPassNumber,
                                        ApprenticeCardNumber = ticketingService.Session.User.ApprenticeCardNumber,
                                        LastName = ticketingService.Session.User.LastName,
                                        FirstName = ticketingService.Session.User.FirstName,
                                        PhoneNumber = ticketingService.Session.User.PhoneNumber,
                                        Addition = ticketingService.Session.User.Addition,
                                        Gender = ticketingService.Session.User.Gender,
                                        // Update changing properties
                                        DataProtectionRulesAcceptanceDate = timeService.CurrentServerTime,
                                        DataProtectionRulesAccepted = true,
                                        GeneralTermsAndConditionsAcceptanceDate = timeService.CurrentServerTime,
                                        GeneralTermsAndConditionsAccepted = true,
                                        MarketingByMailAcceptanceDate = ticketingService.Session.User.MarketingByMailAcceptanceDate,
                                        MarketingByMailAccepted = ticketingService.Session.User.MarketingByMailAccepted,
                                        Email = ((User)ticketingService.Session.User)?.Email
                                    };

                                    // The call's Success value alone decides AcceptanceState, the
                                    // command result and whether the dialog closes.
                                    var changeUserData = await ticketingService.ChangeUserData(userData);

                                    // This is set before the outer command checks it after
                                    // Execute, so a failed save leaves it false.
                                    this.AcceptanceState = changeUserData.Success;

                                    // After a successful save, the session user's acceptance dates
                                    // are compared with the ones sent. A mismatch is only logged
                                    // and changes neither AcceptanceState nor the command result.
                                    if (changeUserData.Success && userData.DataProtectionRulesAcceptanceDate != ticketingService.Session.User.DataProtectionRulesAcceptanceDate) {
                                        this.CoreApp.AppLog.Error("DataProtectionRulesData not saved correctly");
                                    }
                                    if (changeUserData.Success && userData.GeneralTermsAndConditionsAcceptanceDate != ticketingService.Session.User.GeneralTermsAndConditionsAcceptanceDate) {
                                        this.CoreApp.AppLog.Error("TermsAndConditions not saved correctly");
                                    }

                                    // Successfull and StatusCode are what the progress view model
                                    // receives. On failure the error status replaces the saving
                                    // status set at the start.
                                    if (changeUserData.Success) {
                                        termsUpdateCmd.Successfull = true;
                                    }
                                    else {
                                        termsUpdateCmd.Successfull = false;
                                        termsUpdateCmd.StatusCode = Text.TERMS_UPDATE_SAVE_DATA_ERROR;

                                        // Keep dialogue open for 2 seconds to show User Api errors
                                        await Task.Delay(2000);
                                    }
                                });

                            // The command is given to the shared progress view model before it
                            // runs, so that view model holds it during the whole save.
                            var commandProgessViewModel = this.CoreApp.GetService<ICommandProgressViewModel>();
                            commandProgessViewModel.Command = termsUpdateCmd;
                            await termsUpdateCmd.Execute();

                            // On a failed save the dialog stays open, so the user can press Accept
                            // again.
                            if (this.AcceptanceState) {
                                await this.Presenter.DismissDialogAsync(this);
                            }
                        }
                        catch (Exception) {
                            // Ignore exception when navigation is not complete
                        }

                    });

            // The title is HTML and sized 18 on Android and 16 elsewhere. The subtitle is hidden.
            this.TermsSwitch = new StyledSwitchMenuItem(
                    null)
            {
                TestAutomationId = TermsUpdateView.DataProtectionTermsSwitchTestAutomationId,
                Title = this.GetResString(Text.ACCEPT_AGB),
                TitleSize = platformService.GetPlatform() == Platform.Android ? 18 : 16,
                SubtitleVisibility = VisibilityState.Gone,
                HasHtmlContent = true,
            };

            // Tapping the switch title opens the terms through the terms helper.
            this.TermsSwitch.TitleCommand = new AsyncCommand(
                    this.TermsSwitch,
                    async () => { await termsHelper.OpenTermsCommand(); });

            this.DataProtectionText = new StyledTextMenuItem(
                    null)
            {
                TestAutomationId = TermsUpdateView.DataProtectionTextId,
                Text = this.GetResString(Text.PRIVACY_POLICY_HERE),
                HasHtmlContent = true,
                TextSize = platformService.GetPlatform() == Platform.Android ? 18 : 16
            };
            // Tapping the privacy text opens the data protection rules through the terms helper.
            this.DataProtectionText.ClickCommand = new AsyncCommand(
                    this.DataProtectionText,
                    async () => { await termsHelper.OpenDataProtectionCommand(); });

            // Change button enabled state on change of terms switch state
            var enableButtonCmd = new ActionCommand(
                    this.TermsSwitch,
                    () => this.AcceptButton.IsEnabled = this.TermsSwitch.State);
            // Copies the switch state into the button each time it changes. For example, on sets
            // IsEnabled to true, and off again sets it back to false, so Accept works only while
            // the switch is on.
            this.TermsSwitch.StateChangedCommand = enableButtonCmd;

            // The list order is the info text, a spacer, the switch, a spacer and the privacy
            // text. A spacer and the Accept and Deny buttons are appended later.
            var menuItems = new ObservableList<MenuItem>
                {
                        new StyledTextMenuItem(null)
                        {
                        // The info text uses 15 on Android, smaller than the 18 used for the
                        // switch and privacy text; other platforms use 16 throughout.
                        Text = this.GetResString(Text.TERMS_UPDATE_INFO),
                        TextSize = platformService.GetPlatform() == Platform.Android ? 15 : 16,
                        HasHtmlContent = true,
                        ClickCommand = new AsyncCommand(async () => {
                            await termsHelper.OpenAboutCommand();
                        })},
                        new StyledPlaceholderMenuItem(this.CoreApp),
                        this.TermsSwitch,
                        new StyledPlaceholderMenuItem(this.CoreApp),
                        this.DataProtectionText,
                };

            // Uses the CANCEL color set to set it apart from the Accept button.
            this.DenyButton = new StyledButtonMenuItem(this.CoreApp, ButtonColorsModel.CANCEL) {
                TestAutomationId = TermsUpdateView.TermsUpdateDenyButton,
                Title = this.GetResString(Text.DENY)
            };
            this.DenyButton.ButtonCommand = new AsyncCommand(
                this.DenyButton,
                async () => {
                    // Set before dismissing, so the recorded result is a rejection even after an
                    // earlier failed save.
                    this.AcceptanceState = false;

                    await this.Presenter.DismissDialogAsync(this);
                });

            // Appended after the Deny button is created, so the spacer and both buttons end the
            // list, with Accept above Deny.
            menuItems.Add(new StyledPlaceholderMenuItem(this.CoreApp));
            menuItems.Add(this.AcceptButton);
            menuItems.Add(this.DenyButton);

            this.MenuItems = new InMemoryDataSource<MenuItem>(menuItems);

            this.BackImage = CommonImageRessource.ICON_NAV_BACK;
            // Back closes the dialog without touching AcceptanceState, which is false unless a
            // save has succeeded.
            this.BackCommand = new AsyncCommand(async () => {
                await this.Presenter.DismissDialogAsync(this);
            });

            this.Header = this.GetResString(Text.TERMS_UPDATE_TITLE);
        }

        public SwitchItem TermsSwitch { get; }
        public TextItem DataProtectionText { get; }

        public StyledButtonMenuItem DenyButton { get; }

        /// <summary>
        /// Defaults to false. Only a successful save sets it to true, and a failed save or Deny
        /// sets it to false.
        /// </summary>
        public bool AcceptanceState { get; private set; }
    }
}
