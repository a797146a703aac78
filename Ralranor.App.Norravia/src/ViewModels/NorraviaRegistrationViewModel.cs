/*
 * Builds a registration form with first-name and last-name inputs, a switch and a Continue button,
 * and hands the entered values to a follow-up registration screen. The switch starts on; turning
 * it off inserts a required birth-date input right after the switch, and turning it on removes
 * that input again. Every text change re-runs CheckAllFieldsForValidInput, which sets the button's
 * enabled state and title. That method can only return true after the Continue command has turned
 * the validity check on. When the check passes, the follow-up view model gets both names, the
 * parsed birth date or null, and RegistrationSuccessfullAction, which Setup can replace.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Ralranor.Api.Core.Extensions;
using Ralranor.App.Common.AuslagernTicketingModul;
using Ralranor.App.Common.Commands;
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Common.MenuItems.Interfaces;
using Ralranor.App.Common.Theme;
using Ralranor.App.Common.UserTracker;
using Ralranor.App.Common.ViewModels.Settings;
using Ralranor.App.Core;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Collections;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.InputValidation;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.Storage.DataSources;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Module.Ticketing.Contracts;
using Ralranor.App.Module.Ticketing.TicketingService.Models;
using Ralranor.App.Module.Ticketing.TicketingService.Models.Account;
using Ralranor.App.UITest.Shared;
using Ralranor.App.UITest.Shared.Norravia;
using Ralranor.App.Core.UserTracking;

namespace Ralranor.App.Norravia.ViewModels
{
    /// <summary>
    /// Registration viewmodel for NORRAVIA.
    /// Includes native menu items - for two inputs (1. First Name 2. Last Name) and a switch to disable/enable the birthdate field with validation
    /// </summary>
    public class NorraviaRegistrationViewModel : MenuViewModel, INorraviaRegistrationViewModel
    {
        /// <summary>
        /// Kept as a field because CheckAllFieldsForValidInput updates its IsEnabled and Title on
        /// every text change, long after the constructor has finished.
        /// </summary>
        public readonly StyledButtonMenuItem ContinueButton;

        public Func<Task> RegistrationSuccessfullAction
        {
            // When no action was set, or Setup passed null, each read builds a new delegate that
            // dismisses this dialog, so by default a successful registration closes this form.
            get
            {
                if (_registrationSuccessfullAction == null)
                {
                    return async () => await Presenter.DismissDialogAsync(this);
                }
                else
                {
                    return _registrationSuccessfullAction;
                }
            }
            set
            {
                _registrationSuccessfullAction = value;
            }
        }
        public bool IsRegistrationSuccessful => false;

        private string ContinueButtonEmptyForm => GetResString(Text.FILL_OUT_FORM);
        private string ContinueButtonText => GetResString(Text.CONTINUE);

        /// <summary>
        /// Used by both the validator and ParseExact, so the accepted and parsed layouts match; its
        /// 10 characters equal the birth-date MaxLength and the formatter's total length.
        /// </summary>
        public const string BirthDateFormat = "dd.MM.yyyy";

        /// <summary>
        /// Starts false and is set to true on the first Continue tap, never back; while false,
        /// CheckAllFieldsForValidInput only toggles the button and always returns false.
        /// </summary>
        bool _isValidityCheckEnabled = false;
        private Func<Task> _registrationSuccessfullAction;

        public NorraviaRegistrationViewModel(ICoreApp coreApp, InputDataValidation validation, IPlatformService platformService) : base(coreApp)
        {
            Title = GetResString(Text.REGISTER);
            BackImage = CommonImageRessource.ICON_NAV_BACK;
            BackCommand = new AsyncCommand(async () => await Presenter.DismissDialogAsync(this));

            Header = GetResString(Text.WHATS_YOUR_NAME);

            var list = new ObservableList<MenuItem>();

            IMenuItemCreator menuItemCreator = CoreApp.GetService<IMenuItemCreator>();

            // The change callbacks do nothing; the names are read from each item's Text when
            // Continue runs.
            var firstNameItem = menuItemCreator.FirstNameTextInputItem(string.Empty, (string newName) => { });
            var lastNameItem = menuItemCreator.LastNameTextInputItem(string.Empty, (string newName) => { });

            firstNameItem.TestAutomationId = UITestAutomation.RegistrationView.FirstNameTextInputTestAutomationId;
            firstNameItem.RequestFocus = true;

            lastNameItem.TestAutomationId = UITestAutomation.RegistrationView.LastNameTextInputTestAutomationId;
            // LastItem marks the input that ends the form; it moves between the last-name and
            // birth-date inputs as the switch changes.
            lastNameItem.LastItem = true;

            // State true means the birth-date input starts out of the form, which is why it is not
            // in list2 below.
            var olderThanEigthTeenSwitchItem = new StyledSwitchMenuItem() { TestAutomationId = UITestAutomationNorravia.RegistrationView.OlderThanEighteenSwitchTestAutomationId, Title = GetResString(NorraviaText.OLDER_THAN_EIGHTTEEN_SWITCH), IsEnabled = true, State = true };

            // Created up front but only added to the list while the switch is off; iOS gets a
            // number pad, other platforms a date picker, and the formatter's groups 2, 2, 4 with a
            // dot divider follow the dd.MM.yyyy layout.
            var birthDateTextInputItem = new StyledTextInputMenuItem(CoreApp)
            {
                TestAutomationId = UITestAutomation.RegistrationView.BirthDateTextInputTestAutomationId,
                Title = GetResString(NorraviaText.OPTIONAL_BIRTHDATE),
                Hint = GetResString(NorraviaText.OPTIONAL_BIRTHDATE),
                HintId = NorraviaText.OPTIONAL_BIRTHDATE,
                Type = platformService.GetPlatform() == Platform.Ios ? TextInputTyp.NumberPad : TextInputTyp.DatePicker,
                FormattingType = FormattingType.DateFormat,
                InputFormatter = (string input) => InputDataFormatter.GroupStringWithDivider(input, new int[] { 2, 2, 4 }, 10, "."),
                InputValidControlFunction = (string input) => validation.ValidateBirth(input, BirthDateFormat, 6, 18),
                MaxLength = 10,
                LastItem = false,
                IsRequired = false
            };

            olderThanEigthTeenSwitchItem.StateChangedCommand = new ActionCommand(() =>
            {
                // Switch on: the birth date becomes optional and leaves the form, and the last
                // name takes back the LastItem flag.
                if (olderThanEigthTeenSwitchItem.State)
                {
                    birthDateTextInputItem.IsRequired = false;
                    birthDateTextInputItem.LastItem = false;
                    lastNameItem.LastItem = true;
                    list.Remove(birthDateTextInputItem);
                    // Re-checked so the button reflects the changed set of fields at once, without
                    // waiting for a text change.
                    CheckAllFieldsForValidInput();
                }
                else
                {
                    birthDateTextInputItem.IsRequired = true;
                    lastNameItem.LastItem = false;
                    birthDateTextInputItem.LastItem = true;
                    // Example: the list holds first name, last name, placeholder, switch and
                    // Continue, so the switch is at index 3 and the birth date is inserted at
                    // index 4, just above Continue.
                    int index = list.IndexOf(olderThanEigthTeenSwitchItem);
                    list.Insert(index + 1, birthDateTextInputItem);
                    CheckAllFieldsForValidInput();
                }
            });

            ContinueButton = new StyledButtonMenuItem(CoreApp)
            {
                TestAutomationId = UITestAutomationNorravia.RegistrationView.ContinueButtonTestAutomationId,
                Title = GetResString(Text.FILL_OUT_FORM),
                IsEnabled = false
            };

            var continueTrackCommand = new AsyncCommand(this.ContinueButton, async (trackCommand, param) =>
            {
                // Turning the flag on here is what allows the check below to return true at all.
                _isValidityCheckEnabled = true;
                EnableOrDisableValidityCheck(_isValidityCheckEnabled);
                if (CheckAllFieldsForValidInput())
                {
                    trackCommand.TrackableCheckPassed = true;

                    DateTime? dateTime = null;
                    // With the switch off the birth date is in the form, and ParseExact throws
                    // FormatException for text not in dd.MM.yyyy, so this runs only after the
                    // check returned true; with the switch on, null is passed on.
                    if (!olderThanEigthTeenSwitchItem.State)
                    {
                        dateTime = DateTime.ParseExact(birthDateTextInputItem.Text, BirthDateFormat, CultureInfo.InvariantCulture);
                    }

                    var vm = CoreApp.GetService<INorraviaRegistrationFollowUpViewModel>();
                    vm.Setup(firstNameItem.Text, lastNameItem.Text, dateTime, RegistrationSuccessfullAction);
                    await Presenter.PresentDialogAsync(vm);
                }

                //track
                var textInputViews = MenuItems.OfType<TextInputItem>().ToList();
                // Runs whether or not the check passed; the null-conditional skips tracking if
                // GetService returns null, and the task goes to DoNotWait with the app log instead
                // of being awaited.
                CoreApp.GetService<IUserTrackerHelper>()?.EvaluateTextInputItems(textInputViews).DoNotWait(CoreApp.AppLog);

                });
            // Paired with TrackableCheckPassed, which the command body sets to true only when the
            // form check succeeds.
            continueTrackCommand.HasTrackablePreCheckConditions = true;
            ContinueButton.ButtonCommand = continueTrackCommand;

            var list2 = new ObservableList<MenuItem>()
            {
                firstNameItem,
                lastNameItem,
                new StyledPlaceholderMenuItem(CoreApp),
                olderThanEigthTeenSwitchItem,
                ContinueButton
            };

            list.AddRange(list2);

            // The birth-date handler is attached even while that input is not in the list.
            firstNameItem.TextChanged += (s, e) => CheckAllFieldsForValidInput();
            lastNameItem.TextChanged += (s, e) => CheckAllFieldsForValidInput();
            birthDateTextInputItem.TextChanged += (s, e) => CheckAllFieldsForValidInput();


            MenuItems = new InMemoryDataSource<MenuItem>(list);
        }

        public void Setup(Func<Task> registrationSuccessfullAction = null)
        {
            // Calling with the default null restores the dismiss-this-dialog action.
            RegistrationSuccessfullAction = registrationSuccessfullAction;
        }

        /// <summary>
        /// Checks textinput menuitems if they are empty or not.
        /// if yes: the continue button stays disabled
        /// </summary>
        bool CheckAllFieldsForValidInput()
        {
            bool isValidInput = CheckAllRequiredTextItemsForInput();
            ContinueButton.IsEnabled = isValidInput;
            ContinueButton.Title = isValidInput ? ContinueButtonText : ContinueButtonEmptyForm;
            // Example: with both names filled but Continue not yet tapped, the button becomes
            // enabled with the CONTINUE title, yet the result is false; after the first tap the
            // result also depends on CheckAllRequiredTextFields.
            return isValidInput && _isValidityCheckEnabled && CheckAllRequiredTextFields();
        }
    }
}
