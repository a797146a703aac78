/*
 * Extends the shared profile screen with optional birth date, social pass and apprentice card
 * inputs, read-only name fields, and an account deletion button. It can also replace the password
 * change with a single sign-on web dialog. Every incoming or reloaded user passes through
 * SetupWithNorraviaUser, which writes the text fields and then has CreateUser build a User from
 * those fields plus InitialUserData. InitialUserData must therefore be set before either runs.
 * Saving writes the two card numbers to local-only storage before the base save, and HasChanges
 * compares InitialUserData against the User rebuilt from the inputs.
 */
using Ralranor.App.Norravia.Settings;
using Ralranor.App.Norravia.Utilities;
using Ralranor.App.Common.Extensions;
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Common.Models;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Collections;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.Storage.DataSources;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Module.Ticketing.Contracts.User;
using Ralranor.App.Module.Ticketing.TicketingService.Models.Account;
using Ralranor.App.Module.TicketingApp;
using Ralranor.App.UITest.Shared.Norravia;
using System;
using System.Globalization;
using System.Threading.Tasks;
using Ralranor.App.Common.AuslagernTicketingModul;
using Ralranor.App.Core.InputValidation;

namespace Ralranor.App.Norravia.ViewModels
{
    /// <summary>
    /// Profile view model with birth date, social pass number, apprentice card number and account deletion.
    /// </summary>
    public class NorraviaMyProfileViewModel : MyProfileViewModel, INorraviaMyProfileViewModel
    {
        /// <summary>
        /// Input for the optional birth date.
        /// </summary>
        public readonly TextInputItem BirthDateItem;

        /// <summary>
        /// Input for the optional social pass number.
        /// </summary>
        public readonly TextInputItem SocialPassNumberItem;

        /// <summary>
        /// Input for the optional apprentice card number.
        /// </summary>
        public readonly TextInputItem ApprenticeCardNumberItem;

        /// <summary>
        /// Button that deletes the account.
        /// </summary>
        public readonly StyledButtonMenuItem DeleteProfilButton;

        /// <summary>
        /// Kept separately from the base, which receives the same instance, so DeleteProfile can
        /// call DeleteAccount on it.
        /// </summary>
        private readonly Ralranor.App.Common.AuslagernTicketingModul.IUserService _userService;

