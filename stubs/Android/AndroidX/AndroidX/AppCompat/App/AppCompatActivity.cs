// Stand-in for AndroidX AppCompat's AndroidX.AppCompat.App.AppCompatActivity (Android host; see README "Stand-ins").
using Android.Runtime;

namespace AndroidX.AppCompat.App {
	[Register ("androidx/appcompat/app/AppCompatActivity", DoNotGenerateAcw = true)]
	public class AppCompatActivity : AndroidX.Fragment.App.FragmentActivity {
		/// <summary>The toolbar set as the action bar, wrapped as the support action bar.</summary>
		public virtual ActionBar SupportActionBar { get; private set; }

		public virtual void SetSupportActionBar (AndroidX.AppCompat.Widget.Toolbar toolbar) =>
			SupportActionBar = toolbar != null ? new ActionBar (toolbar) : null;
	}

	/// <summary>The support action bar over a toolbar: its title is the toolbar's.</summary>
	[Register ("androidx/appcompat/app/ActionBar", DoNotGenerateAcw = true)]
	public class ActionBar : Java.Lang.Object {
		readonly AndroidX.AppCompat.Widget.Toolbar toolbar;

		internal ActionBar (AndroidX.AppCompat.Widget.Toolbar toolbar) { this.toolbar = toolbar; }

		public virtual string Title { get => toolbar.Title; set => toolbar.Title = value; }

		public virtual bool DisplayHomeAsUpEnabled { get; private set; }

		public virtual int HomeAsUpIndicator { get; private set; }

		public virtual void SetDisplayHomeAsUpEnabled (bool showHomeAsUp) => DisplayHomeAsUpEnabled = showHomeAsUp;

		public virtual void SetHomeAsUpIndicator (int resId) => HomeAsUpIndicator = resId;
	}
}
