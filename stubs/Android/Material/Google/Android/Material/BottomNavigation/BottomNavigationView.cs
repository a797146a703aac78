// Stand-in for Material Components' Google.Android.Material.BottomNavigation.BottomNavigationView and Google.Android.Material.Navigation.NavigationBarView (Android host; see README "Stand-ins").
using Android.Content;
using Android.Content.Res;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Google.Android.Material.Navigation;

namespace Google.Android.Material.Navigation {
	/// <summary>
	/// A bar of menu items: it keeps its menu, colours and listener; selecting an item checks it and
	/// tells the listener, as a tap on it would.
	/// </summary>
	[Register ("com/google/android/material/navigation/NavigationBarView", DoNotGenerateAcw = true)]
	public abstract class NavigationBarView : FrameLayout {
		IOnItemSelectedListener listener;

		protected NavigationBarView (Context context) : base (context) {}
		protected NavigationBarView (Context context, IAttributeSet attrs) : base (context, attrs) {}

		public virtual IMenu Menu { get; } = new Menu ();

		/// <summary>
		/// Here the tint and text colours are only stored; in Material, setting them recolours the
		/// items' icons and labels.
		/// </summary>
		public virtual ColorStateList ItemIconTintList { get; set; }

		public virtual ColorStateList ItemTextColor { get; set; }

		public virtual int SelectedItemId {
			get {
				for (var i = 0; i < Menu.Size (); i++)
					if (Menu.GetItem (i).IsChecked)
						return Menu.GetItem (i).ItemId;
				return View.NoId;
			}
			set {
				var item = Menu.FindItem (value);
				if (item != null && listener?.OnNavigationItemSelected (item) != false)
					item.SetChecked (true);
			}
		}

		public virtual void SetOnItemSelectedListener (IOnItemSelectedListener listener) => this.listener = listener;

		[Register ("com/google/android/material/navigation/NavigationBarView$OnItemSelectedListener", "", "Google.Android.Material.Navigation.NavigationBarView/IOnItemSelectedListenerInvoker")]
		public interface IOnItemSelectedListener : IJavaObject {
			bool OnNavigationItemSelected (IMenuItem item);
		}
	}
}

namespace Google.Android.Material.BottomNavigation {
	[Register ("com/google/android/material/bottomnavigation/BottomNavigationView", DoNotGenerateAcw = true)]
	public class BottomNavigationView : NavigationBarView {
		public BottomNavigationView (Context context) : base (context) {}
		public BottomNavigationView (Context context, IAttributeSet attrs) : base (context, attrs) {}
	}
}
