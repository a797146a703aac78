/*
 * Edits one address in a dialog made of menu items: a company switch, two name fields whose
 * meaning the switch changes, then street, house number, addition, postal code and city. The
 * constructor builds the items once. Each presentation puts those items into a fresh list, and
 * setting AddressInit copies a stored address into them. Saving builds an Address from the fields,
 * validates it and passes it to the user service. Dismissing compares the fields with AddressInit
 * and may ask whether to save. Address is the result for the caller: it keeps its value only after
 * a save that passed validation, and dismissal clears it otherwise.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralranor.Api.Core.Contracts;
using Ralranor.Api.Core.Extensions;
using Ralranor.App.Common.AuslagernTicketingModul;
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Common.MenuItems.Interfaces;
using Ralranor.App.Common.Models;
using Ralranor.App.Common.Theme;
using Ralranor.App.Common.UserTracker;
using Ralranor.App.Core;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.BaseClasses;
using Ralranor.App.Core.BaseTypes;
using Ralranor.App.Core.Collections;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface;
using Ralranor.App.Core.InputValidation;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.Storage.DataSources;
using Ralranor.App.Module.TicketingApp;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Module.Ticketing.Contracts.User;
using Ralranor.App.Module.Ticketing.TicketingService.Models.Account;
using Ralranor.App.UITest.Shared;

namespace Ralranor.App.Common.ViewModels.Settings
{

    public class AddressViewModel : MenuViewModel, IAddressViewModel
    {

        private readonly IUserService _userService;
        private readonly IFeatureFlags _featureFlags;
        private readonly InputDataValidation _validity;

        /// <summary>
        /// SaveAddress resets this at its start and sets it true only once validation passes,
        /// before the service call. While it is true, OnNotifyDismissAsync keeps Address and does
        /// not prompt when there is no AddressInit.
        /// </summary>
        private bool _isDissmissedBySaveButton = false;
        /// <summary>
        /// These hold the name texts for each mode. Toggling the switch stores the current texts
        /// under the mode being left and restores those of the mode being entered. All four start
        /// null, so the first switch into a mode clears both name fields.
        /// </summary>
        private string _oldNormalFirstTextItemText;
        private string _oldNormalSecondTextItemText;
        private string _oldCompanyFirstTextItemText;
        private string _oldCompanySecondTextItemText;

        public AddressViewModel(ICoreApp coreApp, InputDataValidation inputDataValidation, IUserService userService, IFeatureFlags featureFlags) : base(coreApp)
        {
            _validity = inputDataValidation;
            _userService = userService;
            _featureFlags = featureFlags;
            Title = GetResString(Text.ADDRESSVIEWMODEL_TITLE);
            SaveCommand = new AsyncCommand(async param =>
            {
                await SaveAddress();
            });

            // Company Switch
            IsCompanyAdressSwitch = new StyledSwitchMenuItem(null);
            SwitchPlaceholder = new StyledPlaceholderMenuItem(CoreApp, null);
            // Runs on each change of the switch state. It gives both name fields the company or
            // personal title, hint and hint id, then swaps their texts through the stash fields.
            // Example: personal texts "a"/"b" and the switch turned on: the stash gets "a"/"b" and
            // the fields show the earlier company texts (null the first time). Turning it off
            // brings back "a"/"b".
            CompanySwitchCommand = new ActionCommand(IsCompanyAdressSwitch, () =>
            {
                bool switchState = IsCompanyAdressSwitch.State;

                FirstTextItem.Hint = switchState ? GetResString(Text.BILLING_COMPANY_NAME) : GetResString(Text.FIRST_NAME);
                FirstTextItem.HintId = switchState ? Text.BILLING_COMPANY_NAME : Text.FIRST_NAME;
                FirstTextItem.Title = switchState ? GetResString(Text.BILLING_COMPANY_NAME) : GetResString(Text.FIRST_NAME);

                SecondTextItem.Hint = switchState ? GetResString(Text.BILLING_COMPANY_PERSONNAME) : GetResString(Text.LAST_NAME);
                SecondTextItem.HintId = switchState ? Text.BILLING_COMPANY_PERSONNAME : Text.LAST_NAME;
                SecondTextItem.Title = switchState ? GetResString(Text.BILLING_COMPANY_PERSONNAME) : GetResString(Text.LAST_NAME);

                if (switchState)
                {
                    _oldNormalFirstTextItemText = FirstTextItem.Text;
                    _oldNormalSecondTextItemText = SecondTextItem.Text;
                    FirstTextItem.Text = _oldCompanyFirstTextItemText;
                    SecondTextItem.Text = _oldCompanySecondTextItemText;
                }
                else
                {
                    _oldCompanyFirstTextItemText = FirstTextItem.Text;
                    _oldCompanySecondTextItemText = SecondTextItem.Text;
                    FirstTextItem.Text = _oldNormalFirstTextItemText;
                    SecondTextItem.Text = _oldNormalSecondTextItemText;
                }
            });

            BackImage = CommonImageRessource.ICON_NAV_BACK;
            BackCommand = new AsyncCommand(async () =>
            {
                await Presenter.DismissDialogAsync(this);
            });

            // Header title
            Header = GetResString(Text.ADDRESS);

            // This must run after CompanySwitchCommand is assigned, because it wires that command
            // into the switch. It also creates the text items that the switch command and the
            // AddressInit setter write to.
            SetupDataSource();
        }

        public string SaveButtonTitle => GetResString(Text.SAVE);

        public bool SaveButtonHidden { get; set; }

        public bool CloseOnSave { get; set; }

        public ICommand SaveCommand { get; }
        /// <summary>
        /// Its State decides whether the two name fields are read as company name and attention
        /// line, or as first and last name.
        /// </summary>
        public SwitchItem IsCompanyAdressSwitch;
        private ICommand CompanySwitchCommand { get; }

        protected TextInputItem CityItem;
        protected TextInputItem FirstTextItem;
        protected TextInputItem HouseNumberAdditionItem;
        protected TextInputItem HouseNumberItem;
        protected PlaceholderMenuItem SwitchPlaceholder;
        protected TextInputItem PostalCodeItem;
        protected TextInputItem SecondTextItem;
        protected TextInputItem StreetItem;
        private IAddress _addressInit;
        /// <summary>
        /// Setting a non-null address sets the switch state and fills every field. The two name
        /// fields get CompanyName/Attn or Firstname/Lastname and are relabelled the same way the
        /// switch command does it. The stash fields are not touched. Setting null stores null and
        /// leaves the fields unchanged.
        /// </summary>
        public IAddress AddressInit
        {
            get => _addressInit;
            set
            {
                _addressInit = value;
                if (AddressInit != null)
                {
                    bool switchState = AddressInit.IsCompanyAddress;
                    IsCompanyAdressSwitch.State = AddressInit.IsCompanyAddress;
                    FirstTextItem.Text = switchState ? AddressInit.CompanyName : AddressInit.Firstname;
                    SecondTextItem.Text = switchState ? AddressInit.Attn : AddressInit.Lastname;
                    StreetItem.Text = AddressInit.Street;
                    HouseNumberItem.Text = AddressInit.HouseNumber;
                    HouseNumberAdditionItem.Text = AddressInit.HouseNumberAddition;
                    PostalCodeItem.Text = AddressInit.Zip;
                    CityItem.Text = AddressInit.City;

                    FirstTextItem.Hint = switchState ? GetResString(Text.BILLING_COMPANY_NAME) : GetResString(Text.FIRST_NAME);
                    FirstTextItem.HintId = switchState ? Text.BILLING_COMPANY_NAME : Text.FIRST_NAME;
                    FirstTextItem.Title = switchState ? GetResString(Text.BILLING_COMPANY_NAME) : GetResString(Text.FIRST_NAME);

                    SecondTextItem.Hint = switchState ? GetResString(Text.BILLING_COMPANY_PERSONNAME) : GetResString(Text.LAST_NAME);
                    SecondTextItem.HintId = switchState ? Text.BILLING_COMPANY_PERSONNAME : Text.LAST_NAME;
                    SecondTextItem.Title = switchState ? GetResString(Text.BILLING_COMPANY_PERSONNAME) : GetResString(Text.LAST_NAME);
                }
            }
        }

        /// <summary>
        /// Set from the fields by SaveAddress and again on dismiss. On dismiss it is cleared unless
        /// the last save attempt passed validation.
        /// </summary>
        public IAddress Address { get; set; }

        protected override void OnNotifyPresentation()
        {
            base.OnNotifyPresentation();
            // Rebuilds the list on every presentation from the same item instances, so entered
            // texts survive between presentations.
            CreateDataSource();
        }

        protected override async Task<bool> OnNotifyDismissAsync()
        {
            Address = CreateAddress();
            // With no AddressInit, noChanges is true, so only the save flag decides whether to
            // prompt.
            var noChanges = AddressInit?.Equals(Address) ?? true;

            if (CheckIfThereIsAnyInput())
            {
                // && binds tighter than ||. The prompt appears when there is no AddressInit and
                // nothing was validated for saving, or when the fields differ from AddressInit.
                // Example: AddressInit is set and one field was edited after the last save, so the
                // prompt appears.
                if (!_isDissmissedBySaveButton && AddressInit == null || !noChanges)
                {
                    string askForSaving = GetResString(Text.ASK_FOR_SAVING);
                    string alert = GetResString(Text.ALERT);
                    string yes = GetResString(Text.YES);
                    string no = GetResString(Text.NO);

                    var userInput = await Presenter.ShowMessageAsync(askForSaving, alert,UITestAutomation.ASK_FOR_SAVING, yes, no);

                    // A result of 0 is taken as yes. The save is queued through Task.Run onto the
                    // UI thread behind a 10 ms delay, so it starts only after this method has
                    // returned false. The queued save dismisses the dialog itself, and only if
                    // SaveAddress returns true.
                    if (userInput == 0)
                    {
                        Task.Run(() =>
                        {
                            CoreApp.GetService<IUIThreadInvoker>().RunOnUIThreadAsync(async () =>
                            {
                                await Task.Delay(10);
                                var saveResult = await SaveAddress();
                                if (saveResult)
                                {
                                    await Presenter.DismissDialogAsync(this);
                                }
                            });
                        }).DoNotWait(CoreApp.AppLog);
                        return false;
                    }

                    // Declining discards the entered address.
                    Address = null;
                }
            }

            // Without a validated save the caller gets no address, whatever was typed.
            if (!_isDissmissedBySaveButton)
            {
                Address = null;
            }

            return await base.OnNotifyDismissAsync();
        }

        /// <summary>
        /// Returns false when the input is incomplete. In that case only the tracker evaluation runs
        /// and no dialog is shown.
        /// </summary>
        protected virtual async Task<bool> SaveAddress()
        {
            // Validity checking is switched on before the checks run. The flag is reset so that a
            // failed attempt does not keep Address on dismiss.
            Address = CreateAddress();
            _isDissmissedBySaveButton = false;
            EnableOrDisableValidityCheck(true);

            // Both checks must pass. The flag is set before the service call and stays true even
            // when the service returns false.
            if (CheckAllRequiredTextItemsForInput() && CheckAllTextFields())
            {
                _isDissmissedBySaveButton = true;
                var saveAddressResult = await _userService.SaveAddress(Address);

                if (saveAddressResult)
                {
                    // Assigning the saved address to AddressInit refills the fields from it, so a
                    // later dismiss finds no changes and does not prompt.
                    AddressInit = Address;
                    if (CloseOnSave)
                    {
                        await Presenter.DismissDialogAsync(this);
                    }
                }

                return saveAddressResult;
            }

            // Reached when every required field has text but some field fails its check. An info
            // dialog then reports the bad input.
            if (CheckAllRequiredTextItemsForInput())
            {
                var header = GetResString(Text.INPUT_INCORRECT);
                var body = GetResString(Text.FAIL_INPUT);

                var infoDialog = CoreApp.GetService<IInfoDialogViewModel>();
                infoDialog.Title = header;
                infoDialog.Text = body;
                infoDialog.TestAutomationId = UITestAutomation.INPUT_VALIDATION_FAILED;
                infoDialog.YPosition = -1;

                await Presenter.PresentDialogAsync(infoDialog);
                return false;
            }

            // Reached when a required field is empty. The text items go to the tracker helper, if
            // one is registered, and that call is not awaited.
            if (CoreApp.GetService<IUserTrackerHelper>() is IUserTrackerHelper userTracker)
            {
                userTracker.EvaluateTextInputItems(MenuItems.OfType<TextInputItem>().ToList()).DoNotWait(CoreApp.AppLog);
            }

            return false;
        }

        private Address CreateAddress()
        {
            // Salutation is a fixed value picked by the gender feature flag. Id, AddressType
            // (Invoice when there is no AddressInit) and CountryCode come from AddressInit,
            // because the form has no fields for them.
            var salutation = _featureFlags.HasGender ? "Sir" : "Unknown";

            // The switch decides which pair gets the name texts. On: CompanyName and Attn get them
            // and Firstname/Lastname stay null. Off: the reverse.
            Address _returnAddress = new Address
            {
                Id = AddressInit?.Id,
                Salutation = salutation,
                Street = StreetItem.Text,
                HouseNumber = HouseNumberItem.Text,
                HouseNumberAddition = HouseNumberAdditionItem.Text,
                Zip = PostalCodeItem.Text,
                City = CityItem.Text,
                IsCompanyAddress = IsCompanyAdressSwitch.State,
                AddressType = AddressInit?.AddressType ?? AddressType.Invoice,
                CountryCode = AddressInit?.CountryCode,
                CompanyName = IsCompanyAdressSwitch.State ? FirstTextItem.Text : null,
                Attn = IsCompanyAdressSwitch.State ? SecondTextItem.Text : null,
                Firstname = IsCompanyAdressSwitch.State ? null : FirstTextItem.Text,
                Lastname = IsCompanyAdressSwitch.State ? null : SecondTextItem.Text
            };
            if (IsCompanyAdressSwitch.State)
            {
                _returnAddress.CompanyName = FirstTextItem.Text;
                _returnAddress.Attn = SecondTextItem.Text;
            }
            else
            {
                _returnAddress.Firstname = FirstTextItem.Text;
                _returnAddress.Lastname = SecondTextItem.Text;
            }
            return _returnAddress;
        }

        private void SetupDataSource()
        {
            IsCompanyAdressSwitch.TestAutomationId = "CompanySwitch";
            IsCompanyAdressSwitch.Title = GetResString(Text.BILLING_IS_COMPANY_SWITCH);
            IsCompanyAdressSwitch.SubTitle = GetResString(Text.BILLING_IS_COMPANY_SWITCH_DETAIL);
            IsCompanyAdressSwitch.StateChangedCommand = CompanySwitchCommand;

            var menuItemCreator = CoreApp.GetService<IMenuItemCreator>();
            // Both name items start empty and are filled only by AddressInit or the switch. The
            // first needs at least 2 characters, and the second must pass CheckIfTextIsNull.
            FirstTextItem = menuItemCreator.FirstNameTextInputItem(string.Empty, newText => { }, null);
            SecondTextItem = menuItemCreator.LastNameTextInputItem(string.Empty, newText => { }, null); ;
            FirstTextItem.RequestFocus = true;
            FirstTextItem.InputValidControlFunction = inputString => _validity.CheckTextForMinimalLength(inputString,2);
            SecondTextItem.InputValidControlFunction = _validity.CheckIfTextIsNull;

            // AddressInit is still null when this runs from the constructor, so these items also
            // start empty until the setter fills them.
            StreetItem = menuItemCreator.StreetTextInputItem(AddressInit?.Street ?? string.Empty, newText => { }, null);
            HouseNumberItem = menuItemCreator.HouseNumberTextInputItem(AddressInit?.HouseNumber ?? string.Empty, newText => { }, null);
            HouseNumberAdditionItem = menuItemCreator.HouseNumberAdditionTextInputItem(AddressInit?.HouseNumberAddition ?? string.Empty, newText => { }, null);
            PostalCodeItem = menuItemCreator.PostalCodeTextInputItem(AddressInit?.Zip ?? string.Empty, newText => { }, null);
            CityItem = menuItemCreator.CityTextInputItem(AddressInit?.City ?? string.Empty, newText => { }, null);
            CityItem.LastItem = true;
        }

        protected virtual void CreateDataSource()
        {
            // List order: the switch and its placeholder, the two name fields, the five address
            // fields, then a trailing placeholder that is created anew on each call.
            ObservableList<MenuItem> menuItemList = new ObservableList<MenuItem>();

            menuItemList.AddRange(new MenuItem[]
            {
                IsCompanyAdressSwitch,
                SwitchPlaceholder,
                FirstTextItem,
                SecondTextItem
            });

            menuItemList.AddRange(new MenuItem[]
            {
                StreetItem,
                HouseNumberItem,
                HouseNumberAdditionItem,
                PostalCodeItem,
                CityItem,
                new StyledPlaceholderMenuItem(CoreApp, null)
            });

            MenuItems = new InMemoryDataSource<MenuItem>(menuItemList);
        }
    }
}
