/*
 * Creates preconfigured text-input and radio-button menu items for a customer's name, e-mail,
 * passwords, birth date, gender and postal address. Each factory fills an item with localized
 * title and hint texts from the resources cache and sets its input type, length limit, formatter
 * and validator. It then subscribes to the item's PropertyChanged so edits flow out through the
 * Action passed in. Text items report on Text changes, the birth-date item only when IsInputValid
 * becomes true, and the gender item when a checked element is the current selection. The class
 * keeps no state of its own beyond the injected services.
 */
using System;
using System.Globalization;
using Ralranor.App.Common.Models;
using Ralranor.App.Common.Theme;
using Ralranor.App.Core;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Extensions;
using Ralranor.App.Core.InputValidation;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.Storage.DataSources;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Module.Ticketing.Contracts.Common;

namespace Ralranor.App.Common.MenuItems
{
    /// <summary>
    /// Builds the customer-data input items; every factory wires the item's change notifications to
    /// the caller's callback so the caller never reads the item directly.
    /// </summary>
    public class MenuItemCreator : Interfaces.IMenuItemCreator
    {
        /// <summary>
        /// Shared by validation and parsing of the birth date, so both accept the same
        /// day.month.year text.
        /// </summary>
        private const string BirthDateFormat = "dd.MM.yyyy";

        /// <summary>
        /// Protected so derived creators can build further items with the same services; all four
        /// are set once in the constructor and never reassigned in this class.
        /// </summary>
        protected ICoreApp CoreApp { get; }
        protected IResourcesCacheService ResourcesCacheService { get; }
        protected IPlatformService PlatformService { get; }
        /// <summary>
        /// The name, e-mail and birth-date lambdas read this property when they run, while the
        /// address factories bind its CheckIfTextIsNull method as a method group when the item is
        /// built.
        /// </summary>
        protected Core.InputValidation.InputDataValidation Validation { get; }

        /// <summary>
        /// Stores the four services as given, with no null checks; PlatformService is consulted
        /// only by the birth-date factory.
        /// </summary>
        public MenuItemCreator(ICoreApp coreApp, IResourcesCacheService resourcesCacheService, IPlatformService platformService, Core.InputValidation.InputDataValidation validation)
        {
            CoreApp = coreApp;
            ResourcesCacheService = resourcesCacheService;
            PlatformService = platformService;
            Validation = validation;
        }

        /// <summary>
        /// Raises onTextChange only on Text changes, including formatter rewrites; the initial
        /// value is not reported.
        /// </summary>
        public StyledTextInputMenuItem FirstNameTextInputItem(string initValue, Action<string> onTextChange, SimpleTextInputColorsModel simpleTextInputColors = null)
        {
            // Input passes through UppercaseCharFormatter in its FirstCharToUpper mode before it
            // settles in Text, and CheckName decides validity; Title and Hint share one resource
            // text, with HintId keeping the resource itself.
            StyledTextInputMenuItem firstNameItem = new StyledTextInputMenuItem(CoreApp, simpleTextInputColors)
            {
                Title = GetResString(Text.FIRST_NAME),
                Hint = GetResString(Text.FIRST_NAME),
                HintId = Text.FIRST_NAME,
                Text = initValue,
                Type = TextInputTyp.Default,
                InputFormatter = input => InputDataFormatter.UppercaseCharFormatter(input, InputDataFormatter.UppercaseFormatterType.FirstCharToUpper),
                InputValidControlFunction = input => Validation.CheckName(input)
            };

            // The lambda captures firstNameItem and reads its current Text rather than anything
            // from the event arguments, so the caller gets the value the item holds at the moment
            // of the event.
            firstNameItem.PropertyChanged += (s, e) => {
                // Equals here is object.Equals on two strings, so the property name is compared by
                // value and notifications for every other property are ignored.
                if (Equals(e.PropertyName, nameof(StyledTextInputMenuItem.Text)))
                {
                    onTextChange(firstNameItem.Text);
                }
            };

            return firstNameItem;
        }