        /// <inheritdoc/>
        public NorraviaMyProfileViewModel(Core.Architecture.ICoreApp coreApp, Ralranor.App.Common.AuslagernTicketingModul.IUserService userService, Module.TicketingApp.TicketingService.ILocalUserStorage userStorage, ITicketingServiceApp ticketingServiceApp, Ralranor.App.Core.InputValidation.InputDataValidation inputDataValidation, Ralranor.App.Common.Commands.IGlobalCommands globalCommands, IPlatformService platformService)
            : base(coreApp, userService, userStorage, ticketingServiceApp, inputDataValidation, globalCommands)
        {
            _userService = userService;

            Title = GetResString(NorraviaText.MYBVG_TITLE);

            // Both names can't be edited here. LastItem is cleared on the last name because
            // ApprenticeCardNumberItem now ends the input sequence with LastItem = true.
            FirstNameItem.IsEnabled = false;
            FirstNameItem.RequestFocus = false;

            LastNameItem.IsEnabled = false;
            LastNameItem.LastItem = false;

            // The birth date uses the default keyboard on Android and a numeric one elsewhere.
            // Groups of 2, 2 and 4 joined by "." with a maximum of 10 characters give exactly the
            // "dd.MM.yyyy" shape that the validator and CreateUser expect. Blank input counts as
            // valid because the field is optional; any other input goes to ValidateBirth with the
            // same pattern.
            BirthDateItem = new StyledTextInputMenuItem(base.CoreApp)
            {
                TestAutomationId = UITestAutomationNorravia.MyNorraviaProfileView.BirthDateTextInputTestAutomationId,
                Title = GetResString(NorraviaText.OPTIONAL_BIRTHDATE),
                Hint = GetResString(NorraviaText.OPTIONAL_BIRTHDATE),
                HintId = NorraviaText.OPTIONAL_BIRTHDATE,
                Type = platformService.GetPlatform() is Platform.Android ? TextInputTyp.Default : TextInputTyp.Number,
                FormattingType = FormattingType.Custom,
                InputFormatter = (input) => InputDataFormatter.GroupStringWithDivider(input, new[] { 2, 2, 4 }, 10, "."),
                InputValidControlFunction = (input) => string.IsNullOrWhiteSpace(input)? (true, null) : InputValidation.ValidateBirth(input, "dd.MM.yyyy", 6),
                MaxLength = 10,
                IsRequired = false,
            };
            // The extra action empties the field. CreateUser then stores a null birth date,
            // because TryParseExact fails on an empty string.
            BirthDateItem.AdditionalActionCommand = new ActionCommand(BirthDateItem, DeleteBirthdateFunc);

            // Accepts at most 12 characters, and a non-blank value must have at least 6. Blank is
            // valid.
            SocialPassNumberItem = new StyledTextInputMenuItem(base.CoreApp)
            {
                TestAutomationId = UITestAutomationNorravia.MyNorraviaProfileView.SocialPassNumberTextInputTestAutomationId,
                Title = GetResString(Module.Ticketing.Text.SOCIAL_PASS_NUMBER),
                Hint = GetResString(Module.Ticketing.Text.SOCIAL_PASS_NUMBER),
                HintId = Module.Ticketing.Text.SOCIAL_PASS_NUMBER,
                Type = TextInputTyp.Number,
                MaxLength = 12,
                InputValidControlFunction = (input) => string.IsNullOrWhiteSpace(input) ? (true, null) : InputValidation.CheckTextForMinimalLength(input, 6),
                IsRequired = false,
            };
            SocialPassNumberItem.AdditionalActionCommand = new ActionCommand(SocialPassNumberItem, DeleteSocialPassNumberFunc);

            // MaxLength 7 combined with a minimum length of 7 means a non-blank entry must be
            // exactly 7 characters long.
            ApprenticeCardNumberItem = new StyledTextInputMenuItem(base.CoreApp)
            {
                TestAutomationId = UITestAutomationNorravia.MyNorraviaProfileView.ApprenticeCardNumberTextInputTestAutomationId,
                Title = GetResString(Module.Ticketing.Text.APPRENTICE_CARD_NUMBER),
                Hint = GetResString(Module.Ticketing.Text.APPRENTICE_CARD_NUMBER),
                HintId = Module.Ticketing.Text.APPRENTICE_CARD_NUMBER,
                Type = TextInputTyp.Number,
                MaxLength = 7,
                InputValidControlFunction = (input) => string.IsNullOrWhiteSpace(input) ? (true, null) : InputValidation.CheckTextForMinimalLength(input, 7),
                LastItem = true,
                IsRequired = false,
            };
            ApprenticeCardNumberItem.AdditionalActionCommand = new ActionCommand(ApprenticeCardNumberItem, DeleteApprenticeCardNumberFunc);

            // Shown with destructive colours; its command runs DeleteProfile asynchronously.
            DeleteProfilButton = new StyledButtonMenuItem(base.CoreApp, ButtonColorsModel.DESTRUCTIVE)
            {
                Title = GetResString(NorraviaText.DELETE_PROFILE_BUTTON),
                ButtonCommand = new AsyncCommand(DeleteProfile),
                TestAutomationId = UITestAutomationNorravia.MyNorraviaProfileView.DeleteProfileButtonTestAutomationId,
            };

            // Gives focus to the field that matches Route as it stands during construction. Any
            // other route leaves focus unchanged.
            switch (Route)
            {
                case MyProfileInitializationRoute.BirthDateRoute:
                    BirthDateItem.RequestFocus = true;
                    break;

                case MyProfileInitializationRoute.SocialPassNumberRoute:
                    SocialPassNumberItem.RequestFocus = true;
                    break;

                case MyProfileInitializationRoute.ApprenticeCardNumberRoute:
                    ApprenticeCardNumberItem.RequestFocus = true;
                    break;

                default:
                    //Do Nothing for Default
                    break;
            }

            // Each edit re-runs the base field check and clears IsDismissedBySaveButton, so a
            // later dismiss is not treated as coming from the save button.
            BirthDateItem.TextChanged += (s, e) =>
            {
                CheckAllTextFields();
                IsDismissedBySaveButton = false;
            };

            SocialPassNumberItem.TextChanged += (s, e) =>
            {
                CheckAllTextFields();
                IsDismissedBySaveButton = false;
            };

            ApprenticeCardNumberItem.TextChanged += (s, e) =>
            {
                CheckAllTextFields();
                IsDismissedBySaveButton = false;
            };

            // Menu order: the two names, the three optional fields, the password and billing
            // buttons, then a spacer.
            var myNORRAVIAMenuItems = new ObservableList<MenuItem>
            {
                FirstNameItem,
                LastNameItem,
                BirthDateItem,
                SocialPassNumberItem,
                ApprenticeCardNumberItem,
                ChangePasswordButton,
                BillingAddressButton,
                new StyledPlaceholderMenuItem(base.CoreApp)
            };

            // The deletion explanation sits above the delete button, with text size 16 on Android
            // and 17 on other platforms.
            myNORRAVIAMenuItems.Add(
                new StyledLinkingTextMenuItem(null)
                {
                    Text = GetResString(NorraviaText.DELETE_PROFILE_DESCRIPTION),
                    TextSize = platformService.GetPlatform() is Platform.Android ? 16 : 17,
                    LinkingType = LinkingType.BlockLink,
                }
            );

            // A 15-unit spacer separates the description from the delete button, and a final
            // placeholder follows the button.
            myNORRAVIAMenuItems.Add(
                new StyledPlaceholderMenuItem(base.CoreApp)
                {
                    Spacing = 15,
                }
            );
            myNORRAVIAMenuItems.Add(DeleteProfilButton);
            myNORRAVIAMenuItems.Add(new StyledPlaceholderMenuItem(base.CoreApp));

            // The password button's command is replaced only when the feature flag is on and the
            // configuration has the Norravia type; otherwise the base command stays in place.
            if (coreApp.GetService<IFeatureFlags>() is NorraviaFeatureFlags FeatureFlagInstance && FeatureFlagInstance.UseSSO2)
            {
                // The redirect URI comes from the NorraviaConfiguration type only. The Uri
                // constructor throws if SSO_REDIRECT_URI is not a valid absolute URI.
                if (coreApp.GetService<IConfiguration>() is NorraviaConfiguration configuration)
                {
                    var redirectUri = new Uri(configuration.SSO_REDIRECT_URI);
                    if (redirectUri != null)
                    {
                        // The replacement command builds the password-change account URL from the
                        // configuration, the backend system type and the session email. It falls
                        // back to the last login user name when no session email exists, then
                        // shows the web view as a dialog and waits for it to close before reading
                        // its redirect result.
                        ChangePasswordButton.ButtonCommand = new AsyncCommand(
                            async () =>
                            {
                                INorraviaWebViewWithRedirectModel vmSSO = base.CoreApp.GetService<INorraviaWebViewWithRedirectModel>();

                                vmSSO.Setup(
                                    NorraviaSSOHelper.SSOAccountURLForPasswordChange(
                                        configuration,
                                        base.CoreApp.GetService<ITicketingServiceApp>().BackgroundSystemType,
                                        TicketingService.Session?.Credentials?.Email
                                            ?? base.CoreApp.GetService<IAccountService>().UserNameLastLogin // this is for the case that a login is already there, by checked by email
                                    ),
                                    redirectUri
                                );

                                await Presenter.PresentDialogAsync(vmSSO);

                                string? serverAuthorisationCode = NorraviaSSOHelper.FindCodeForLoginRedirect(vmSSO.RedirectResult);

                                // A code found in the redirect is used as a login token. Without
                                // one, the customer is only requested from the ticketing service
                                // again.
                                if (serverAuthorisationCode is not null)
                                {
                                    await NorraviaCommonInitialization.ExternalLoginActionAsync(base.CoreApp, new Module.Ticketing.TicketingService.Models.Account.Credentials { Token = serverAuthorisationCode }, false, false);
                                }
                                else
                                {
                                    var unAuthedCustomer = await TicketingService.GetCustomer();
                                }
                            }
                        );
                    }
                }
            }

            // Assigned last so the data source holds every item added above.
            MenuItems = new InMemoryDataSource<MenuItem>(myNORRAVIAMenuItems);
        }

