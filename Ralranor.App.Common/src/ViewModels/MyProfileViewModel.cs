/*
 * Backs a profile-editing dialog. It builds first-name and last-name text inputs plus
 * billing-address and change-password buttons, and compares an initial user snapshot with the
 * edited User to detect unsaved changes. Setup stores the route and the snapshot, and the
 * snapshot's setter copies the names into the inputs. Saving validates the inputs, calls the user
 * service and, on success, makes User the new snapshot. Dismissing with unsaved changes asks the
 * user, then either drops User or queues a save on the UI thread. Two flags mark dismissals that
 * come from saving or deleting, so those skip the prompt.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Ralranor.App.Common.AuslagernTicketingModul;
using Ralranor.App.Common.Commands;
using Ralranor.App.Common.Extensions;
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Common.MenuItems.Interfaces;
using Ralranor.App.Common.Theme;
using Ralranor.App.Common.UserTracker;
using Ralranor.App.Core;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface;
using Ralranor.App.Core.InputValidation;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Module.Ticketing.Contracts;
using Ralranor.App.Module.Ticketing.Contracts.Common;
using Ralranor.App.Module.Ticketing.Contracts.User;
using Ralranor.App.Module.Ticketing.TicketingService.Models.Account;
using Ralranor.App.Module.TicketingApp;
using Ralranor.App.Module.TicketingApp.TicketingService;
using Ralranor.App.UITest.Shared;
using Ralranor.Api.Core;
using Ralranor.Api.Core.Contracts;
using Ralranor.Api.Core.Extensions;

namespace Ralranor.App.Common.ViewModels
{
    /// <summary>
    /// MyProfileViewModel is the viewmodel for the profile page
    /// </summary>
    public abstract class MyProfileViewModel : MenuViewModel, IMyProfileViewModel
    {
        #region Private Members

        /// <summary>
        /// Snapshot compared with User by HasChanges. Assign it through InitialUserData so the name
        /// inputs follow it.
        /// </summary>
        private IUser _initialUserData;

        #endregion

        #region Public Members
        public string SaveCommandTestAutomationId { get; } = UITestAutomation.MyProfileView.SaveButtonTestAutomationId;

        /// <summary>
        /// Set to Gone in the constructor; nothing else in this class changes it.
        /// </summary>
        public VisibilityState SaveButtonVisibility { get; protected set; }

        public ICommand SaveCommand { get; }

        public string SaveLabel => GetResString(Text.SAVE);
        
        public readonly StyledButtonMenuItem BillingAddressButton;
        public readonly StyledButtonMenuItem ChangePasswordButton;

        /// <summary>
        /// Gets or sets the user.
        /// </summary>
        /// <value>The user.</value>
        public User User { get; protected set; }

        /// <summary>
        /// The setter calls SetupWithUser, which dereferences FirstNameItem and LastNameItem.
        /// Assigning it is only valid after SetupDataSourceItems has created them, which the
        /// constructor does as its last step.
        /// </summary>
        public IUser InitialUserData
        {
            get => _initialUserData;
            protected set
            {
                _initialUserData = value;
                SetupWithUser(_initialUserData);
            }
        }

        /// <summary>
        /// Compared against the enum's default value in SaveCommand to decide whether a successful
        /// save also closes the dialog.
        /// </summary>
        public MyProfileInitializationRoute Route { get; set; }
        #endregion

        #region Protected Members
        protected readonly IGlobalCommands GlobalCommands;
        protected readonly InputDataValidation InputValidation;

        protected readonly ITicketingServiceApp TicketingService;
        protected readonly IUserService UserService;
        protected readonly ILocalUserStorage UserStorage;

        /// <summary>
        /// If <c>true</c> it was dismissed by the save button
        /// </summary>
        protected bool IsDismissedBySaveButton;

        /// <summary>
        /// If <c>true</c> it was dismissed by the delete button
        /// </summary>
        protected bool IsDismissedByDeletionButton;

        protected TextInputItem FirstNameItem { get;private set; }

        protected TextInputItem LastNameItem { get; private set; }
        #endregion

        /// <summary>
        /// TicketingService must be assigned before SetupDataSourceItems runs, because that method
        /// reads TicketingService.Session to choose the password button's title.
        /// </summary>
        protected MyProfileViewModel(ICoreApp coreApp, IUserService userService, ILocalUserStorage userStorage,
            ITicketingServiceApp ticketingServiceApp, InputDataValidation inputDataValidation, IGlobalCommands globalCommands) : base(coreApp)
        {
            Title = GetResString(Text.PROFILEVIEWMODEL_TITLE);

            UserService = userService;
            UserStorage = userStorage;

            TicketingService = ticketingServiceApp;

            InputValidation = inputDataValidation;
            GlobalCommands = globalCommands;

            BillingAddressButton = new StyledButtonMenuItem(CoreApp);
            ChangePasswordButton = new StyledButtonMenuItem(CoreApp);

            // Starts true, so dismissing before any edit or failed save never shows the
            // unsaved-changes prompt.
            IsDismissedBySaveButton = true;
            SaveButtonVisibility = VisibilityState.Gone;

            // The dialog is dismissed only when SaveUser succeeds and Route differs from the enum
            // default. A failed validation or a default Route leaves the dialog open.
            SaveCommand = new AsyncCommand(this, async () =>
            {
                var success = await SaveUser();
                if (!success || Route == default(MyProfileInitializationRoute))
                {
                    return;
                }
                await Presenter.DismissDialogAsync(this);
            });
           
            BackImage = CommonImageRessource.ICON_NAV_BACK;
            BackCommand = new AsyncCommand(async () =>
            {
                await Presenter.DismissDialogAsync(this);
            });

            Header = GetResString(Text.MY_PROFILE);

            SetupDataSourceItems();
        }

        /// <summary>
        /// Route is set first, then the snapshot, which fills the name inputs. User itself is not
        /// assigned here.
        /// </summary>
        public virtual void Setup(IUser initialUserData, MyProfileInitializationRoute route = MyProfileInitializationRoute.MyApp)
        {
            Route = route;
            InitialUserData = initialUserData;
        }

        /// <summary>
        /// Gets the current billing address title.
        /// </summary>
        protected async Task<string> GetCurrentBillingAddressTitle()
        {
            // Refreshes the session's user data first, so addresses created or edited through the
            // address dialogs are counted.
            await TicketingService.UpdateUserData();

            // Any billing-type address selects the "change" title; otherwise the "create new"
            // title is used.
            var hasBillingAddress = TicketingService.Session.User.Addresses.FirstOrDefault(a => a.AddressType == AddressType.BillingAddress) != null;
            var title = hasBillingAddress ? Text.CHANGE_BILLING_ADDRESS : Text.CREATE_NEW_ADDRESS;

            return GetResString(title);
        }

        protected override async Task<bool> OnNotifyDismissAsync()
        {
            // Prompts only when no save or deletion flag is set and HasChanges reports a
            // difference.
            if (!IsDismissedBySaveButton && !IsDismissedByDeletionButton && HasChanges())
            {
                var msg = GetResString(Text.ASK_FOR_SAVING);
                var title = GetResString(Text.ALERT);

                var yes = GetResString(Text.YES);
                var no = GetResString(Text.NO);

                var result = await Presenter.ShowMessageAsync(msg, title, UITestAutomation.ASK_FOR_SAVING, yes, no);
                // A result of 0 is the first button (yes). Any other answer discards the edits by
                // clearing User and lets the base decide the dismissal.
                if (result != 0)
                {
                    User = null;
                    return await base.OnNotifyDismissAsync();
                }

                // On yes, the save is queued outside this call and false is returned to stop the
                // current dismissal. The UI-thread callback waits 10 ms, saves, and dismisses
                // again only on success. By then IsDismissedBySaveButton is true, so that second
                // dismissal skips the prompt.
                Task.Run(() =>
                {
                    CoreApp.GetService<IUIThreadInvoker>().RunOnUIThreadAsync(async () =>
                    {
                        await Task.Delay(10);
                        var success = await SaveUser();
                        if (!success)
                        {
                            return;
                        }

                        await Presenter.DismissDialogAsync(this);
                    });
                }).DoNotWait(CoreApp.AppLog);

                return false;
            }

            return await base.OnNotifyDismissAsync();
        }


        protected override async Task OnNotifyPresentationCompletedAsync()
        {
            // Replaces the constructor's placeholder title with one based on the refreshed server
            // data.
            BillingAddressButton.Title = await GetCurrentBillingAddressTitle();
        }

        protected virtual bool HasChanges()
        {
            // Reference or value equality depends on the IUser implementation; with only one of
            // them null this reports a change, and with both null it reports none.
            return !Equals(InitialUserData, User);
        }

        protected virtual async Task<bool> SaveUser()
        {
            // Cleared first, so if validation fails a later dismissal still prompts about the
            // changes.
            IsDismissedBySaveButton = false;

            // Turns on error display for the inputs before checking them.
            EnableOrDisableValidityCheck(true);

            // Because of short-circuit evaluation, CheckAllTextFields runs only when every
            // required item has input.
            if (CheckAllRequiredTextItemsForInput() && CheckAllTextFields())
            {
                IsDismissedBySaveButton = true;

                var success = await UserService.SaveProfile(User);
                if (success)
                {
                    // Making the saved User the snapshot means HasChanges then returns false. It
                    // also rewrites the name inputs from User.
                    InitialUserData = User;
                }

                return success;
            }
            
            // On failed validation, the text inputs go to the optional tracker service without
            // being awaited. If no tracker is registered, the call is skipped.
            CoreApp.GetService<IUserTrackerHelper>()?.EvaluateTextInputItems(MenuItems.OfType<TextInputItem>().ToList()).DoNotWait(CoreApp.AppLog);
            return false;
        }

        /// <summary>
        /// A null user leaves both inputs with null text.
        /// </summary>
        protected void SetupWithUser(IUser user)
        {
            FirstNameItem.Text = user?.FirstName;
            LastNameItem.Text = user?.LastName;
        }

        private void SetupDataSourceItems()
        {
            // Edits the existing billing address or creates one, then refreshes the title from the
            // server, so it flips from "create" to "change" after a first address is added.
            var billingAddressCommand = new AsyncCommand(BillingAddressButton, async (s, e) =>
                {
                    var billingAddress = TicketingService.Session.User.Addresses.FirstOrDefault(a => a.AddressType == AddressType.BillingAddress);

                    if (billingAddress == null)
                    {
                        await UserService.CreateNewAddressWithUserInteraction();
                    }
                    else
                    {
                        await UserService.EditAdressWithUserInteraction(billingAddress);
                    }

                    BillingAddressButton.Title = await GetCurrentBillingAddressTitle();
                });
            
            // With a valid session email, a reset request is sent for that address. Without an
            // email, or with one that fails validation, the global change-password command runs
            // instead.
            var changePasswordCmd = new AsyncCommand(ChangePasswordButton, async () =>
            {
                var ticketingService = CoreApp.GetService<ITicketingServiceApp>();
                var connectivityChecker = CoreApp.GetService<IConnectivityChecker>();

                var email = TicketingService.Session?.Credentials?.Email;

                if (email != null && InputValidation.ValidateEmail(email).Item1)
                {
                    var noConnection = false;

                    bool valid = false;

                    // The inner command reports its outcome through captured locals. valid is true
                    // only when connected and ForgotPassword succeeded. noConnection is set when
                    // the connectivity check returns anything other than NONE.
                    var forgotPasswordCommand = new AsyncCommand(async (cmd, cmdParam) =>
                    {
                        var networkState = await connectivityChecker.CheckConnectionAsync();

                        if (networkState == ConnectivityError.NONE)
                        {
                            var result = await ticketingService.ForgotPassword(email);
                            cmd.Successfull = valid = result.Success;
                        }
                        else
                        {
                            noConnection = true;
                        }
                    });

                    // Execute is awaited, so valid and noConnection are final before the branch
                    // below reads them.
                    forgotPasswordCommand.AddSpinner(CoreApp, false);
                    await forgotPasswordCommand.Execute();

                    if (valid)
                    {
                        await Presenter.ShowMessageAsync(GetResString(Text.REQUEST_NEW_PASSWORD_INFO), GetResString(Text.ALERT),
                            UITestAutomation.REQUEST_NEW_PASSWORD_INFO, GetResString(Text.OK));
                    }
                    else
                    {
                        var msg = GetResString(Text.REQUEST_NEW_PASSWORD_ERROR);
                        UITestAutomation.Id id = UITestAutomation.REQUEST_NEW_PASSWORD_ERROR;

                        // A missing connection replaces the generic error text and test id with
                        // the connectivity ones.
                        if (noConnection)
                        {
                            msg = GetResString(Text.NO_INTERNET_CONNECTION_ERROR);
                            id = UITestAutomation.NO_INTERNET_CONNECTION_ERROR;
                        }

                        var vm = CoreApp.GetService<IInfoDialogViewModel>();
                        // The same message string is passed for both text arguments.
                        vm.Setup(msg, msg, id);
                        await Presenter.PresentDialogAsync(vm);
                    }


                }
                else
                {
                    await GlobalCommands.ChangePasswordCommand.Execute();
                }
            });
            
            BillingAddressButton.TestAutomationId =
                UITestAutomation.MyProfileView.BillingAddressButtonTestAutomationId;
            BillingAddressButton.Title = GetResString(Text.CREATE_NEW_ADDRESS);
            BillingAddressButton.ButtonCommand = billingAddressCommand;
            
            ChangePasswordButton.TestAutomationId = UITestAutomation.MyProfileView.ChangePasswordButtonTestAutomationId;
            // The title is chosen once at construction from the session's express-checkout flag.
            ChangePasswordButton.Title = TicketingService.Session.IsExpressCheckOutUser
                ? GetResString(Text.ASSIGN_PASSWORD)
                : GetResString(Text.CHANGE_PASSWORD);
            ChangePasswordButton.ButtonCommand = changePasswordCmd;
            
            var menuItemCreator = CoreApp.GetService<IMenuItemCreator>();

            // The change callbacks do nothing; edits are handled through the TextChanged handlers
            // below.
            FirstNameItem =  menuItemCreator.FirstNameTextInputItem(string.Empty, (string newName) =>
            {
                return;
            });

            LastNameItem = menuItemCreator.LastNameTextInputItem(string.Empty, (string newName) =>
            {
                return;
            });

            FirstNameItem.TestAutomationId = UITestAutomation.MyProfileView.FirstNameItemTextInputTestAutomationId;
            FirstNameItem.RequestFocus = true;

            LastNameItem.TestAutomationId = UITestAutomation.MyProfileView.LastNameItemTextInputTestAutomationId;
            LastNameItem.LastItem = true;

            // Every edit re-runs field validation and clears the save flag, so a later dismissal
            // prompts again if HasChanges reports a difference.
            FirstNameItem.TextChanged += (s, e) =>
            {
                CheckAllTextFields();
                IsDismissedBySaveButton = false;
            };

            LastNameItem.TextChanged += (s, e) =>
            {
                CheckAllTextFields();
                IsDismissedBySaveButton = false;
            };
        }
    }
}