        public StyledTextInputMenuItem LastNameTextInputItem(string initValue, Action<string> onTextChange, SimpleTextInputColorsModel simpleTextInputColors = null)
        {
            // Built exactly like the first-name item, with the same formatter and CheckName
            // validator, and differs only in the LAST_NAME resource.
            StyledTextInputMenuItem lastNameItem = new StyledTextInputMenuItem(CoreApp, simpleTextInputColors)
            {
                Title = GetResString(Text.LAST_NAME),
                Hint = GetResString(Text.LAST_NAME),
                HintId = Text.LAST_NAME,
                Text = initValue,
                Type = TextInputTyp.Default,
                InputFormatter = input => InputDataFormatter.UppercaseCharFormatter(input, InputDataFormatter.UppercaseFormatterType.FirstCharToUpper),
                InputValidControlFunction = input => Validation.CheckName(input)
            };

            // Same Text-only filter as the other text items, forwarding lastNameItem.Text after
            // each change.
            lastNameItem.PropertyChanged += (s, e) => {
                if (Equals(e.PropertyName, nameof(StyledTextInputMenuItem.Text)))
                {
                    onTextChange(lastNameItem.Text);
                }
            };

            return lastNameItem;
        }

        public StyledTextInputMenuItem EMailAddressTextInputItem(string initValue, Action<string> onTextChange, SimpleTextInputColorsModel simpleTextInputColors = null)
        {
            // Uses the Email input type and a 256-character cap, sets no formatter so text arrives
            // as typed, and gives UI tests a fixed TestAutomationId. Because the validator goes
            // through Validation?., a null Validation yields the invalid tuple (false, null)
            // instead of calling ValidateEmail.
            StyledTextInputMenuItem mailItem = new StyledTextInputMenuItem(CoreApp, simpleTextInputColors)
            {
                Title = GetResString(Text.EMAIL),
                Hint = GetResString(Text.EMAIL),
                HintId = Text.EMAIL,
                Text = initValue,
                Type = TextInputTyp.Email,
                TestAutomationId = "MailItemTextInputTestAutomationId",
                MaxLength = 256,
                InputValidControlFunction = input => Validation?.ValidateEmail(input) ?? (false, null)
            };

            // Every accepted change to the address text is passed straight to onTextChange.
            mailItem.PropertyChanged += (s, e) => {
                if (Equals(e.PropertyName, nameof(StyledTextInputMenuItem.Text)))
                {
                    onTextChange(mailItem.Text);
                }
            };

            return mailItem;
        }

        /// <summary>
        /// initValue is never assigned to Text, so the field always starts empty; no validator is
        /// set, so any text up to 4096 characters is accepted.
        /// </summary>
        public StyledTextInputMenuItem PasswordTextInputItem(string initValue, Action<string> onTextChange, SimpleTextInputColorsModel simpleTextInputColors = null)
        {
            // Hide and show images drive the visibility toggle of the Password input type; the
            // 4096 limit is the only constraint on what the caller receives.
            StyledTextInputMenuItem passwordItem = new StyledTextInputMenuItem(CoreApp, simpleTextInputColors)
            {
                Title = GetResString(Text.PASSWORD),
                Hint = GetResString(Text.PASSWORD),
                HintId = Text.PASSWORD,
                HidePasswordImage = CommonImageRessource.ICON_INPUT_PASSWORD_NOVIEW,
                ShowPasswordImage = CommonImageRessource.ICON_INPUT_PASSWORD_VIEW,
                Type = TextInputTyp.Password,
                MaxLength = 4096
            };


            // The callback receives the plain password text on every change, and this class stores
            // no copy of it.
            passwordItem.PropertyChanged += (s, e) => {
                if (Equals(e.PropertyName, nameof(StyledTextInputMenuItem.Text)))
                {
                    onTextChange(passwordItem.Text);
                }
            };

            return passwordItem;
        }

        /// <summary>
        /// Only collects the repeated text; comparing it with the first password is left to the
        /// caller.
        /// </summary>
        public StyledTextInputMenuItem PasswordRepeatTextInputItem(string initValue, Action<string> onTextChange, SimpleTextInputColorsModel simpleTextInputColors = null)
        {
            // Identical to PasswordTextInputItem apart from the REPEAT_PASSWORD resource, so
            // initValue is likewise ignored here.
            StyledTextInputMenuItem passwordItem = new StyledTextInputMenuItem(CoreApp, simpleTextInputColors)
            {
                Title = GetResString(Text.REPEAT_PASSWORD),
                Hint = GetResString(Text.REPEAT_PASSWORD),
                HintId = Text.REPEAT_PASSWORD,
                HidePasswordImage = CommonImageRessource.ICON_INPUT_PASSWORD_NOVIEW,
                ShowPasswordImage = CommonImageRessource.ICON_INPUT_PASSWORD_VIEW,
                Type = TextInputTyp.Password,
                MaxLength = 4096
            };


            // Reports the repeated text on each change, so the caller can compare it with the
            // first password after every edit.
            passwordItem.PropertyChanged += (s, e) => {
                if (Equals(e.PropertyName, nameof(StyledTextInputMenuItem.Text)))
                {
                    onTextChange(passwordItem.Text);
                }
            };

            return passwordItem;
        }

