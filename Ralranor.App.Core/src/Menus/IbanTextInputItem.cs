using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Contracts;

namespace Ralranor.App.Core.Menus
{
    /// <summary>
    /// Input entry that keeps the country part (Land) apart from the rest of the account number.
    /// </summary>
    public class IbanTextInputItem : TextInputItem
    {
        protected IbanTextInputItem()
        {
        }

        public bool LandEditable
        {
            get { return Get<bool>(); }
            set { Set(value); }
        }

        public string Land
        {
            get { return Get<string>(); }
            set { Set(value); }
        }

        public string LandError
        {
            get { return Get<string>(); }
            set { Set(value); }
        }

        public bool LandErrorEnabled
        {
            get { return Get<bool>(); }
            set { Set(value); }
        }

        public string LandHint
        {
            get { return Get<string>(); }
            set { Set(value); }
        }

        /// <summary>
        /// Hides the base member, so code holding a TextInputItem reference still uses the base
        /// FullText. For example, Land "AB" and Text "123" give "AB123".
        /// </summary>
        public new string FullText => Land + Text;

        /// <summary>
        /// Also hides the base Text, so this setter runs only when the object is used through this
        /// type.
        /// </summary>
        public new string Text
        {
            get { return Get<string>(); }
            set
            {
                // If the value set is the same, end.
                if (value != Text)
                {
				    // If there is a formatter, use it on the value
					if (InputFormatter != null)
                    {
                        // The comparison above uses the raw input, so the formatted value can
                        // still equal the stored text, and Set then decides whether anything
                        // changed.
                        value = InputFormatter(value);
                    }

					// Now check max length and if the property is changed, check the warnings too.
                    if ((value == null || value.Length <= MaxLength) && Set(value))
                    {
                        // Set is reached only when the length fits, so an over-long value is
                        // dropped rather than cut, and the old text stays.
                        CheckInput(FullText);
                    }
                }
            }
        }
    }
}
