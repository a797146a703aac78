/*
 * Tints a switch's thumb and track from a SwitchColorsModel, converting each color resource
 * through CoreApp. Both tint lists are built from the same three state rules and colors, so the
 * thumb and track always show the same color for a given state. Assigning ColorsModel is the only
 * trigger: the constructors leave the inflated tint untouched, and CoreApp must be set before the
 * first assignment.
 */
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Util;
using Ralranor.App.Common.Models;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Droid;
using Ralranor.App.Core.Droid.Contracts;
using Ralranor.App.Core.Droid.Widget;
using System;

namespace Ralranor.App.Common.Droid.Widget
{
    public class Switch : Core.Droid.Widget.Switch, ICoreAppView
    {
        public ICoreApp CoreApp { get; set; }

        /// <summary>
        /// DEFAULT keeps the getter non-null until a model is assigned.
        /// </summary>
        private SwitchColorsModel _colorsModel = SwitchColorsModel.DEFAULT;

        protected Switch(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public Switch(Context context) : base(context)
        {
        }

        public Switch(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public Switch(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public Switch(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }


        public SwitchColorsModel ColorsModel 
        {
            get { return this._colorsModel; }
            set 
            { 
                _colorsModel = value;
                ApplyColors();
            }
        }

        private void ApplyColors()
        {
            // Rules are checked in order and the first match wins. A disabled switch gets
            // SwitchTintColor whatever its checked state, and an enabled checked switch gets
            // SwitchTintOnColor. The empty state set is the catch-all for enabled and unchecked,
            // which again gets SwitchTintColor. For example, a checked but disabled switch matches
            // the first rule and shows SwitchTintColor.
            var thumbColors = new ColorStateList(
                new int[][] {new int[] { -Android.Resource.Attribute.StateEnabled },
                            new int[] {Android.Resource.Attribute.StateChecked},
                            new int[0]},
                new int[]{CoreApp.ConvertColorRes(_colorsModel.SwitchTintColor),
                            CoreApp.ConvertColorRes(_colorsModel.SwitchTintOnColor),
                            CoreApp.ConvertColorRes(_colorsModel.SwitchTintColor)});

            var trackColors = new ColorStateList(
            new int[][] {new int[] { -Android.Resource.Attribute.StateEnabled },
                            new int[] {Android.Resource.Attribute.StateChecked},
                            new int[0]},
            new int[]{CoreApp.ConvertColorRes(_colorsModel.SwitchTintColor),
                            CoreApp.ConvertColorRes(_colorsModel.SwitchTintOnColor),
                            CoreApp.ConvertColorRes(_colorsModel.SwitchTintColor) });

            ThumbTintList = thumbColors;
            TrackTintList = trackColors;
        }
    }
}