        /// <inheritdoc/>
        public override void Setup(IUser initialUserData, MyProfileInitializationRoute route = MyProfileInitializationRoute.DefaultRoute)
        {
            // InitialUserData has to be assigned before SetupWithNorraviaUser runs, because that
            // method reads the birth date from it and CreateUser copies its other fields.
            InitialUserData = initialUserData;
            // base.Setup receives the User rebuilt from the filled fields, not the raw
            // initialUserData object.
            base.Setup(SetupWithNorraviaUser(initialUserData), route);
        }

        /// <inheritdoc/>
        protected override async Task OnNotifyPresentationCompletedAsync()
        {
            // The reload runs as a command handed to the shared progress view model, which is
            // given the save-data status text.
            var command = new AsyncCommand(
                async (cmd, param) =>
                {
                    cmd.StatusCode = Module.Ticketing.Text.TERMS_UPDATE_SAVE_DATA;
                    IUser? resultUser = await CoreApp.GetService<Module.TicketingApp.Contracts.User.IUserStorage>()?.GetUserAsync();
                    // If no user comes back, InitialUserData and the fields stay as they were.
                    // Successfull is set in both cases.
                    if (resultUser is not null)
                    {
                        // The card numbers come from the stored user, but the birth date is still
                        // read from the current InitialUserData. The User built from them replaces
                        // InitialUserData.
                        InitialUserData = SetupWithNorraviaUser(resultUser);
                    }
                    cmd.Successfull = true;
                }
            );

            CoreApp.GetService<Common.Commands.ICommandProgressViewModel>().Command = command;

            await command.Execute();

            // The base completion runs only after the reload command has finished.
            await base.OnNotifyPresentationCompletedAsync();
        }

