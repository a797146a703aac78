/*
 * Builds a dialog form that collects first name, last name, birth date and, when the gender
 * feature flag is on, gender, and turns the input into a new ticket holder. The constructor
 * creates the input items and the register button. It wires each text item's change event to a
 * validity check that toggles the button, then places the items in the menu list. Assigning
 * TicketHolderConfig afterwards sets the labels and the birth date format used for validation.
 * Saving builds the TicketHolder, asks whether to select it and dismisses the dialog, leaving
 * CreatedTicketHolder and ShouldBeSelected for the caller to read; backing out clears both.
 */
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Common.MenuItems.Interfaces;
using Ralranor.App.Common.Models;
using Ralranor.App.Common.ProductPresentation.ProductParameter.TicketHolder;
using Ralranor.App.Common.Theme;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface;
using Ralranor.App.Core.InputValidation;
using Ralranor.App.Core.Logging;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.Storage.DataSources;
using Ralranor.App.Module.Ticketing.Contracts.Common;
using Ralranor.App.Module.Ticketing.ProductParameter.TicketHolder;
using TicketHolderConfig = Ralranor.App.Common.ProductPresentation.ProductParameter.TicketHolder.TicketHolderConfig;
using Ralranor.App.UITest.Shared;
using static Ralranor.App.UITest.Shared.UITestAutomation;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Ralranor.App.Common.ViewModels
{
    /// <summary>
    /// View model for <see cref="CreateNewTicketHolderView"/>
    /// </summary>
    /// <seealso cref="Ralranor.App.Core.Menus.MenuViewModel" uses ICreateNewTicketHolderViewModel/>
    public class CreateNewTicketHolderViewModel : MenuViewModel, ICreateNewTicketHolderViewModel
    {
        #region fields
        /// <summary>
        /// The first name item
        /// </summary>
        private TextInputItem? _firstNameItem;

        /// <summary>
        /// The last name item
        /// </summary>
        private TextInputItem? _lastNameItem;

        /// <summary>
        /// The birth day item
        /// </summary>
        private TextInputItem? _birthDayItem;

        /// <summary>
        /// The select gender item
        /// </summary>
        private RadioButtonMenuItem? _selectGenderItem;

        /// <summary>
        /// The register button
        /// </summary>
        private readonly StyledButtonMenuItem _registerButton;

        /// <summary>
        /// The validation
        /// </summary>
        private readonly InputDataValidation _validation;

        /// <summary>
        /// The gender
        /// </summary>
        private Gender _gender;

        /// <summary>
        /// The birth date
        /// </summary>
        private DateTime? _birthDate = null;
        #endregion

        #region properties

        /// <summary>
        /// Gets the ticket holder configuration.
        /// </summary>
        /// <value>The ticket holder configuration.</value>
        public TicketHolderConfig TicketHolderConfig
        {
            get => _ticketHolderConfig!;
            set
            {
                // The setter dereferences the input items, which exist once the constructor has
                // run SetupDataSourceElements, so the configuration may be assigned any time after
                // construction. Each text item gets the same hint text as both its Title and its
                // Hint.
                _ticketHolderConfig = value;
                _firstNameItem!.Title = _ticketHolderConfig.FirstNameHint;
                _firstNameItem!.Hint = _ticketHolderConfig.FirstNameHint;

                _lastNameItem!.Title = _ticketHolderConfig.LastNameHint;
                _lastNameItem!.Hint = _ticketHolderConfig.LastNameHint;
                _birthDayItem!.Hint = _ticketHolderConfig.BirthDateHint;
                _birthDayItem!.Title = _ticketHolderConfig.BirthDateHint;
                // The validator reads _ticketHolderConfig when it runs, so birth date text is
                // checked against the format of the most recently assigned configuration.
                _birthDayItem!.InputValidControlFunction = input => _validation.ValidateBirth(
                    input,
                    _ticketHolderConfig.BirthDateFormat
                );
            }
        }

        /// <summary>
        /// The ticket holder configuration.
        /// </summary>
        private TicketHolderConfig? _ticketHolderConfig;
        #endregion

        public CreateNewTicketHolderViewModel(ICoreApp coreApp, Ralranor.App.Core.Contracts.IFeatureFlags featureFlags, InputDataValidation inputDataValidation) : base(coreApp)
        {
            Title = GetResString(Module.Ticketing.Text.TICKET_HOLDER_DESCRIPTION);
            _validation = inputDataValidation;

            // The order of steps matters here: the register button must exist before
            // SetupDataSourceElements configures it, and the items must exist before they are put
            // into MenuItems, since both steps dereference them.
            _registerButton = new StyledButtonMenuItem(coreApp, ButtonColorsModel.DEFAULT);

            BackImage = CommonImageRessource.ICON_NAV_BACK;
            // Going back discards any result: CreatedTicketHolder is nulled and ShouldBeSelected
            // cleared before dismissing, so the caller sees no new ticket holder.
            BackCommand = new AsyncCommand(async () =>
            {
                CreatedTicketHolder = null;
                ShouldBeSelected = false;
                await Presenter.DismissDialogAsync(this);
            });

            SetupDataSourceElements();
            MenuItems = new InMemoryDataSource<MenuItem>(new List<MenuItem>
            {
                _firstNameItem!,
                _lastNameItem!,
                _birthDayItem!,
                new StyledPlaceholderMenuItem(coreApp),
                _registerButton
            });

            if (featureFlags.HasGender)
            {
                // Index 3 puts gender right after the birth date, giving first, last, birth,
                // gender, placeholder, register. The gender item is always created but only listed
                // when the flag is set.
                MenuItems.Insert(_selectGenderItem!, 3);
            }
        }

        /// <summary>
        /// Gets the created ticket holder.
        /// </summary>
        /// <value>The created ticket holder.</value>
        public TicketHolder? CreatedTicketHolder { get; private set; }

        /// <summary>
        /// Gets a value indicating whether [should be selected].
        /// </summary>
        /// <value><c>true</c> if [should be selected]; otherwise, <c>false</c>.</value>
        public bool ShouldBeSelected { get; private set; }

        /// <summary>
        /// Gets the create button empty form.
        /// </summary>
        /// <value>The create button empty form.</value>
        private string CreateButtonEmptyForm
        {
            get => GetResString(Module.Ticketing.Text.FILL_OUT_FORM);
        }

        /// <summary>
        /// Gets the create button text.
        /// </summary>
        /// <value>The create button text.</value>
        private string CreateButtonText
        {
            get => GetResString(Module.Ticketing.Text.SAVE);
        }

        /// <summary>
        /// Setups the data source elements.
        /// </summary>
        private void SetupDataSourceElements()
        {
            // Each item gets an initial value and a callback. The name callbacks do nothing
            // because the names are read from the items' Text when saving; the birth date and
            // gender callbacks write the chosen value into _birthDate and _gender, which the save
            // step reads.
            var itemCreator = CoreApp.GetService<IMenuItemCreator>();

            _firstNameItem = itemCreator.FirstNameTextInputItem("", newName => { }, null);
            _lastNameItem = itemCreator.LastNameTextInputItem("", newName => { }, null);
            _birthDayItem = itemCreator.BirthDateTextInputItem(_birthDate, newDate => { _birthDate = newDate; });
            _selectGenderItem = itemCreator.GenderRadioInputItem(_gender, newGender => { _gender = newGender; });


            _firstNameItem.RequestFocus = true;

            _firstNameItem!.TestAutomationId = CreateNewTicketHolderView.FirstNameTextInputTestAutomationId;
            _lastNameItem!.TestAutomationId = CreateNewTicketHolderView.LastNameTextInputTestAutomationId;
            _birthDayItem!.TestAutomationId = CreateNewTicketHolderView.BirthDateTextInputTestAutomationId;
            _selectGenderItem!.TestAutomationId = CreateNewTicketHolderView.GenderSelectionTestAutomationId;

            _registerButton!.TestAutomationId = CreateNewTicketHolderView.RegisterButtonTestAutomationId;
            // The button starts disabled with the fill-out-form prompt; only
            // CheckAllFieldsForValidInput changes it, switching to the save text once all required
            // text items have input.
            _registerButton.Title = CreateButtonEmptyForm;
            _registerButton.ButtonCommand = new AsyncCommand(async () => await SaveNewTicketHolder());
            _registerButton.IsEnabled = false;

            // Only the three text items re-run the check on change; choosing a gender updates
            // _gender without touching the button state.
            _firstNameItem.TextChanged += (s, e) => CheckAllFieldsForValidInput();
            _lastNameItem.TextChanged += (s, e) => CheckAllFieldsForValidInput();
            _birthDayItem.TextChanged += (s, e) => CheckAllFieldsForValidInput();
        }

        /// <summary>
        /// Checks all fields for valid input.
        /// </summary>
        /// <returns><c>true</c> if all required fields are filled and all text fields are valid, <c>false</c> otherwise.</returns>
        private bool CheckAllFieldsForValidInput()
        {
            // The button state follows the required-input check alone, while the returned value
            // also needs CheckAllTextFields to pass. So a form with every required field filled
            // but text that fails that check enables the button, yet a press returns false and
            // saves nothing.
            var allRequiredValid = CheckAllRequiredTextItemsForInput();
            _registerButton.IsEnabled = allRequiredValid;
            _registerButton.Title = allRequiredValid ? CreateButtonText : CreateButtonEmptyForm;

            var allTextFieldsValidInput = CheckAllTextFields();

            return allRequiredValid && CheckAllTextFields();
        }
        
        /// <summary>
        /// Saves the new ticket holder.
        /// </summary>
        private async Task SaveNewTicketHolder()
        {
            EnableOrDisableValidityCheck(true);

            // When the check fails, the method returns without building a holder or dismissing, so
            // the dialog stays open for correction.
            if (CheckAllFieldsForValidInput())
            {
                // Create new Ticketholder

                var newTicketHolder = new TicketHolder
                {
                    FirstName = _firstNameItem!.Text,
                    LastName = _lastNameItem!.Text,
                    BirthDate = _birthDate,
                    TicketHolderGender = _gender,
                };

                // The holder is stored before the prompt, so it is kept whichever answer is
                // chosen; the answer only decides ShouldBeSelected.
                this.CreatedTicketHolder = newTicketHolder;

                var selectResult = await Presenter.ShowMessageAsync(
                    GetResString(Module.Ticketing.Text.TICKET_HOLDER_SELECT_AFTER_CREATION),
                    GetResString(Module.Ticketing.Text.ALERT),
                    CreateNewTicketHolderView.SelectNewTicketHolderMeessage,
                    new[] {
                        GetResString(Module.Ticketing.Text.YES),
                        GetResString(Module.Ticketing.Text.NO)
                    });

                // The result is compared with 0, the position of YES in the options array, so only
                // YES sets ShouldBeSelected to true.
                ShouldBeSelected = selectResult == 0;

                await Presenter.DismissDialogAsync(this);
            }
        }
    }
}
