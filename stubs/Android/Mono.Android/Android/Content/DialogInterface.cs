// Stand-in for Mono.Android's Android.Content.IDialogInterface, its listeners, DialogClickEventArgs and DialogButtonType (Android host; see README "Stand-ins").
using System;
using Android.Runtime;

namespace Android.Content {
	[Register ("android/content/DialogInterface", "", "Android.Content.IDialogInterfaceInvoker")]
	public interface IDialogInterface : IJavaObject {
		void Cancel ();
		void Dismiss ();
	}

	[Register ("android/content/DialogInterface$OnCancelListener", "", "Android.Content.IDialogInterfaceOnCancelListenerInvoker")]
	public interface IDialogInterfaceOnCancelListener : IJavaObject {
		void OnCancel (IDialogInterface dialog);
	}

	[Register ("android/content/DialogInterface$OnDismissListener", "", "Android.Content.IDialogInterfaceOnDismissListenerInvoker")]
	public interface IDialogInterfaceOnDismissListener : IJavaObject {
		void OnDismiss (IDialogInterface dialog);
	}

	[Register ("android/content/DialogInterface$OnShowListener", "", "Android.Content.IDialogInterfaceOnShowListenerInvoker")]
	public interface IDialogInterfaceOnShowListener : IJavaObject {
		void OnShow (IDialogInterface dialog);
	}

	public enum DialogButtonType {
		Negative = -2,
		Neutral = -3,
		Positive = -1,
	}

	public class DialogClickEventArgs : EventArgs {
		public DialogClickEventArgs (int which) { Which = which; }

		public int Which { get; }
	}
}
