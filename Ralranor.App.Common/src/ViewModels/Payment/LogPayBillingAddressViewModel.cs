/*
 * Collects a billing address in a dialog of text inputs for first name, last name, street, house
 * number, postal code and city, plus a salutation radio item when the gender feature flag is on.
 * Every text change re-evaluates the fields and enables the OK button once
 * CheckAllRequiredTextItemsForInput passes. The first OK tap also switches on the stricter field
 * validation. On a valid tap the inputs are copied into SelectedAddress and the dialog closes;
 * otherwise an info dialog reports incorrect input.
 */
using Ralranor.App.Module.Ticketing.Contracts.Common;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Collections;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.Storage.DataSources;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Module.VasWebApi.Models.Payment;
using Ralranor.App.Module.VasWebApi.Models.Shop;
using Ralranor.App.UITest.Shared;
using Ralranor.App.Common.Theme;
using Ralranor.App.Common.MenuItems.Interfaces;
using Ralranor.App.Common.Models;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Ralranor.App.Common.ViewModels.Payment
{
    public class LogPayBillingAddressViewModel : MenuViewModel, ILogPayBillingAddressViewModel
    {
        private readonly IFeatureFlags _featureFlags;
        /// <summary>
        /// False until the first OK tap, and nothing here clears it afterwards. While it is false,
        /// CheckAllFieldsForValidInput only toggles the button and returns false.
        /// </summary>
        protected bool _isValidityCheckEnabled;

        /// <summary>
        /// Stays null unless an OK tap succeeds, so a caller can tell a confirmed address from a
        /// back navigation.
        /// </summary>
        public PayMethodBillingAddress SelectedAddress { get; protected set; }
        public StyledButtonMenuItem AddButton { get; }
        public StyledTextInputMenuItem FirstNameItem { get; private set; }
        public StyledTextInputMenuItem LastNameItem { get; private set; }
        public StyledTextInputMenuItem StreetItem { get; private set; }
        public StyledTextInputMenuItem HouseNumberItem { get; private set; }
        public StyledTextInputMenuItem CityItem { get; private set; }
        public StyledTextInputMenuItem PostalCodeItem { get; private set; }
        public RadioButtonMenuItem SelectGenderItem { get; private set; }

        public LogPayBillingAddressViewModel(ICoreApp coreApp, IFeatureFlags featureFlags) : base(coreApp)
        {
            _featureFlags = featureFlags;
            this.Title = GetResString(Text.ADDRESSVIEWMODEL_TITLE);
            this.Header = GetResString(Text.ADDRESS);
            this.BackImage = CommonImageRessource.ICON_NAV_BACK;
            this.BackCommand = new AsyncCommand(async () =>
            {
                await Presenter.DismissDialogAsync(this);
            });

            // Disabled until every required field has input.
            AddButton = new StyledButtonMenuItem(CoreApp, ButtonColorsModel.DEFAULT)
            {
                IsEnabled = false,
            };

            // Order matters: SetupMenuItems subscribes to TextChanged on the items that the two
            // earlier calls create, and those items would still be null if it ran first.
            SetupOtherItems();
            SetupTextInputItems();
            SetupMenuItems();

            // Setup menuList
            var menuItems = new ObservableList<MenuItem>
            {
                FirstNameItem,
                LastNameItem,
                StreetItem,
                HouseNumberItem,
                PostalCodeItem,
                CityItem,
                new StyledPlaceholderMenuItem(CoreApp),
                AddButton
            };
            this.MenuItems = new InMemoryDataSource<MenuItem>(menuItems);
            // Index 2 places the salutation item right after the first-name and last-name inputs.
            if (featureFlags.HasGender)
            {
                MenuItems.Insert(SelectGenderItem, 2);
            }
        }

        private void SetupMenuItems()
        {
            AddButton.Title = GetResString(Text.OK);
            AddButton.TestAutomationId = "SetAddressButton";
            // HasTrackablePreCheckConditions pairs with CheckAddressTask, which sets
            // TrackableCheckPassed only on the valid path.
            AddButton.ButtonCommand = new AsyncCommand(AddButton, async (ICommand trackCommand, object[] param) =>
            {
                await CheckAddressTask(trackCommand, param);
            })
            {
                HasTrackablePreCheckConditions = true
            };

            // A change in any field refreshes the OK button's enabled state.
            FirstNameItem.TextChanged += (s, e) => CheckAllFieldsForValidInput();
            LastNameItem.TextChanged += (s, e) => CheckAllFieldsForValidInput();
            StreetItem.TextChanged += (s, e) => CheckAllFieldsForValidInput();
            HouseNumberItem.TextChanged += (s, e) => CheckAllFieldsForValidInput();
            PostalCodeItem.TextChanged += (s, e) => CheckAllFieldsForValidInput();
            CityItem.TextChanged += (s, e) => CheckAllFieldsForValidInput();
        }

        private async Task CheckAddressTask(Core.Contracts.ICommand trackCommand, object[] param)
        {
            // From here on, every later CheckAllFieldsForValidInput call also runs
            // CheckAllTextFields, and the base class is told to enable its validity check.
            _isValidityCheckEnabled = true;
            base.EnableOrDisableValidityCheck(_isValidityCheckEnabled);
            if (CheckAllFieldsForValidInput())
            {
                trackCommand.TrackableCheckPassed = true;

                // The salutation stays empty when the gender item is not in the list, which is the
                // case when the feature flag is off.
                var gender = string.Empty;
                // Read current salutation
                if (MenuItems.Contains(this.SelectGenderItem))
                {
                    // Maps the selected label by comparing it with the localized strings: MALE
                    // gives "Sir", FEMALE gives "Madam", and any other label gives an empty
                    // salutation.
                    gender = SelectGenderItem.CurrentSelectedItem.Text == GetResString(Text.MALE) ? "Sir" :
                        SelectGenderItem.CurrentSelectedItem.Text == GetResString(Text.FEMALE) ? "Madam" : string.Empty;
                }

                // The address is always tagged as AddressType.Shipping and takes each field's Text
                // exactly as entered.
                SelectedAddress = new PayMethodBillingAddress
                {
                    AddressType = AddressType.Shipping,
                    Firstname = FirstNameItem.Text,
                    Lastname = LastNameItem.Text,
                    Salutation = gender,
                    Street = StreetItem.Text,
                    HouseNumber = HouseNumberItem.Text,
                    Zip = PostalCodeItem.Text,
                    City = CityItem.Text
                };
                await Presenter.DismissDialogAsync(this);
            }
            else if (CheckAllRequiredTextItemsForInput())
            {
                // Reached when the required fields are filled but the full validation rejects
                // them; if a required field is empty, the tap does nothing.
                IInfoDialogViewModel registrationInfoDialog = CoreApp.GetService<IInfoDialogViewModel>();
                registrationInfoDialog.Setup(
                    GetResString(Text.INPUT_INCORRECT),
                    GetResString(Text.FAIL_INPUT),
                    UITestAutomation.INPUT_VALIDATION_FAILED);

                await Presenter.PresentDialogAsync(registrationInfoDialog);
            }
        }

        private void SetupOtherItems()
        {
            IMenuItemCreator creator = CoreApp.GetService<IMenuItemCreator>();
            // The change callbacks for this item and for the text items do nothing; values are
            // read from the items' properties when OK is tapped.
            this.SelectGenderItem = creator.GenderRadioInputItem(null, (newGender) =>
            {
            }, _featureFlags.HasDiverseGender, null, null);
            this.SelectGenderItem.TestAutomationId = "SelectGenderRadioButton";
        }

        private void SetupTextInputItems()
        {
            // Names editItems..
            IMenuItemCreator creator = CoreApp.GetService<IMenuItemCreator>();
            this.FirstNameItem = creator.FirstNameTextInputItem(string.Empty, (newName) =>
            {
            });

            this.LastNameItem = creator.LastNameTextInputItem(string.Empty, (newName) =>
            {
            });
            // Focus starts in the first-name field.
            FirstNameItem.RequestFocus = true;

            this.StreetItem = creator.StreetTextInputItem(string.Empty, (newName) =>
            {
            });

            this.HouseNumberItem = creator.HouseNumberTextInputItem(string.Empty, (newText) =>
            {
            });

            this.PostalCodeItem = creator.PostalCodeTextInputItem(string.Empty, (newText) =>
            {
            });

            this.CityItem = creator.CityTextInputItem(string.Empty, (newText) =>
            {
            });
        }

        /// <summary>
        /// Returns true only when required input is present, an OK tap has switched the validity
        /// check on, and CheckAllTextFields passes. The button's enabled state depends on the first
        /// condition alone.
        /// </summary>
        private bool CheckAllFieldsForValidInput()
        {
            var allRequiredItemsHaveInput = this.CheckAllRequiredTextItemsForInput();
            this.AddButton.IsEnabled = allRequiredItemsHaveInput;
            return allRequiredItemsHaveInput && _isValidityCheckEnabled && CheckAllTextFields();
        }
    }
}
