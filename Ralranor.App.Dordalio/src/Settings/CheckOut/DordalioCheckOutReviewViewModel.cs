/*
 * Builds the checkout review screen by resolving an ICheckOutReviewViewModel and calling Setup
 * with a header and buy-button config and a list of menu items. The items depend on the checkout
 * type. Basic gets the personal-data fields plus an order-acceptance e-mail field. Every other
 * type gets the same fields without the e-mail field, followed by a pay-method header and button.
 * Input items write back into the shared CheckOutResultModel through PropertyChanged handlers, so
 * the model fills in as the user edits rather than on submit.
 */
using Ralranor.App.Common;
using Ralranor.App.Common.Commands;
using Ralranor.App.Common.Extensions;
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Common.Models;
using Ralranor.App.Common.Theme;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Common.ZCheckOutStuff.AuslagernTicketingService.TicketingServiceContracts;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.BaseTypes;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Extensions;
using Ralranor.App.Core.InputValidation;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.Storage.DataSources;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Module.Ticketing.Contracts.Common;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Ralranor.App.Core;

namespace Ralranor.App.Dordalio.Settings.CheckOut
{
    public static class DordalioCheckOutReviewViewModel
    {
        /// <summary>
        /// The validator and the exact parse both use this pattern, so they agree on a two-digit
        /// day, a two-digit month and a four-digit year joined by dots, as in 07.03.1990.
        /// </summary>
        private const string BirthDateFormat = "dd.MM.yyyy";

        /// <summary>
        /// Setup receives the same model instance that the item handlers write into, so edits made
        /// on screen show up in that model for whoever holds it afterwards.
        /// </summary>
        public static ICheckOutReviewViewModel Create(
            IAppContext app,
            IPlatformService platformHelper,
            InputDataValidation validation,
            CheckOutResultModel model,
            CheckOutType type)
        {
            var config = GetReviewVmConfig(app, model);
            var dataSourceElements = GetCheckOutReviewViewModelDataSource(app, platformHelper, validation, model, type);

            var reviewVm = app.Resolve<ICheckOutReviewViewModel>();
            reviewVm.Setup(config, dataSourceElements, model, type);
            return reviewVm;
        }

        /// <summary>
        /// Only Basic passes isAnonymous: true, so only that type gets the order-acceptance e-mail
        /// field.
        /// </summary>
        private static List<MenuItem> GetCheckOutReviewViewModelDataSource(
            IAppContext app,
            IPlatformService platformHelper,
            InputDataValidation validation,
            CheckOutResultModel model,
            CheckOutType type)
        {
            var items = type == CheckOutType.Basic
                ? GetDefaultDataSourceElements(app, platformHelper, validation, model, isAnonymous: true)
                : GetOtherModelsDataSource(app, platformHelper, validation, model);

            // Searches from the end for the last item that is a TextInputItem, skipping the
            // switches, radio group and buttons that follow the text fields. If there is no such
            // item, nothing is flagged.
            var lastItem = items.LastOrDefault(item => item is TextInputItem) as TextInputItem;
            if (lastItem != null)
                lastItem.LastItem = true;

            return items;
        }

