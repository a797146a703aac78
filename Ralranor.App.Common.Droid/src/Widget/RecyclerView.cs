/*
 * Lets the recycler view draw the same framed background as the radio group: a filled, outlined,
 * rounded GradientDrawable whose colors come from a RadioButtonItemColorsModel. The colors are
 * converted through the CoreApp member the view inherits. Each ColorsModel assignment rebuilds and
 * replaces the background, and the constructors apply nothing.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Common.Models;
using Ralranor.App.Core.Droid;
using Ralranor.App.Core.Menus;
using System;

namespace Ralranor.App.Common.Droid.Widget
{
    public class RecyclerView : Core.Droid.Widget.RecyclerView
    {
		#region Fields

		/// <summary>
		/// Starts at DEFAULT, so the getter returns a model before any assignment. ApplyColors runs
		/// only from the setter.
		/// </summary>
		private RadioButtonItemColorsModel _colorsModel = RadioButtonItemColorsModel.DEFAULT;

		#endregion

		#region Construct
		public RecyclerView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public RecyclerView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
        }

        public RecyclerView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public RecyclerView(Context context) : base(context)
        {
        }

        #endregion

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

            // The stroke width ToDiP(1) and corner radius ToDiP(5) match RadioGroup, so a list and
            // a group placed together share one frame style.
            var shape = new GradientDrawable();
            shape.SetColor(new Color(frameColor));
            shape.SetStroke(AndroidExtensions.ToDiP(1), new Color(frameBorderColor));
            shape.SetCornerRadius(AndroidExtensions.ToDiP(5));
            Background = shape;
        }
    }
}
