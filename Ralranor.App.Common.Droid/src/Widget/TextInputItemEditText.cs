/*
 * Styles a text field built for a menu input item, resolving its models the same way
 * TextInputEditText does. Unlike that field, it also sets a selection highlight color and replaces
 * the background only when a color is set. Models come either lazily, from CoreApp,
 * CoreMainActivity.CoreApp or DEFAULT, or from a StyledTextInputMenuItem handed to InitInputItem.
 * InitInputItem assigns both models, so the colors are reapplied twice. BackgroundLayer is a
 * static helper that turns two color ints and a style model into an inset, outlined shape, and
 * TextInputEditText uses it as well.
 */
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Text;
using Android.Util;
using AndroidX.Fragment.App;
using Google.Android.Material.TextField;
using Ralranor.App.Core.Droid;
using Ralranor.App.Core.Menus;
using System;
using Ralranor.App.Core.Droid.Architecture;
using Ralranor.App.Core.Droid.Widget;
using Ralranor.App.Common.Models;
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Core.Architecture;

namespace Ralranor.App.Common.Droid.Widget
{
    public class TextInputItemEditText : Core.Droid.Widget.TextInputItemEditText
    {
        private TextInputStyleModel _styleModel;
        private SimpleTextInputColorsModel _colorsModel;

        public TextInputItemEditText(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            ApplyColors();
        }

        public TextInputItemEditText(Context context) : base(context)
        {
            ApplyColors();
        }

        public TextInputItemEditText(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            ApplyColors();
        }

        public TextInputItemEditText(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            ApplyColors();
        }

        public TextInputStyleModel StyleModel
        {
            // Uses the same lazy chain as the colors model, and the cached value is what
            // BackgroundLayer receives.
            get { return _styleModel ??= CoreApp?.GetService<TextInputStyleModel>() ??
                        CoreMainActivity.CoreApp.GetService<TextInputStyleModel>() ??
                        TextInputStyleModel.DEFAULT; }
            set
            {
                _styleModel = value;
                ApplyColors();

                // Adds the no-suggestions flag on top of the current InputType bits. Nothing here
                // removes it again.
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
                var backgroundColor = (CoreApp ?? CoreMainActivity.CoreApp).ConvertColorRes(ColorsModel.TextFieldBackgroundColor);
                var borderColor = (CoreApp ?? CoreMainActivity.CoreApp).ConvertColorRes(ColorsModel.TextFieldBorderColor);
                // When both colors convert to 0 the existing background is kept, so a model with
                // no background or border color leaves the inflated background in place. A nonzero
                // border color alone still builds a shape, with a fill of 0.
                if (backgroundColor != 0 || borderColor != 0)
                    Background = BackgroundLayer(backgroundColor, borderColor, StyleModel);

                var highlightedBackgroundColor = (CoreApp ?? CoreMainActivity.CoreApp).ConvertColorRes(ColorsModel.TextFieldHighlightedBackgroundColor);
                var textColor = (CoreApp ?? CoreMainActivity.CoreApp).ConvertColorRes(ColorsModel.TextFieldTextColor);
                var placeholderTextColor = (CoreApp ?? CoreMainActivity.CoreApp).ConvertColorRes(ColorsModel.PlaceholderTextColor);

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

                // SetHighlightColor sets the color drawn behind selected text, taken here from
                // TextFieldHighlightedBackgroundColor.
                SetHighlightColor(new Color(highlightedBackgroundColor));
                SetTextColor(colorStateList);
            }
        }

        /// <summary>
        /// Builds a single-layer LayerDrawable so that the shape can be inset inside the view
        /// bounds. With a null styleModel the result is a plain filled rectangle with no stroke,
        /// rounding or inset.
        /// </summary>
        public static LayerDrawable BackgroundLayer(int backgroundColor, int borderColor, TextInputStyleModel styleModel)
        {
            var shape = new GradientDrawable();
            shape.SetColor(new Color(backgroundColor));
            if (styleModel != null)
            {
                // The stroke is drawn whenever a style is present, and rounding is applied only
                // when IsRounded is true.
                shape.SetStroke(styleModel.BorderWidth.ToDiP(), new Color(borderColor));
                if (styleModel.IsRounded)
                {
                    shape.SetCornerRadius(styleModel.CornerRadius.ToDiP());
                }
            }

            LayerDrawable shapeInsetByDimensions;
            Drawable[] drawables = { shape };
            shapeInsetByDimensions = new LayerDrawable(drawables);

            if (styleModel != null)
            {
                // The horizontal inset applies to left and right, and the vertical inset to top
                // and bottom. A zero value skips ToDiP and passes 0. For example,
                // ContentInsetsHorizontal 8 and ContentInsetsVertical 0 inset the shape by ToDiP
                // of 8 on both sides and not at all vertically.
                shapeInsetByDimensions.SetLayerInset(
                    index: 0,
                    left: styleModel.ContentInsetsHorizontal != 0 ? styleModel.ContentInsetsHorizontal.ToDiP() : 0,
                    top: styleModel.ContentInsetsVertical != 0 ? styleModel.ContentInsetsVertical.ToDiP() : 0,
                    right: styleModel.ContentInsetsHorizontal != 0 ? styleModel.ContentInsetsHorizontal.ToDiP() : 0,
                    bottom: styleModel.ContentInsetsVertical != 0 ? styleModel.ContentInsetsVertical.ToDiP() : 0
                );
            }

            return shapeInsetByDimensions;
        }

        protected override void InitInputItem(TextInputItem inputItem)
        {
            // The base handles the item first, and the styled models are applied afterwards so
            // they override anything the base set. Colors are set before style, so the first
            // ApplyColors still draws with the previous StyleModel and the second redraws with the
            // item's style.
            base.InitInputItem(inputItem);

            if (inputItem is StyledTextInputMenuItem styledInputItem)
            {
                ColorsModel = styledInputItem.Colors;
                StyleModel = styledInputItem.Style;
            }
        }
    }
}