        /// <summary>
        /// Items come back in a fixed order: first name, last name, birth date, the optional e-mail
        /// field, gender, data-protection switch and terms switch. Name fields start from the
        /// model's current values, while the birth date and e-mail fields start empty.
        /// </summary>
        private static List<MenuItem> GetDefaultDataSourceElements(
            IAppContext app,
            IPlatformService platformHelper,
            InputDataValidation validation,
            CheckOutResultModel model,
            bool isAnonymous = false)
        {
            var firstNameItem = new StyledTextInputMenuItem(CoreApp.Resolve<ICoreApp>());
            var lastNameItem = new StyledTextInputMenuItem(CoreApp.Resolve<ICoreApp>());
            var birthDateItem = new StyledTextInputMenuItem(CoreApp.Resolve<ICoreApp>());
            var genderItem = new StyledRadioButtonMenuItem();
            var dataProtectionSwitch = new StyledSwitchMenuItem();
            var termAndConditionsSwitch = new StyledSwitchMenuItem();

            var items = new List<MenuItem>();

            firstNameItem.Title = firstNameItem.Hint = app.GetResString(Text.Checkout_FirstName);
            firstNameItem.Text = model.FirstName;
            firstNameItem.Type = TextInputTyp.Default;
            firstNameItem.InputFormatter = input =>
                InputDataFormatter.UppercaseCharFormatter(input, InputDataFormatter.UppercaseFormatterType.firstChar);
            firstNameItem.InputValidControlFunction = input => validation.CheckName(input);
            // Only the first-name field requests focus, so input starts at the top of the form.
            firstNameItem.RequestFocus = true;

            lastNameItem.Title = lastNameItem.Hint = app.GetResString(Text.Checkout_LastName);
            lastNameItem.Text = model.LastName;
            lastNameItem.Type = TextInputTyp.Default;
            lastNameItem.InputFormatter = input =>
                InputDataFormatter.UppercaseCharFormatter(input, InputDataFormatter.UppercaseFormatterType.firstChar);
            lastNameItem.InputValidControlFunction = input => validation.CheckName(input);

            birthDateItem.FormattingType = FormattingType.DateOfBirth;
            birthDateItem.Title = birthDateItem.Hint = app.GetResString(Text.Checkout_BirthDate);
            // Android gets a pattern-mask input type and every other platform gets the DateTime
            // input type.
            birthDateItem.Type = platformHelper.GetPlatform() == Platform.Android
                ? TextInputTyp.DateOfBirthPatternMask
                : TextInputTyp.DateTime;
            birthDateItem.InputValidControlFunction = input => validation.ValidateBirth(input, format: BirthDateFormat);
            // The group sizes 2, 2 and 4 with a "." divider and a limit of 10 line up with
            // BirthDateFormat, which is 10 characters long.
            birthDateItem.InputFormatter = input =>
                InputDataFormatter.GroupStringWithDivider(input, new[] { 2, 2, 4 }, 10, ".");
            birthDateItem.MaxLength = 10;

            dataProtectionSwitch.Title = app.GetResString(Text.Checkout_DataProtectionSwitchText);
            dataProtectionSwitch.SubTitle = app.GetResString(Text.Checkout_ToBeRead);
            // ITermsHelper is resolved when the switch is touched, not when the list is built.
            dataProtectionSwitch.TouchCommand = new AsyncCommand(
                async () => await app.Resolve<ITermsHelper>().OpenDataProtectionCommand());
            termAndConditionsSwitch.Title = app.GetResString(Text.Checkout_TermAndConditionsText);
            termAndConditionsSwitch.SubTitle = app.GetResString(Text.Checkout_ToBeRead);
            termAndConditionsSwitch.TouchCommand = new AsyncCommand(
                async () => await app.Resolve<ITermsHelper>().OpenTermsCommand());

            genderItem.Title = app.Resolve<IResourcesCacheService>().GetResString(Text.Checkout_Gender);
            genderItem.SubTitle = app.Resolve<IResourcesCacheService>().GetResString(Text.Checkout_ChooseSalutaion);

            // Male is created checked and placed first, so it becomes the initial selection below.
            var genderRadioButtonMale = new StyledRadioButtonElement
            {
                Text = app.Resolve<IResourcesCacheService>().GetResString(Text.Checkout_Male),
                Checked = true
            };
            // Only the male element has a handler. Any property change on it sets the gender to
            // Male when the current selection is checked and to Female otherwise.
            genderRadioButtonMale.PropertyChanged += (s, e) =>
            {
                if (genderItem.CurrentSelectedItem != null)
                    model.UserGender = genderItem.CurrentSelectedItem.Checked ? Gender.Male : Gender.Female;
            };

            var genderRadioButtonFemale = new StyledRadioButtonElement { Text = app.Resolve<IResourcesCacheService>().GetResString(Text.Checkout_Female) };
            genderItem.Items = new InMemoryDataSource<RadioButtonElement>(
                new List<RadioButtonElement> { genderRadioButtonMale, genderRadioButtonFemale });
            // Seeds the model's gender right away, so it is set even if the user never touches the
            // group. The check compares the selected element's text with the localized
            // Checkout_Male string, which gives Male because the male element is first.
            genderItem.CurrentSelectedItem = genderItem.Items.First();
            model.UserGender = genderItem.CurrentSelectedItem.Text == app.Resolve<IResourcesCacheService>().GetResString(Text.Checkout_Male) ?
                Gender.Male : Gender.Female;

            firstNameItem.PropertyChanged += (s, e) =>
            {
                // Filtering on Text keeps changes to other properties of the item from overwriting
                // the model.
                if (Equals(e.PropertyName, nameof(firstNameItem.Text)))
                    model.FirstName = firstNameItem.Text;
            };

            lastNameItem.PropertyChanged += (s, e) =>
            {
                if (Equals(e.PropertyName, nameof(lastNameItem.Text)))
                    model.LastName = lastNameItem.Text;
            };

            birthDateItem.PropertyChanged += (s, e) =>
            {
                // Acts only when IsInputValid changes to true, so while the input is invalid the
                // model keeps its previous birth date. A valid text that still fails the exact
                // parse sets Birthdate to null. InvariantCulture makes the parse independent of
                // the device culture.
                if (Equals(e.PropertyName, nameof(birthDateItem.IsInputValid)) && birthDateItem.IsInputValid)
                {
                    var parsable = DateTime.TryParseExact(
                        birthDateItem.Text,
                        BirthDateFormat,
                        CultureInfo.InvariantCulture,
                        DateTimeStyles.None, out var date);
                    model.Birthdate = parsable ? date : (DateTime?)null;
                }
            };

            items.Add(firstNameItem);
            items.Add(lastNameItem);
            items.Add(birthDateItem);

            // The e-mail field goes after the birth date and before the gender group.
            if (isAnonymous)
            {
                var orderAcceptanceMailtextItem = new StyledTextInputMenuItem(CoreApp.Resolve<ICoreApp>());
                orderAcceptanceMailtextItem.Title = orderAcceptanceMailtextItem.Hint = app.GetResString(Text.Ticketing_Checkout_OrderAcceptanceMail);
                orderAcceptanceMailtextItem.Type = TextInputTyp.Email;
                // If validation is null, the e-mail input is always reported invalid, with no
                // error item.
                orderAcceptanceMailtextItem.InputValidControlFunction = input => validation?.ValidateEmail(input) ?? new ValueTuple<bool, MenuItemError>(false, null);
                orderAcceptanceMailtextItem.PropertyChanged += (s, e) =>
                {
                    if (Equals(e.PropertyName, nameof(orderAcceptanceMailtextItem.Text)))
                        model.OrderAcceptanceMail = orderAcceptanceMailtextItem.Text;
                };
                items.Add(orderAcceptanceMailtextItem);
            }

            items.Add(genderItem);
            items.Add(dataProtectionSwitch);
            items.Add(termAndConditionsSwitch);

            return items;
        }

