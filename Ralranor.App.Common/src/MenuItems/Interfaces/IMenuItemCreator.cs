/*
 * Contract for building styled form items for personal, login and address data. Each method takes
 * an initial value to seed the field and a callback typed to the field's value, through which the
 * item reports changes. Colour models are optional and default to null. Every text, date and
 * password field comes back as a StyledTextInputMenuItem, and only the gender choice comes back as
 * a StyledRadioButtonMenuItem.
 */
using System;
using Ralranor.App.Common.MenuItems.Interfaces;
using Ralranor.App.Common.Models;
using Ralranor.App.Module.Ticketing.Contracts.Common;
using SimpleTextInputColorsModel = Ralranor.App.Common.Models.SimpleTextInputColorsModel;

namespace Ralranor.App.Common.MenuItems.Interfaces
{
    public interface IMenuItemCreator
    {
        StyledTextInputMenuItem FirstNameTextInputItem(
            string initValue,
            Action<string> onTextChange,
            SimpleTextInputColorsModel simpleTextInputColors = null);

        StyledTextInputMenuItem LastNameTextInputItem(
            string initValue,
            Action<string> onTextChange,
            SimpleTextInputColorsModel simpleTextInputColors = null);

        StyledTextInputMenuItem EMailAddressTextInputItem(
            string initValue,
            Action<string> onTextChange,
            SimpleTextInputColorsModel simpleTextInputColors = null);

        StyledTextInputMenuItem PasswordTextInputItem(
            string initValue,
            Action<string> onTextChange,
            SimpleTextInputColorsModel simpleTextInputColors = null);

        StyledTextInputMenuItem PasswordRepeatTextInputItem(
            string initValue,
            Action<string> onTextChange,
            SimpleTextInputColorsModel simpleTextInputColors = null);

        /// <summary>
        /// The value and callback are nullable DateTime, unlike the string fields, so a missing
        /// date can be passed in and reported back.
        /// </summary>
        StyledTextInputMenuItem BirthDateTextInputItem(
            DateTime? initValue,
            Action<DateTime?> onDateChange,
            SimpleTextInputColorsModel simpleTextInputColors = null);

        /// <summary>
        /// The initial value may be null, but the callback takes a non-nullable Gender, so it can
        /// only report a concrete choice. hasDivers defaults to false. Two separate colour models
        /// are accepted, one for the item and one for its buttons.
        /// </summary>
        StyledRadioButtonMenuItem GenderRadioInputItem(
            Gender? initValue,
            Action<Gender> onGenderChange,
            bool hasDivers = false,
            RadioButtonItemColorsModel radioButtonItemColors = null,
            RadioButtonElementColorsModel radioButtonElementColors = null);

        StyledTextInputMenuItem StreetTextInputItem(
            string initValue,
            Action<string> onTextChange,
            SimpleTextInputColorsModel simpleTextInputColors = null);

        StyledTextInputMenuItem HouseNumberTextInputItem(
            string initValue,
            Action<string> onTextChange,
            SimpleTextInputColorsModel simpleTextInputColors = null);

        StyledTextInputMenuItem HouseNumberAdditionTextInputItem(
            string initValue,
            Action<string> onTextChange,
            SimpleTextInputColorsModel simpleTextInputColors = null);

        StyledTextInputMenuItem PostalCodeTextInputItem(
            string initValue,
            Action<string> onTextChange,
            SimpleTextInputColorsModel simpleTextInputColors = null);

        StyledTextInputMenuItem CityTextInputItem(
            string initValue,
            Action<string> onTextChange,
            SimpleTextInputColorsModel simpleTextInputColors = null);
    }
}