        /// <summary>
        /// The callback receives a DateTime only after the item reports valid input, not on every
        /// keystroke.
        /// </summary>
        public StyledTextInputMenuItem BirthDateTextInputItem(DateTime? initValue, Action<DateTime?> onDateChange, SimpleTextInputColorsModel simpleTextInputColors = null)
        {
            // Android gets TextInputTyp.Numeric and every other platform TextInputTyp.Time,
            // alongside FormattingType.Vehicle. A null initValue leaves Text null; otherwise the
            // date is rendered as dd.MM.yyyy in the invariant culture, e.g. 5 March 1990 becomes
            // 05.03.1990. The formatter's group sizes 2, 2 and 4 plus two dot dividers add up to
            // the 10 characters of that format, which is also MaxLength.
            StyledTextInputMenuItem birthDateItem = new StyledTextInputMenuItem(CoreApp, simpleTextInputColors)
            {
                FormattingType = FormattingType.Vehicle,
                Title = GetResString(Text.BIRTH),
                Hint = GetResString(Text.BIRTH),
                HintId = Text.BIRTH,
                Type = (PlatformService.GetPlatform() == Platform.Android) ? TextInputTyp.Numeric : TextInputTyp.Time,
                Text = initValue?.ToString(BirthDateFormat, CultureInfo.InvariantCulture),
                MaxLength = 10,
                InputValidControlFunction = (input) => Validation.ValidateBirth(input, BirthDateFormat),
                InputFormatter = (input) => InputDataFormatter.GroupStringWithDivider(input, new[] { 2, 2, 4 }, 10, ".")
            };

            birthDateItem.PropertyChanged += (s, e) => {
                // Reacts to IsInputValid rather than Text, so incomplete or invalid dates never
                // reach onDateChange.
                if (Equals(e.PropertyName, nameof(StyledTextInputMenuItem.IsInputValid)) && birthDateItem.IsInputValid)
                {
                    // Parsing with the invariant culture keeps "dd.MM.yyyy" independent of the
                    // device locale; a failed parse reports null.
                    var isValidDate = DateTime.TryParseExact(birthDateItem.Text, BirthDateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out var res);
                    // The callback runs once for each time IsInputValid is raised with a true
                    // value, so the caller receives a date only after ValidateBirth has accepted
                    // the text.
                    onDateChange.Invoke(isValidDate ? res : (DateTime?)null);
                }
            };

            return birthDateItem;
        }

