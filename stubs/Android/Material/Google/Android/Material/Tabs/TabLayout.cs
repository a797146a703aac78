// Stand-in for Material Components' Google.Android.Material.Tabs.TabLayout and TabLayoutMediator (Android host; see README "Stand-ins").
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using AndroidX.ViewPager2.Widget;

namespace Google.Android.Material.Tabs {
	/// <summary>A strip of tabs, in the order added.</summary>
	[Register ("com/google/android/material/tabs/TabLayout", DoNotGenerateAcw = true)]
	public class TabLayout : FrameLayout {
		readonly List<Tab> tabs = new List<Tab> ();

		public TabLayout (Context context) : base (context) {}
		public TabLayout (Context context, IAttributeSet attrs) : base (context, attrs) {}

		public virtual int TabCount => tabs.Count;

		public virtual Tab GetTabAt (int index) => index >= 0 && index < tabs.Count ? tabs [index] : null;

		internal void RemoveAllTabs () => tabs.Clear ();

		internal void AddTab (Tab tab) => tabs.Add (tab);

		[Register ("com/google/android/material/tabs/TabLayout$Tab", DoNotGenerateAcw = true)]
		public class Tab : Java.Lang.Object {}
	}

	/// <summary>Makes the tab strip one tab for each page of the pager's adapter, each configured by the strategy.</summary>
	[Register ("com/google/android/material/tabs/TabLayoutMediator", DoNotGenerateAcw = true)]
	public sealed class TabLayoutMediator : Java.Lang.Object {
		readonly TabLayout tabLayout;
		readonly ViewPager2 viewPager;
		readonly ITabConfigurationStrategy strategy;

		public TabLayoutMediator (TabLayout tabLayout, ViewPager2 viewPager, ITabConfigurationStrategy tabConfigurationStrategy)
		{
			this.tabLayout = tabLayout;
			this.viewPager = viewPager;
			strategy = tabConfigurationStrategy;
		}

		/// <summary>
		/// A pager without an adapter gives no tabs here, where the library throws; tabs are built
		/// once and not rebuilt when the adapter's data changes, and a second Attach is not
		/// refused.
		/// </summary>
		public void Attach ()
		{
			tabLayout.RemoveAllTabs ();
			var count = viewPager.Adapter?.ItemCount ?? 0;
			for (var i = 0; i < count; i++) {
				var tab = new TabLayout.Tab ();
				strategy.OnConfigureTab (tab, i);
				tabLayout.AddTab (tab);
			}
		}

		[Register ("com/google/android/material/tabs/TabLayoutMediator$TabConfigurationStrategy", "", "Google.Android.Material.Tabs.TabLayoutMediator/ITabConfigurationStrategyInvoker")]
		public interface ITabConfigurationStrategy : IJavaObject {
			void OnConfigureTab (TabLayout.Tab tab, int position);
		}
	}
}
