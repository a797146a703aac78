// Stand-in for Mono.Android's Android.Views.IMenu and IMenuItem, with the plain menu the Material navigation views hold (Android host; see README "Stand-ins").
using System.Collections.Generic;
using Android.Graphics.Drawables;
using Android.Runtime;

namespace Android.Views {
	[Register ("android/view/Menu", "", "Android.Views.IMenuInvoker")]
	public interface IMenu : IJavaObject {
		IMenuItem Add (int groupId, int itemId, int order, string title);
		IMenuItem FindItem (int id);
		IMenuItem GetItem (int index);
		int Size ();
	}

	[Register ("android/view/MenuItem", "", "Android.Views.IMenuItemInvoker")]
	public interface IMenuItem : IJavaObject {
		int ItemId { get; }
		bool IsChecked { get; }
		string TitleFormatted { get; }
		Drawable Icon { get; }
		IMenuItem SetChecked (bool @checked);
		IMenuItem SetIcon (Drawable icon);
		IMenuItem SetTitle (string title);
	}

	/// <summary>A menu's items in the order added; one item at a time is checked.</summary>
	sealed class Menu : Java.Lang.Object, IMenu {
		readonly List<Item> items = new List<Item> ();

		/// <summary>
		/// The group and order are ignored here, so items stay in the order added; on Android items
		/// are sorted by their order value.
		/// </summary>
		public IMenuItem Add (int groupId, int itemId, int order, string title)
		{
			var item = new Item (this, itemId, title);
			items.Add (item);
			return item;
		}

		public IMenuItem FindItem (int id) => items.Find (i => i.ItemId == id);

		public IMenuItem GetItem (int index) => items [index];

		public int Size () => items.Count;

		/// <summary>
		/// Unchecks every other item in the menu, whatever its group; on Android setting one item
		/// checked unchecks the others only inside an exclusive checkable group.
		/// </summary>
		void Check (Item item)
		{
			foreach (var other in items)
				other.Checked = other == item;
		}

		sealed class Item : Java.Lang.Object, IMenuItem {
			readonly Menu menu;

			public Item (Menu menu, int itemId, string title)
			{
				this.menu = menu;
				ItemId = itemId;
				TitleFormatted = title;
			}

			public int ItemId { get; }

			public bool IsChecked => Checked;

			internal bool Checked { get; set; }

			public string TitleFormatted { get; private set; }

			public Drawable Icon { get; private set; }

			public IMenuItem SetChecked (bool @checked)
			{
				if (@checked)
					menu.Check (this);
				else
					Checked = false;
				return this;
			}

			public IMenuItem SetIcon (Drawable icon)
			{
				Icon = icon;
				return this;
			}

			public IMenuItem SetTitle (string title)
			{
				TitleFormatted = title;
				return this;
			}
		}
	}
}