        /// <summary>
        /// Always selects an element and reports it once through onGenderChange before returning,
        /// so the caller holds a value even if the user changes nothing.
        /// </summary>
        public StyledRadioButtonMenuItem GenderRadioInputItem(Gender? initValue, Action<Gender> onGenderChange, bool hasDivers = false, RadioButtonItemColorsModel radioButtonItemColors = null, RadioButtonElementColorsModel radioButtonElementColors = null)
        {
            // Item colors go to the container and element colors to each element; unlike the text
            // factories, no CoreApp is passed to this item.
            StyledRadioButtonMenuItem genderItem = new StyledRadioButtonMenuItem(radioButtonItemColors)
            {
                Title = GetResString(Text.SELECT_GENDER),
                SubTitle = GetResString(Text.GENDER),
                IsVisible = VisibilityState.Visible,
            };

            // Every element handler compares against genderItem.CurrentSelectedItem, so the
            // handler is only meaningful once the elements belong to genderItem.
            var maleItem = new StyledRadioButtonElement(radioButtonElementColors) { Text = GetResString(Text.MALE) };
            maleItem.PropertyChanged += (s, e) => {
                // Each element's handler reports its fixed gender only while that element is the
                // current, checked selection.
                if (genderItem.CurrentSelectedItem == maleItem && maleItem.Checked)
                {
                    onGenderChange(Gender.Male);
                }
            };

            var femaleItem = new StyledRadioButtonElement(radioButtonElementColors) { Text = GetResString(Text.FEMALE) };
            femaleItem.PropertyChanged += (s, e) => {
                if (genderItem.CurrentSelectedItem == femaleItem && femaleItem.Checked)
                {
                    onGenderChange(Gender.Female);
                }
            };

            // hasDivers decides whether a third element labelled GENDER_NOT_SPECIFIED is appended,
            // giving the order male, female, third.
            if (hasDivers)
            {
                var diverseItem = new StyledRadioButtonElement(radioButtonElementColors) { Text = GetResString(Text.GENDER_NOT_SPECIFIED) };
                diverseItem.PropertyChanged += (s, e) => {
                    if (genderItem.CurrentSelectedItem == diverseItem && diverseItem.Checked)
                    {
                        onGenderChange(Gender.Divers);
                    }
                };

                // The list is wrapped in an InMemoryDataSource typed to the RadioButtonElement
                // base, which is what Items expects.
                genderItem.Items = new InMemoryDataSource<RadioButtonElement>(new System.Collections.Generic.List<RadioButtonElement> { maleItem, femaleItem, diverseItem });

                // With three options both Divers and Unknown select the third element, and any
                // other enum value outside the listed cases falls back to male.
                if (initValue.HasValue)
                {
                    if (initValue.Value == Gender.Male)
                    {
                        genderItem.CurrentSelectedItem = maleItem;
                    }
                    else if (initValue.Value == Gender.Female)
                    {
                        genderItem.CurrentSelectedItem = femaleItem;
                    }
                    else if (initValue.Value == Gender.Divers)
                    {
                        genderItem.CurrentSelectedItem = diverseItem;
                    }
                    else if (initValue.Value == Gender.Unknown)
                    {
                        genderItem.CurrentSelectedItem = diverseItem;
                    }
                    else
                    {
                        genderItem.CurrentSelectedItem = maleItem;
                    }
                }
                else
                {
                    // With no initial value male is preselected.
                    genderItem.CurrentSelectedItem = maleItem;
                }
            }
            else
            {
                // Only two elements are listed here, so a Divers initial value cannot be shown and
                // is replaced by the male default below.
                genderItem.Items = new InMemoryDataSource<RadioButtonElement>(new System.Collections.Generic.List<RadioButtonElement> { maleItem, femaleItem });

                // Without the third option, anything but Female, including null, Divers and
                // Unknown, falls back to male.
                if (initValue != null && initValue == Gender.Female)
                {
                    genderItem.CurrentSelectedItem = femaleItem;
                }

                else
                {
                    genderItem.CurrentSelectedItem = maleItem;
                }
            }
            // CurrentSelectedItem cannot be null at this point, because every branch above assigns
            // one of the created elements before Checked is set.
            genderItem.CurrentSelectedItem.Checked = true;
            // Gender is recovered by comparing display texts with the resources, so anything other
            // than the male or female text counts as Divers.
            var gender = genderItem.CurrentSelectedItem.Text == GetResString(Text.MALE) ? Gender.Male : genderItem.CurrentSelectedItem.Text == GetResString(Text.FEMALE) ? Gender.Female : Gender.Divers;
            // Runs after Checked is set so the caller's initial value matches the visible
            // selection.
            onGenderChange(gender);

            return genderItem;
        }

        /// <summary>
        /// Address factories validate only for non-empty text; MaxLength is the sole length limit.
        /// </summary>
        public StyledTextInputMenuItem StreetTextInputItem(string initValue, Action<string> onTextChange, SimpleTextInputColorsModel simpleTextInputColors = null)
        {
            // The street has a 50-character limit and the same first-letter formatter as the
            // names; CheckIfTextIsNull is bound as a method group on the Validation instance at
            // creation.
            StyledTextInputMenuItem textItem = new StyledTextInputMenuItem(CoreApp, simpleTextInputColors)
            {
                Title = GetResString(Text.STREET),
                Hint = GetResString(Text.STREET),
                HintId = Text.STREET,
                Text = initValue,
                Type = TextInputTyp.Default,
                InputFormatter = input => InputDataFormatter.UppercaseCharFormatter(input, InputDataFormatter.UppercaseFormatterType.FirstCharToUpper),
                InputValidControlFunction = Validation.CheckIfTextIsNull,
                MaxLength = 50
            };

            textItem.PropertyChanged += (s, e) => {
                if (Equals(e.PropertyName, nameof(StyledTextInputMenuItem.Text)))
                {
                    onTextChange(textItem.Text);
                }
            };

            return textItem;
        }