        /// <summary>
        /// Builds the default fields with isAnonymous left false, so there is no e-mail field. It
        /// then appends a pay-method header and a button titled with model.PayMethodName.
        /// </summary>
        private static List<MenuItem> GetOtherModelsDataSource(
            IAppContext app,
            IPlatformService platformHelper,
            InputDataValidation validation,
            CheckOutResultModel model)
        {
            var items = GetDefaultDataSourceElements(app, platformHelper, validation, model);

            items.Add(new StyledHeaderMenuItem
            {
                Title = app.GetResString(Text.Ticketing_Checkout_PayMethod)
            });

            items.Add(new StyledButtonMenuItem(app.Resolve<ICoreApp>())
            {
                Title = model.PayMethodName,
                SubTitle = app.GetResString(Text.Ticketing_Checkout_PayMethodSubtitle),
                ShowDivider = true
            });

            return items;
        }

        /// <summary>
        /// The buy-button text comes from the model, and the other texts come from DordalioText
        /// resources.
        /// </summary>
        private static CheckOutReviewViewModelConfig GetReviewVmConfig(IAppContext app, CheckOutResultModel model)
        {
            return new CheckOutReviewViewModelConfig
            {
                HeaderText = app.GetResString(DordalioText.CHECKOUT_HEADER),
                Detailtext = app.GetResString(DordalioText.CHECKOUT_REVIEW_DESCRIPTION),
                BuyButtonText = model.ReviewButtonText,
                BuyButtonLabelText = app.GetResString(DordalioText.CHECKOUT_VAT),
                CloseImage = CommonImageRessource.ICON_NAV_CLOSE
            };
        }
    }
}
