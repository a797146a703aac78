// Stand-in for AndroidX Fragment's AndroidX.Fragment.App.Fragment, DialogFragment, FragmentActivity and FragmentManager (Android host; see README "Stand-ins").
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using AndroidX.Lifecycle;

namespace AndroidX.Fragment.App {
	/// <summary>
	/// A fragment keeps its host activity, its view and its lifecycle. The stand-in's FragmentManager
	/// plays Android's part when a fragment is added: it is created and asked for its view.
	/// </summary>
	[Register ("androidx/fragment/app/Fragment", DoNotGenerateAcw = true)]
	public class Fragment : Java.Lang.Object, ILifecycleOwner {
		FragmentManager childFragmentManager;

		public Fragment () {}

		public virtual FragmentActivity Activity { get; internal set; }

		public virtual Context Context => Activity;

		public virtual View View { get; private set; }

		public virtual AndroidX.Lifecycle.Lifecycle Lifecycle { get; } = new LifecycleRegistry ();

		public virtual FragmentManager ChildFragmentManager => childFragmentManager ??= new FragmentManager (Activity);

		public virtual LayoutInflater LayoutInflater => new LayoutInflater (Activity);

		public virtual void OnCreate (Bundle savedInstanceState) {}

		public virtual View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;

		public virtual void OnViewCreated (View view, Bundle savedInstanceState) {}

		public virtual void OnDestroyView () {}

		public virtual void OnDestroy () {}

		public virtual void OnSaveInstanceState (Bundle outState) {}

		/// <summary>Android's part in adding a fragment to its activity.</summary>
		internal void Create (FragmentActivity activity, ViewGroup container)
		{
			Activity = activity;
			OnCreate (null);
			View = OnCreateView (LayoutInflater, container, null);
			if (View != null) {
				container?.AddView (View);
				OnViewCreated (View, null);
			}
		}

		internal void Destroy (ViewGroup container)
		{
			if (View != null) {
				OnDestroyView ();
				container?.RemoveView (View);
				View = null;
			}
			OnDestroy ();
		}
	}

	/// <summary>A fragment that shows a dialog; the dialog's cancel and dismissal come back to it.</summary>
	[Register ("androidx/fragment/app/DialogFragment", DoNotGenerateAcw = true)]
	public class DialogFragment : Fragment, IDialogInterfaceOnCancelListener, IDialogInterfaceOnDismissListener {
		public virtual Dialog Dialog { get; private set; }

		public virtual bool ShowsDialog { get; set; } = true;

		public virtual Dialog OnCreateDialog (Bundle savedInstanceState) => new Dialog (Activity);

		public virtual void OnCancel (IDialogInterface dialog) {}

		public virtual void OnDismiss (IDialogInterface dialog) {}

		public virtual void Show (FragmentManager manager, string tag)
		{
			manager.Add (this, null);
			if (!ShowsDialog)
				return;
			Dialog = OnCreateDialog (null);
			Dialog.SetOnCancelListener (this);
			Dialog.SetOnDismissListener (this);
			Dialog.Show ();
		}

		public virtual void DismissAllowingStateLoss () => Dialog?.Dismiss ();
	}

	/// <summary>The fragments of one activity, in the order they were added.</summary>
	[Register ("androidx/fragment/app/FragmentManager", DoNotGenerateAcw = true)]
	public class FragmentManager : Java.Lang.Object {
		readonly FragmentActivity host;
		readonly List<Fragment> fragments = new List<Fragment> ();

		internal FragmentManager (FragmentActivity host) { this.host = host; }

		public virtual IList<Fragment> Fragments => fragments.AsReadOnly ();

		internal void Add (Fragment fragment, ViewGroup container)
		{
			fragments.Add (fragment);
			fragment.Create (host, container);
		}

		internal void Remove (Fragment fragment, ViewGroup container)
		{
			if (fragments.Remove (fragment))
				fragment.Destroy (container);
		}
	}

	[Register ("androidx/fragment/app/FragmentActivity", DoNotGenerateAcw = true)]
	public class FragmentActivity : AndroidX.Activity.ComponentActivity, ILifecycleOwner {
		FragmentManager supportFragmentManager;

		public virtual FragmentManager SupportFragmentManager => supportFragmentManager ??= new FragmentManager (this);

		public virtual AndroidX.Lifecycle.Lifecycle Lifecycle { get; } = new LifecycleRegistry ();
	}
}