        public StyledTextInputMenuItem HouseNumberTextInputItem(string initValue, Action<string> onTextChange, SimpleTextInputColorsModel simpleTextInputColors = null)
        {
            // Has no formatter, so a house number such as 12b keeps its letter exactly as typed,
            // within a 10-character limit.
            StyledTextInputMenuItem textItem = new StyledTextInputMenuItem(CoreApp, simpleTextInputColors)
            {
                Title = GetResString(Text.HOUSE_NUMBER),
                Hint = GetResString(Text.HOUSE_NUMBER),
                HintId = Text.HOUSE_NUMBER,
                Text = initValue,
                Type = TextInputTyp.Default,
                InputValidControlFunction = Validation.CheckIfTextIsNull,
                MaxLength = 10
            };

            textItem.PropertyChanged += (s, e) => {
                if (Equals(e.PropertyName, nameof(StyledTextInputMenuItem.Text)))
                {
                    onTextChange(textItem.Text);
                }
            };

            return textItem;
        }

        public StyledTextInputMenuItem HouseNumberAdditionTextInputItem(string initValue, Action<string> onTextChange, SimpleTextInputColorsModel simpleTextInputColors = null)
        {
            // This is the only factory here that sets IsRequired to false; it takes its label from
            // ADDRESS_ADDITIONALINFO and allows 12 characters.
            StyledTextInputMenuItem textItem = new StyledTextInputMenuItem(CoreApp, simpleTextInputColors)
            {
                Title = GetResString(Text.ADDRESS_ADDITIONALINFO),
                Hint = GetResString(Text.ADDRESS_ADDITIONALINFO),
                HintId = Text.ADDRESS_ADDITIONALINFO,
                Text = initValue,
                Type = TextInputTyp.Default,
                InputValidControlFunction = Validation.CheckIfTextIsNull,
                MaxLength = 12,
                IsRequired = false
            };

            textItem.PropertyChanged += (s, e) => {
                if (Equals(e.PropertyName, nameof(StyledTextInputMenuItem.Text)))
                {
                    onTextChange(textItem.Text);
                }
            };

            return textItem;
        }

        public StyledTextInputMenuItem PostalCodeTextInputItem(string initValue, Action<string> onTextChange, SimpleTextInputColorsModel simpleTextInputColors = null)
        {
            // Uses the default keyboard and no formatter, so nothing here restricts the postal
            // code to digits; only CheckIfTextIsNull and the 30-character limit apply.
            StyledTextInputMenuItem textItem = new StyledTextInputMenuItem(CoreApp, simpleTextInputColors)
            {
                Title = GetResString(Text.POST_CODE),
                Hint = GetResString(Text.POST_CODE),
                HintId = Text.POST_CODE,
                Text = initValue,
                Type = TextInputTyp.Default,
                InputValidControlFunction = Validation.CheckIfTextIsNull,
                MaxLength = 30
            };

            textItem.PropertyChanged += (s, e) => {
                if (Equals(e.PropertyName, nameof(StyledTextInputMenuItem.Text)))
                {
                    onTextChange(textItem.Text);
                }
            };

            return textItem;
        }

        public StyledTextInputMenuItem CityTextInputItem(string initValue, Action<string> onTextChange, SimpleTextInputColorsModel simpleTextInputColors = null)
        {
            // The city gets the first-letter formatter and a 46-character limit, with the same
            // CheckIfTextIsNull validation as the other address fields.
            StyledTextInputMenuItem textItem = new StyledTextInputMenuItem(CoreApp, simpleTextInputColors)
            {
                Title = GetResString(Text.PLACE),
                Hint = GetResString(Text.PLACE),
                HintId = Text.PLACE,
                Text = initValue,
                Type = TextInputTyp.Default,
                InputValidControlFunction = Validation.CheckIfTextIsNull,
                InputFormatter = input => InputDataFormatter.UppercaseCharFormatter(input, InputDataFormatter.UppercaseFormatterType.FirstCharToUpper),
                MaxLength = 46
            };

            textItem.PropertyChanged += (s, e) => {
                if (Equals(e.PropertyName, nameof(StyledTextInputMenuItem.Text)))
                {
                    onTextChange(textItem.Text);
                }
            };

            return textItem;
        }

        // extension methods not working in this context
        private string GetResString(Api.Core.Contracts.ITextResource res)
        {
            // Passes the cached service explicitly to the static helper. Every title, hint and
            // radio text in this class is resolved here, and the gender mapping relies on it
            // returning the same text for the same resource on every call.
            return ResourcesCacheServiceExtensions.GetResString(ResourcesCacheService, res);
        }
    }
}
