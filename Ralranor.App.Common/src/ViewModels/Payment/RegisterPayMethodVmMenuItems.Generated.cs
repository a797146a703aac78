/*
 * Creates and configures the shared input items for pay-method registration screens. These are a
 * disabled Add button, card number, expiry, CVC and holder fields with formatters and validators,
 * personal and address fields from IMenuItemCreator, a gender selector and a country picker. The
 * constructor stores its services first, then builds the gender item and the text inputs; view
 * models read the items' current values when they build their parameters. CountryItem stays null
 * until SetupCountryItem runs, which also takes a callback the picker invokes after each choice so
 * the owning view model can recheck its fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralranor.App.Common.AuslagernTicketingModul;
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Common.MenuItems.Interfaces;
using Ralranor.App.Common.Models;
using Ralranor.App.Common.Theme;
using Ralranor.App.Core;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Collections;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface;
using Ralranor.App.Core.Extensions;
using Ralranor.App.Core.InputValidation;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.Storage.DataSources;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Module.Ticketing.Contracts.Common;
using Ralranor.App.Module.Ticketing.Contracts.Payment;
using Ralranor.App.Module.TicketingApp;
using Ralranor.App.UITest.Shared;
using static Ralranor.App.UITest.Shared.UITestAutomation;
using Ralranor.Api.Core.Contracts;
using Text = Ralranor.App.Module.Ticketing.Text;

namespace Ralranor.App.Common.ViewModels.Payment
{
    public sealed class BaseRegisterPayMethodVmMenuItems
    {
        public StyledButtonMenuItem AddButton { get; }
        public StyledTextInputMenuItem CreditCardNumber { get; }
        public StyledTextInputMenuItem CvcItem { get; }
        public StyledTextInputMenuItem ExpirationItem { get; }
        public StyledTextInputMenuItem HolderItem { get; }
        public StyledTextInputMenuItem FirstNameItem { get; private set; }
        public StyledTextInputMenuItem LastNameItem { get; private set; }
        public StyledTextInputMenuItem BirthDayItem { get; private set; }
        public StyledTextInputMenuItem StreetItem { get; private set; }
        public StyledTextInputMenuItem HouseNumberItem { get; private set; }
        public StyledTextInputMenuItem CityItem { get; private set; }
        public StyledTextInputMenuItem PostalCodeItem { get; private set; }
        public RadioButtonMenuItem SelectGenderItem { get; private set; }
        public MenuItem CountryItem { get; private set; }

        private readonly InputDataValidation _validation;
        private readonly IPlatformService _platformService;
        private readonly IFeatureFlags _featureFlags;
        private readonly IResourcesCacheService _resourcesCacheService;

        /// <summary>
        /// Day, month and four-digit year separated by dots, as in 05.03.1990.
        /// </summary>
        public const string BirthDateFormat = "dd.MM.yyyy";

        public BaseRegisterPayMethodVmMenuItems(ICoreApp coreApp, IResourcesCacheService resourcesCacheService,
            InputDataValidation validation, IPlatformService platformService, IFeatureFlags featureFlags)
        {
            // These fields are set before any item is built, because GetResString and the
            // validation lambdas below rely on them.
            _resourcesCacheService = resourcesCacheService;
            _validation = validation;
            _platformService = platformService;
            _featureFlags = featureFlags;

            // Starts disabled until a view model sets IsEnabled, as the direct-debit field check
            // does.
            AddButton = new StyledButtonMenuItem(coreApp, ButtonColorsModel.DEFAULT, null)
            {
                IsEnabled = false
            };
            CreditCardNumber = new StyledTextInputMenuItem(coreApp, null, null);
            CvcItem = new StyledTextInputMenuItem(coreApp, null, null);
            ExpirationItem = new StyledTextInputMenuItem(coreApp, null, null);
            HolderItem = new StyledTextInputMenuItem(coreApp, null, null);
            SetupOtherItems(coreApp);
            SetupTextInputItems(coreApp);
        }

        private string GetResString(ITextResource resEnum)
        {
            return _resourcesCacheService.GetResString(resEnum);
        }

        private void SetupOtherItems(ICoreApp coreApp)
        {
            IMenuItemCreator menuItemCreator = coreApp.GetService<IMenuItemCreator>();
            // Starts with no selection and a no-op change callback, so the choice is read later
            // from CurrentSelectedItem. Whether a diverse option is offered follows the
            // HasDiverseGender flag.
            SelectGenderItem = menuItemCreator.GenderRadioInputItem(null, newGender => { }, _featureFlags.HasDiverseGender);
            SelectGenderItem.TestAutomationId = "SelectGenderRadioButton";
        }

        private void SetupTextInputItems(ICoreApp coreApp)
        {
            IMenuItemCreator menuItemCreator = coreApp.GetService<IMenuItemCreator>();
            // The empty callbacks mean nothing is pushed on edit; view models read each item's
            // Text when they need it.
            FirstNameItem = menuItemCreator.FirstNameTextInputItem(string.Empty, newName => { });
            LastNameItem = menuItemCreator.LastNameTextInputItem(string.Empty, newName => { });
            BirthDayItem = menuItemCreator.BirthDateTextInputItem(null, newDate => { });

            FirstNameItem.RequestFocus = true;

            HolderItem.Hint = GetResString(Text.CREDIT_CARD_HOLDER);
            HolderItem.HintId = Text.CREDIT_CARD_HOLDER;
            HolderItem.Title = GetResString(Text.CREDIT_CARD_HOLDER);
            HolderItem.Type = TextInputTyp.Name;
            // Holder input is upper-cased, drops characters the formatter does not support, and is
            // checked as a name.
            HolderItem.InputFormatter = input => InputDataFormatter.UppercaseCharFormatter(input, InputDataFormatter.UppercaseFormatterType.DELETE_UNSUPPORTED_CHARS);
            HolderItem.InputValidControlFunction = input => _validation.CheckName(input);

            CreditCardNumber.Hint = GetResString(Text.NUMBER);
            CreditCardNumber.HintId = Text.NUMBER;
            CreditCardNumber.Title = GetResString(Text.NUMBER);
            // iOS gets the phone keypad, other platforms the numeric one.
            CreditCardNumber.Type = _platformService.GetPlatform() == Platform.iOS ? TextInputTyp.PHONE : TextInputTyp.NUMERIC;
            CreditCardNumber.InputValidControlFunction = input => _validation.ValidateCreditNumber(input);
            // Blocks of four with a space divider and a cap of 19 agree with MaxLength: sixteen
            // digits in four blocks plus three spaces make 19 characters, as in 1234 5678 9012
            // 3456.
            CreditCardNumber.InputFormatter = input => InputDataFormatter.GroupStringWithDivider(input, new[] { 4 }, 19, " ");
            CreditCardNumber.MaxLength = 19;

            ExpirationItem.Hint = GetResString(Text.CREDIT_CARD_EXPIRATION_DATE_HINT);
            ExpirationItem.HintId = Text.CREDIT_CARD_EXPIRATION_DATE_HINT;
            ExpirationItem.Title = GetResString(Text.CREDIT_CARD_EXPIRATION_DATE);
            ExpirationItem.Type = _platformService.GetPlatform() == Platform.iOS ? TextInputTyp.DATE : TextInputTyp.NUMERIC;
            ExpirationItem.InputValidControlFunction = _validation.ValidateExpirationDate;
            // Blocks of two split by a slash and capped at 5 fit a month/year entry such as 12/27.
            ExpirationItem.InputFormatter = input => InputDataFormatter.GroupStringWithDivider(input, new[] { 2 }, 5, "/");
            ExpirationItem.MaxLength = 5;

            CvcItem.Hint = GetResString(Text.CREDIT_CARD_CVC);
            CvcItem.HintId = Text.CREDIT_CARD_CVC;
            CvcItem.Title = GetResString(Text.CREDIT_CARD_CVC);
            CvcItem.Type = TextInputTyp.NUMERIC;
            CvcItem.InputValidControlFunction = input => _validation.ValidateCardValidationCode(input);
            // At most four digits, which covers three- and four-digit codes.
            CvcItem.MaxLength = 4;

            StreetItem = menuItemCreator.StreetTextInputItem(string.Empty, newName => { });
            HouseNumberItem = menuItemCreator.HouseNumberTextInputItem(string.Empty, newText => { });
            PostalCodeItem = menuItemCreator.PostalCodeTextInputItem(string.Empty, newText => { });
            CityItem = menuItemCreator.CityTextInputItem(string.Empty, newText => { });
        }

        public void SetupCountryItem(ICoreApp coreApp, Func<bool> checkAllFieldsForInput)
        {
            string landText = GetResString(Text.COUNTRY);

            var listSelections = new List<CountryModel>();
            // Adds one entry per CountryCode value. The display name comes from the resource keyed
            // by COUNTRY_ plus the enum name, so CountryCode.DE looks up COUNTRY_DE.
            foreach (CountryCode x in Enum.GetValues(typeof(CountryCode)))
            {
                var resourceKey = "COUNTRY_" + x;
                var resource = _resourcesCacheService.GetResource(resourceKey);
                listSelections.Add(new CountryModel
                {
                    CountryCode = x,
                    CountryName = resource
                });
            }

            // Sorted by localized name, so list positions depend on the language.
            listSelections = listSelections.OrderBy(l => l.CountryName).ToList();

            // DE is a CountryCode value and every value was added above, so this default is always
            // found.
            var selectedCountry = listSelections.FirstOrDefault(ls => ls.CountryCode == CountryCode.DE);

            // iOS gets an inline drop-down preset to the default's index in the sorted list. Other
            // platforms get a list item whose title shows the chosen country and which opens a
            // selection dialog.
            if (_platformService.GetPlatform() == Platform.iOS)
            {
                var iSelectedCountry = listSelections.IndexOf(selectedCountry);

                var droiItem = new StyledDropDownMenuItem(null)
                {
                    ListSelections = new InMemoryDataSource<CountryModel>(listSelections),
                    SelectedItemPosition = iSelectedCountry,
                    SelectedItem = selectedCountry,
                    Title = landText
                };

                CountryItem = droiItem;
            }
            else
            {
                var countryItemIos = new StyledListSelectionMenuItem(null)
                {
                    SelectedItem = selectedCountry,
                    Title = selectedCountry?.CountryName
                };

                // Built once and reused every time the dialog opens. Each entry wraps the
                // CountryModel, shows its name and uses that name as its UI test id.
                var listSelectionDatasource = new InMemoryDataSource<SingleDropDownSelectionModel>(
                    listSelections.Select(
                            d => new SingleDropDownSelectionModel(d, d.CountryName,
                                new UITestAutomation.Id(d.CountryName)))
                        .ToList());

                countryItemIos.ListSelectionCommand =
                        new AsyncCommand(
                            async () =>
                            {
                                // Recomputed on each opening so the dialog marks the current
                                // choice. If SelectedItem is not a CountryModel in the list, the
                                // cast and lookup give -1.
                                int idx =
                                    listSelections.IndexOf(
                                        countryItemIos.SelectedItem as CountryModel);

                                // A dialog view model is fetched from the service each time the
                                // command runs, filled in and then presented; its select command
                                // dismisses it.
                                var listSelectionDialogVm = coreApp.GetService<IListSelectionDropDownViewModel>();
                                listSelectionDialogVm.Items = listSelectionDatasource;
                                listSelectionDialogVm.TestAutomationId = (string)UITestAutomation.SelectCountryView.View;
                                listSelectionDialogVm.SelectedValueIndex = idx;
                                listSelectionDialogVm.Title = landText;
                                listSelectionDialogVm.SelectItemCommand = new AsyncCommand(
                                    async (s, param) =>
                                    {
                                        // Only a SingleDropDownSelectionModel wrapping a
                                        // CountryModel changes the selection. Anything else leaves
                                        // the selection as it was, but still rechecks the fields
                                        // and closes the dialog.
                                        if (param.FirstOrDefault() is SingleDropDownSelectionModel selmodel)
                                        {
                                            if (selmodel.Item is CountryModel selected)
                                            {
                                                countryItemIos.SelectedItem = selected;
                                                countryItemIos.Title = selected.CountryName;
                                            }
                                        }
                                       
                                        // Lets the owning view model recompute its field state
                                        // after the country changes; a null callback is skipped.
                                        checkAllFieldsForInput?.Invoke();
                                        await coreApp.GetService<IPresenter>()
                                            .DismissDialogAsync(listSelectionDialogVm);
                                    });

                                await coreApp.GetService<IPresenter>()
                                    .PresentDialogAsync(listSelectionDialogVm);
                            });
                // The hint carries the Country label, while the title shows the selected country's
                // name.
                countryItemIos.Hint = landText;
                countryItemIos.DropDownImage = CommonImageRessource.ICON_ARROW_DOWN;

                CountryItem = countryItemIos;
            }
        }
    }
}
