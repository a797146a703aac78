/*
 * Colors a Material text input layout's floating hint, header and placeholder from a
 * SimpleTextInputColorsModel converted through CoreApp. ApplyColors precomputes two hint color
 * lists, and DrawableStateChanged switches between them on every state change. As a result, an
 * unfocused field with text keeps its floating hint in the header color instead of the placeholder
 * color. Setting InputItem picks the end icon from the item type and, for styled items, assigns
 * the colors model, which requires CoreApp to be set first.
 */
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Text;
using Android.Util;
using Android.Views;
using AndroidX.Fragment.App;
using Google.Android.Material.TextField;
using Ralranor.App.Common.Models;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Droid;
using Ralranor.App.Core.Droid.Architecture;
using Ralranor.App.Core.Droid.Contracts;
using Ralranor.App.Core.Droid.Widget;
using Ralranor.App.Core.Menus;
using System;
using System.Linq;

namespace Ralranor.App.Common.Droid.Widget
{
    public class TextInputLayout : Google.Android.Material.TextField.TextInputLayout, ICoreAppView
    {
        public ICoreApp CoreApp { get; set; }

        private SimpleTextInputColorsModel _colorsModel = SimpleTextInputColorsModel.DEFAULT;

        /// <summary>
        /// Both lists start as plain black, so DrawableStateChanged has a value to assign before
        /// ApplyColors first runs.
        /// </summary>
        private ColorStateList _hintColorsDefault = ColorStateList.ValueOf(Color.Black);
        private ColorStateList _hintColorsNonFocusedWithText = ColorStateList.ValueOf(Color.Black);

        protected TextInputLayout(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public TextInputLayout(Context context) : base(context)
        {
        }

        public TextInputLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public TextInputLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public SimpleTextInputColorsModel ColorsModel
        {
            get { return _colorsModel; }
            set
            {
                // A null value keeps the current model but still reapplies it.
                if (value != null)
                    _colorsModel = value;
                ApplyColors();
            }
        }

        /// <summary>
        /// Workaround to allow hintColor and placeholderTextColor, which allow floating hints with placeholder
        /// </summary>
        protected override void DrawableStateChanged()
        {
            base.DrawableStateChanged();
            // A null drawable state is treated as empty, so the focus check then reads as not
            // focused.
            var state = GetDrawableState() ?? new int[] { };

            // Set floating hint to non-focused when text not empty
            if (EditText is not null && !state.Contains(Android.Resource.Attribute.StateFocused) && EditText.Text.Length > 0)
            {
                // For example, an unfocused field holding "abc" gets the header color in every
                // state. An unfocused empty field falls through to the default list, which shows
                // the placeholder color.
                DefaultHintTextColor = _hintColorsNonFocusedWithText;
                return;
            }

            // Set floating hint to custom hint text color
            DefaultHintTextColor = _hintColorsDefault;
        }

        private void ApplyColors()
        {
            var headerColor = CoreApp.ConvertColorRes(_colorsModel.HeaderTextColor);
            var placeholderColor = CoreApp.ConvertColorRes(_colorsModel.PlaceholderTextColor);

            // Focused maps to headerColor, and the empty set catches every other state and gives
            // placeholderColor.
            _hintColorsDefault = new ColorStateList
                (
                    new int[][]{
                        new int[]{ Android.Resource.Attribute.StateFocused },
                        new int[]{ }
                    },
                    new int[]
                    {
                        headerColor,
                        placeholderColor
                    }
                );

            _hintColorsNonFocusedWithText = ColorStateList.ValueOf(new Color(CoreApp.ConvertColorRes(_colorsModel.HeaderTextColor)));
            DefaultHintTextColor = _hintColorsDefault;

            // PlaceholderTextColor is separate from the hint colors and always uses the
            // placeholder color.
            PlaceholderTextColor = ColorStateList.ValueOf(new Color(placeholderColor));
        }

        public Core.Menus.TextInputItem InputItem
        {
            set
            {
                // This runs before the styled branch, so a password item keeps its toggle. For a
                // styled non-password item the end icon is then cleared, while for a plain item
                // only the password case changes the icon.
                InitInputItemLayout(value);
                if (value is MenuItems.StyledTextInputMenuItem styledItem)
                {
                    ColorsModel = styledItem.Colors;
                    if (styledItem.Type != TextInputTyp.Password)
                    {
                        EndIconMode = Google.Android.Material.TextField.TextInputLayout.EndIconNone;
                    }
                }
            }
        }

        private void InitInputItemLayout(Core.Menus.TextInputItem inputItem)
        {
            if (inputItem.Type == TextInputTyp.Password)
            {
                EndIconMode = Google.Android.Material.TextField.TextInputLayout.EndIconPasswordToggle;
            }
        }
    }
}
