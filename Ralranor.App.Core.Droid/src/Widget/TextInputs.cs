/*
 * Subclasses Material's text field, and adds a variant that configures itself from a TextInputItem
 * once a binding assigns one. The variant copies the item's hint, and for a password item it adds
 * the password variation to the input type. Assigning null does nothing, so whatever an earlier
 * item applied stays in place.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Droid.Contracts;
using Ralranor.App.Core.Menus;

namespace Ralranor.App.Core.Droid.Widget
{
    /// <summary>
    /// The app's text field, on Material's.
    /// </summary>
    public class TextInputEditText : Google.Android.Material.TextField.TextInputEditText
    {
        protected TextInputEditText(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public TextInputEditText(Context context) : base(context)
        {
        }

        public TextInputEditText(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public TextInputEditText(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }
    }

    /// <summary>
    /// Text field for a <see cref="TextInputItem"/>: bound to the item ("OneWay:InputItem:…"), it
    /// takes the item's hint and kind of input.
    /// </summary>
    public class TextInputItemEditText : TextInputEditText, ICoreAppView
    {
        protected TextInputItemEditText(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public TextInputItemEditText(Context context) : base(context)
        {
        }

        public TextInputItemEditText(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public TextInputItemEditText(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        /// <summary>
        /// Comes from ICoreAppView and is not read in this class.
        /// </summary>
        public ICoreApp CoreApp { get; set; }

        /// <summary>
        /// The property is write-only: a binding can push an item in, but nothing can read it back.
        /// A null value is skipped.
        /// </summary>
        public TextInputItem InputItem
        {
            set
            {
                if (value != null)
                {
                    InitInputItem(value);
                }
            }
        }

        /// <summary>
        /// Runs on every non-null assignment. It is virtual, so subclasses can apply more of the
        /// item's settings.
        /// </summary>
        protected virtual void InitInputItem(TextInputItem inputItem)
        {
            Hint = inputItem.Hint;
            if (inputItem.Type == TextInputTyp.PasswordField)
            {
                // ORs the variation into the existing input type, keeping its class: ClassText (1)
                // | TextVariationPassword (0x80) gives 0x81. The flag is only ever added, never
                // removed here.
                InputType |= InputTypes.TextVariationPassword;
            }
        }
    }
}
