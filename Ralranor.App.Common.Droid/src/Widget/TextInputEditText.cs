/*
 * Styles a text field's background, text and hint colors from a style model and a colors model,
 * each resolved lazily from an app service or a default. Every constructor calls ApplyColors,
 * which reads both getters. CoreApp is still null at that point, so the first values come from
 * CoreMainActivity.CoreApp's services or DEFAULT, and they are cached. The background shape comes
 * from TextInputItemEditText.BackgroundLayer, so both field types draw borders, corners and insets
 * the same way. Assigning either model later stores it and reapplies everything.
 */
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Text;
using Android.Util;
using Google.Android.Material.TextField;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Droid;
using Ralranor.App.Core.Droid.Architecture;
using Ralranor.App.Core.Droid.Contracts;
using Ralranor.App.Core.Droid.Widget;
using System;
using Ralranor.App.Common.Models;

namespace Ralranor.App.Common.Droid.Widget
{
    public class TextInputEditText : Core.Droid.Widget.TextInputEditText, ICoreAppView
    {
        public ICoreApp CoreApp { get; set; }

        private TextInputStyleModel _styleModel;
        private SimpleTextInputColorsModel _colorsModel;

        protected TextInputEditText(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            ApplyColors();
        }

        public TextInputEditText(Context context) : base(context)
        {
            ApplyColors();
        }

        public TextInputEditText(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            ApplyColors();
        }

        public TextInputEditText(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            ApplyColors();
        }

        public TextInputStyleModel StyleModel
        {
            // ??= caches the first non-null choice: a service from this view's CoreApp, then one
            // from CoreMainActivity.CoreApp, then DEFAULT. Once a value is cached, a later change
            // of CoreApp does not alter it.
            get { return _styleModel ??= CoreApp?.GetService<TextInputStyleModel>() ??
                        CoreMainActivity.CoreApp.GetService<TextInputStyleModel>() ??
                        TextInputStyleModel.DEFAULT; }
            set
            {
                _styleModel = value;
                ApplyColors();

                // The flag is only ever added with a bitwise OR, so a later model with
                // ShowSuggestions true does not clear it.
                if (!value.ShowSuggestions)
                    InputType |= InputTypes.TextFlagNoSuggestions;
            }
        }

        public SimpleTextInputColorsModel ColorsModel
        {
            get { return _colorsModel ??= CoreApp?.GetService<SimpleTextInputColorsModel>() ??
                        CoreMainActivity.CoreApp.GetService<SimpleTextInputColorsModel>() ?? 
                        SimpleTextInputColorsModel.DEFAULT; }
            set
            {
                _colorsModel = value;
                ApplyColors();
            }
        }

        private void ApplyColors()
        {
            if (ColorsModel != null)
            {
                // CoreApp ?? CoreMainActivity.CoreApp lets this run during construction, before
                // CoreApp is assigned.
                var backgroundColor = (CoreApp ?? CoreMainActivity.CoreApp).ConvertColorRes(ColorsModel.TextFieldBackgroundColor);
                var borderColor = (CoreApp ?? CoreMainActivity.CoreApp).ConvertColorRes(ColorsModel.TextFieldBorderColor);
                Background = TextInputItemEditText.BackgroundLayer(backgroundColor, borderColor, StyleModel);

                var textColor = (CoreApp ?? CoreMainActivity.CoreApp).ConvertColorRes(ColorsModel.TextFieldTextColor);
                var placeholderTextColor = (CoreApp ?? CoreMainActivity.CoreApp).ConvertColorRes(ColorsModel.PlaceholderTextColor);

                // The first match wins. Disabled and enabled both resolve to textColor, and the
                // empty set is the fallback that carries placeholderTextColor.
                var colorStateList = new ColorStateList
                (
                    new int[][]{
                        new int[]{ -Android.Resource.Attribute.StateEnabled },
                        new int[]{ Android.Resource.Attribute.StateEnabled },
                        new int[] { }
                    },
                    new int[]
                    {
                        textColor,
                        textColor,
                        placeholderTextColor
                    }
                );

                SetTextColor(colorStateList);
                // The hint uses the placeholder color in every state.
                SetHintTextColor(ColorStateList.ValueOf(new Color((CoreApp ?? CoreMainActivity.CoreApp).ConvertColorRes(ColorsModel.PlaceholderTextColor))));
            }
        }
    }
}
