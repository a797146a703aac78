/*
 * Models a text input menu item whose Text setter formats, length-limits, stores and validates
 * each new value, then raises TextChanged. Validation goes through CheckInput, which uses the
 * optional InputValidControlFunction to set IsInputValid, ErrorEnabled and Error. CheckInput also
 * runs whenever IsValidityCheckEnabled is set. By default the item is required, holds at most 50
 * characters and shows a toolbar.
 */
using System;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.BaseTypes;
using Ralranor.App.Core.Contracts;

namespace Ralranor.App.Core.Menus
{
    public class TextInputItem : MenuItem
    {
        public TextInputItem()
        {
            MaxLength = 50;
            IsRequired = true;
            HasToolBar = true;
            AdditionalActionCommand = new ActionCommand(() => { });
            FormattingType = FormattingType.OnlyFirstCharOfFirstWord;
        }

        public int MaxLength
        {
            get => Get<int>();
            set => Set(value);
        }

        public MenuItemError Error
        {
            get => Get<MenuItemError>();
            set => Set(value);
        }

        public ICommand AdditionalActionCommand
        {
            get => Get<ICommand>();
            set => Set(value);
        }

        public bool ErrorEnabled
        {
            get => Get<bool>();
            set => Set(value);
        }

        /// <summary>
        /// If true shows a toolbar above the virtual keyboard
        /// </summary>
        public bool HasToolBar
        {
            get => Get<bool>();
            set => Set(value);
        }

        /// <summary>
        /// Hint text for inputfield
        /// </summary>
        public string Hint
        {
            get => Get<string>();
            set => Set(value);
        }
        
        /// <summary>
        /// Text Id which will be resolved to Hint   
        /// </summary>
        public ITextResource HintId
        {
            get => Get<ITextResource>();
            set => Set(value);
        }

        public FormattingType FormattingType
        {
            get => Get<FormattingType>();
            set => Set(value);
        }

        public Func<string, string> InputFormatter
        {
            get => Get<Func<string, string>>();
            set => Set(value);
        }

        /// <summary>
        /// This is a Func to allow for custom validation, e.g. PIN
        /// takes string input as a param
        /// </summary>
        public Func<string, (bool, MenuItemError)> InputValidControlFunction
        {
            get => Get<Func<string, (bool, MenuItemError)>>();
            set => Set(value);
        }

        /// <summary>
        /// Indicates whether the current input is valid
        /// </summary>
        public bool IsInputValid
        {
            get => Get<bool>();
            private set => Set(value);
        }

        /// <summary>
        /// In some cases an input may not be required, but if it is set, it has to be valid
        /// </summary>
        public bool IsRequired
        {
            get => Get<bool>();
            set => Set(value);
        }

        public bool IsValidityCheckEnabled
        {
            get => Get<bool>();
            set
            {
                Set(value);
                // An IbanTextInputItem is validated on FullText instead of Text.
                if (this is IbanTextInputItem ibanItem)
                    CheckInput(ibanItem.FullText);
                else
                    CheckInput(Text);
            }
        }

        public bool RequestFocus
        {
            get => Get<bool>();
            set => Set(value);
        }

        public bool LastItem
        {
            get => Get<bool>();
            set => Set(value);
        }

        public event EventHandler TextChanged;

        public virtual string Text
        {
            get => Get<string>();
            set
            {
                // The comparison is made before formatting, so InputFormatter runs on every value
                // that differs from the stored Text.
                if (value != Text)
                {
                    if (InputFormatter != null)
                    {
                        value = InputFormatter(value);
                    }

                    // Values longer than MaxLength after formatting are dropped silently: Text
                    // keeps its old value, and neither validation nor TextChanged runs. Example:
                    // with MaxLength 50, a 51-character input is ignored. Null always passes the
                    // length test.
                    if ((value == null || value.Length <= MaxLength) && Set(value))
                    {
                        CheckInput(value);

                        TextChanged?.Invoke(this, EventArgs.Empty);
                    }
                }
            }
        }

        public TextInputTyp Type
        {
            get => Get<TextInputTyp>();
            set => Set(value);
        }

        /// <summary>
        /// When checks are on, the input is first assumed valid, so with no validator IsInputValid
        /// ends true. The validator runs only if the item is required or Text is non-blank; the
        /// blank test reads Text, not data. Example: an optional item with empty Text skips the
        /// validator, stays valid and has its error cleared.
        /// </summary>
        protected void CheckInput(string data)
        {
            if (IsValidityCheckEnabled)
                IsInputValid = true;

            if (InputValidControlFunction != null && IsValidityCheckEnabled)
            {
                if (IsRequired || !IsRequired && !string.IsNullOrWhiteSpace(Text))
                {
                    var (result, error) = InputValidControlFunction(data);
                    IsInputValid = result;
                    ErrorEnabled = !result;
                    Error = error;
                    return;
                }
            }

            // Reached when checks are off, when there is no validator, or when an optional item is
            // blank. Errors are cleared, but with checks off IsInputValid keeps its earlier value.
            Error = null;
            ErrorEnabled = false;
        }
    }
}
