/*
 * Gives a radio group a filled, outlined, rounded background whose fill and border colors come
 * from a colors model converted through CoreApp. Assigning ColorsModel rebuilds the background
 * right away, so CoreApp must be set before that. The constructors leave the inflated background
 * untouched.
 */
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using AndroidX.AppCompat.Widget;
using Ralranor.App.Common.Models;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Droid;
using Ralranor.App.Core.Droid.Contracts;
using static Ralranor.App.Core.Droid.Resource;
using Ralranor.App.Core.Droid.Widget;
using System;

namespace Ralranor.App.Common.Droid.Widget
{
    public class RadioGroup : Android.Widget.RadioGroup, ICoreAppView
    {
        public ICoreApp CoreApp { get; set; }

        private RadioButtonItemColorsModel _colorsModel = RadioButtonItemColorsModel.DEFAULT;

        protected RadioGroup(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public RadioGroup(Context context) : base(context)
        {
        }

        public RadioGroup(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public RadioButtonItemColorsModel ColorsModel
        {
            get { return _colorsModel; }
            set 
            { 
                _colorsModel = value;
                ApplyColors();
            }
        }

        private void ApplyColors()
        {
            var frameColor = CoreApp.ConvertColorRes(_colorsModel.FrameColor);
            var frameBorderColor = CoreApp.ConvertColorRes(_colorsModel.FrameBorderColor);

            // A new GradientDrawable is built on each assignment and replaces any existing
            // background. It has a solid FrameColor fill, a stroke of width ToDiP(1) in
            // FrameBorderColor, and corners rounded by ToDiP(5).
            var shape = new GradientDrawable();
            shape.SetColor(new Color(frameColor));
            shape.SetStroke(AndroidExtensions.ToDiP(1), new Color(frameBorderColor));
            shape.SetCornerRadius(AndroidExtensions.ToDiP(5));
            Background = shape;
        }
    }
}
