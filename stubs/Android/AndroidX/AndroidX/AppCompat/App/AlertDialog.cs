// Stand-in for AndroidX AppCompat's AndroidX.AppCompat.App.AlertDialog and its Builder (Android host; see README "Stand-ins").
using System;
using Android.Content;
using Android.Runtime;
using Android.Views;

namespace AndroidX.AppCompat.App {
	/// <summary>An alert dialog as the builder made it: custom title, message and up to three buttons.</summary>
	[Register ("androidx/appcompat/app/AlertDialog", DoNotGenerateAcw = true)]
	public class AlertDialog : Android.App.AlertDialog {
		protected internal AlertDialog (Context context) : base (context) {}

		public View CustomTitle { get; private set; }

		public string Message { get; private set; }

		[Register ("androidx/appcompat/app/AlertDialog$Builder", DoNotGenerateAcw = true)]
		public class Builder : Java.Lang.Object {
			readonly AlertDialog dialog;

			public Builder (Context context) { dialog = new AlertDialog (context); }

			public virtual Builder SetCustomTitle (View customTitleView) { dialog.CustomTitle = customTitleView; return this; }

			public virtual Builder SetMessage (string message) { dialog.Message = message; return this; }

			public virtual Builder SetOnCancelListener (IDialogInterfaceOnCancelListener onCancelListener) { dialog.SetOnCancelListener (onCancelListener); return this; }

			public virtual Builder SetPositiveButton (string text, EventHandler<DialogClickEventArgs> handler) => Button (DialogButtonType.Positive, text, handler);

			public virtual Builder SetNegativeButton (string text, EventHandler<DialogClickEventArgs> handler) => Button (DialogButtonType.Negative, text, handler);

			public virtual Builder SetNeutralButton (string text, EventHandler<DialogClickEventArgs> handler) => Button (DialogButtonType.Neutral, text, handler);

			/// <summary>
			/// Returns the single dialog made in the constructor, so repeated calls give the same
			/// instance; AndroidX's Create builds a new dialog on each call.
			/// </summary>
			public virtual AlertDialog Create () => dialog;

			Builder Button (DialogButtonType which, string text, EventHandler<DialogClickEventArgs> handler)
			{
				dialog.SetButton ((int) which, new Java.Lang.String (text), handler);
				return this;
			}
		}
	}
}