        /// <inheritdoc/>
        protected override async Task<bool> OnNotifyDismissAsync()
        {
            // Rebuilds User from the current inputs so the base dismiss logic compares against
            // what is on screen.
            User = CreateUser();
            return await base.OnNotifyDismissAsync();
        }

        /// <inheritdoc/>
        protected override async Task<bool> SaveUser()
        {
            // User is rebuilt before anything is saved. The card numbers are written to local-only
            // storage first, and the base save runs afterwards.
            User = CreateUser();
            var localData = new Module.TicketingApp.TicketingService.LocalOnlyUserData { ApprenticeCardNumber = ApprenticeCardNumberItem.Text, SocialPassNumber = SocialPassNumberItem.Text };
            await UserStorage.SetLocalOnlyUserDataAsync(localData);
            return await base.SaveUser();
        }

        /// <inheritdoc/>
        protected override bool HasChanges()
        {
            // Returns false whenever InitialUserData is not a concrete User. Otherwise the
            // comparison uses EqualsWithoutName.
            return InitialUserData is User user && !user.EqualsWithoutName(User);
        }

        private async Task DeleteProfile()
        {
            // The IsEnabled check keeps a second tap from starting another deletion while the
            // first is still running.
            if (DeleteProfilButton.IsEnabled)
            {
                DeleteProfilButton.IsEnabled = false;
                // Set before the deletion call so dismiss handling can tell the screen was closed
                // by deleting the account.
                IsDismissedByDeletionButton = true;
                await _userService.DeleteAccount(true);
                DeleteProfilButton.IsEnabled = true;
            }
        }

        // creates a user Object with the correct property
        private User CreateUser()
        {
            // Only the exact "dd.MM.yyyy" pattern in invariant culture parses. For example,
            // "31.12.1990" gives 31 December 1990, while "" or a partial "31.12" fails and yields
            // a null birth date.
            bool birthdateValid = DateTime.TryParseExact(BirthDateItem.Text, "dd.MM.yyyy",
                            CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime birthDate);

            // Birth date, card numbers and names come from the inputs, and every other property is
            // copied from InitialUserData. InitialUserData must therefore be non-null here, or
            // accessing its members throws.
            var user = new User
            {
                Addresses = InitialUserData.Addresses,
                BirthDate = birthdateValid ? birthDate : null,
                SocialPassNumber = SocialPassNumberItem.Text,
                ApprenticeCardNumber = ApprenticeCardNumberItem.Text,

                CustomerNumber = InitialUserData.CustomerNumber,
                LastName = LastNameItem.Text,
                FirstName = FirstNameItem.Text,
                PhoneNumber = InitialUserData.PhoneNumber,
                Gender = InitialUserData.Gender,
                DataProtectionRulesAcceptanceDate = InitialUserData.DataProtectionRulesAcceptanceDate,
                DataProtectionRulesAccepted = InitialUserData.DataProtectionRulesAccepted,
                GeneralTermsAndConditionsAcceptanceDate = InitialUserData.GeneralTermsAndConditionsAcceptanceDate,
                GeneralTermsAndConditionsAccepted = InitialUserData.GeneralTermsAndConditionsAccepted,
                MarketingByMailAcceptanceDate = InitialUserData.MarketingByMailAcceptanceDate,
                MarketingByMailAccepted = InitialUserData.MarketingByMailAccepted,
                Addition = InitialUserData.Addition,
            };
            return user;
        }

        private IUser SetupWithNorraviaUser(IUser user)
        {
            var _timeService = base.CoreApp.GetService<Ralranor.App.Core.Contracts.ITimeService>();
            // The birth date text is taken from InitialUserData, not from the user argument. It is
            // null when InitialUserData is null, and an empty string when the stored date fails
            // ValidateBirthDate against the time service.
            var result = InitialUserData?.BirthDate?.ToString("dd.MM.yyyy");
            if (InitialUserData != null && !InitialUserData.BirthDate.ValidateBirthDate(_timeService))
            {
                result = "";
            }

            // A null user leaves both card fields null.
            ApprenticeCardNumberItem.Text = user?.ApprenticeCardNumber;
            SocialPassNumberItem.Text = user?.SocialPassNumber;
            BirthDateItem.Text = result;
            return CreateUser();
        }

        /// <summary>
        /// The three clear functions back the fields' extra actions, and each one sets its field to
        /// an empty string.
        /// </summary>
        private void DeleteBirthdateFunc()
        {
            BirthDateItem.Text = "";
        }

        private void DeleteSocialPassNumberFunc()
        {
            SocialPassNumberItem.Text = "";
        }

        private void DeleteApprenticeCardNumberFunc()
        {
            ApprenticeCardNumberItem.Text = "";
        }
    }
}
