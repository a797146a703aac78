// Stand-in for AndroidX ViewPager2's AndroidX.ViewPager2.Adapter.FragmentStateAdapter (Android host; see README "Stand-ins").
using Android.Runtime;
using Android.Views;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;

namespace AndroidX.ViewPager2.Adapter {
	/// <summary>A pager adapter whose pages are fragments, kept by the fragment manager it was given.</summary>
	[Register ("androidx/viewpager2/adapter/FragmentStateAdapter", DoNotGenerateAcw = true)]
	public abstract class FragmentStateAdapter : RecyclerView.Widget.RecyclerView.Adapter {
		protected FragmentStateAdapter (FragmentManager fragmentManager, AndroidX.Lifecycle.Lifecycle lifecycle)
		{
			FragmentManager = fragmentManager;
			Lifecycle = lifecycle;
		}

		internal FragmentManager FragmentManager { get; }

		internal AndroidX.Lifecycle.Lifecycle Lifecycle { get; }

		public abstract AndroidX.Fragment.App.Fragment CreateFragment (int position);

		public override void OnBindViewHolder (RecyclerView.Widget.RecyclerView.ViewHolder holder, int position) {}

		public override RecyclerView.Widget.RecyclerView.ViewHolder OnCreateViewHolder (ViewGroup parent, int viewType) => null;
	}
}
