// Stand-in for AndroidX AppCompat's AndroidX.AppCompat.Widget.Toolbar (Android host; see README "Stand-ins").
using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace AndroidX.AppCompat.Widget {
	/// <summary>Keeps its title, colours and navigation listeners.</summary>
	[Register ("androidx/appcompat/widget/Toolbar", DoNotGenerateAcw = true)]
	public class Toolbar : ViewGroup {
		protected Toolbar (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		public Toolbar (Context context) : base (context) {}
		public Toolbar (Context context, IAttributeSet attrs) : base (context, attrs) {}
		public Toolbar (Context context, IAttributeSet attrs, int defStyleAttr) : base (context, attrs, defStyleAttr) {}

		public virtual string Title { get; set; }

		public virtual int TitleTextColor { get; private set; }

		public virtual int BackgroundColor { get; private set; }

		/// <summary>
		/// Nothing raises this event here, unlike AndroidX, whose Toolbar raises it when the
		/// navigation button is tapped.
		/// </summary>
		public event EventHandler<NavigationClickEventArgs> NavigationClick;

		public virtual void SetTitleTextColor (int color) => TitleTextColor = color;

		/// <summary>
		/// Only records the colour, unlike Android, which makes it the view's background.
		/// </summary>
		public virtual void SetBackgroundColor (Color color) => BackgroundColor = color;

		[Register ("androidx/appcompat/widget/Toolbar$LayoutParams", DoNotGenerateAcw = true)]
		public new class LayoutParams : ViewGroup.MarginLayoutParams {
			public LayoutParams (int width, int height) : base (width, height) {}
		}

		public class NavigationClickEventArgs : EventArgs {
			public NavigationClickEventArgs (View view) { View = view; }

			public View View { get; }
		}
	}
}
