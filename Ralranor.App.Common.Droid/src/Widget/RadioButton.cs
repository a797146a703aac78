/*
 * Extends the core radio button so that its label color and its button tint come from a colors
 * model. The model's entries are color resources that CoreApp.ConvertColorRes turns into color
 * ints. Assigning ColorsModel recolors the view at once, so CoreApp must be set before that
 * assignment. The constructors apply nothing, and the view keeps its inflated look until
 * ColorsModel is assigned.
 */
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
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
    public class RadioButton : Ralranor.App.Core.Droid.Widget.RadioButton, ICoreAppView
    {
        public ICoreApp CoreApp { get; set; }

        /// <summary>
        /// Starts at the shared DEFAULT model, so the getter returns a model even before any
        /// assignment.
        /// </summary>
        private RadioButtonElementColorsModel _colorsModel = RadioButtonElementColorsModel.DEFAULT;

        protected RadioButton(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public RadioButton(Context context) : base(context)
        {
        }

        public RadioButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public RadioButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public RadioButtonElementColorsModel ColorsModel
        {
            get { return _colorsModel; }
            set
            {
                // A null value keeps the current model but still reapplies it, so assigning null
                // only refreshes the colors.
                if (value != null)
                    _colorsModel = value;
                ApplyColors();
            }
        }

        private void ApplyColors()
        {
            SetTextColor(new Color(CoreApp.ConvertColorRes(_colorsModel.TextColor)));
            
            // ColorStateList picks the first state set that matches. The minus sign means the
            // state is absent, so an unchecked button gets CircleColor and a checked one gets
            // CircleCheckedColor.
            var colorStateList = new ColorStateList
                (
                    new int[][]{
                        new int[]{ -Android.Resource.Attribute.StateChecked },
                        new int[]{ Android.Resource.Attribute.StateChecked }
                    },
                    new int[]
                    {
                        new Color(CoreApp.ConvertColorRes(_colorsModel.CircleColor)),
                        new Color(CoreApp.ConvertColorRes(_colorsModel.CircleCheckedColor))
                    }
                );
            // SrcIn paints the tint color over the opaque pixels of the button drawable, replacing
            // the drawable's own colors.
            SupportButtonTintMode = PorterDuff.Mode.SrcIn;
            SupportButtonTintList = colorStateList;
        }
    }
}
