/*
 * Base activity that shows the view model's tabs as pages of a ViewPager2, with an optional
 * TabLayout linked to it. The pager and the view model keep the selected index in step both ways:
 * a page selection writes CurrentTabIndex through PageChangeCallback, and a CurrentTabIndex change
 * moves the pager. A Tabs change refreshes the adapter on the UI thread. Dismissal clears the
 * adapter's pages before the base class closes the activity.
 */
using Android.Content.PM;
using Android.OS;
using Android.Views;
using AndroidX.Core.App;
using AndroidX.Lifecycle;
using AndroidX.RecyclerView.Widget;
using AndroidX.ViewPager2.Widget;
using Google.Android.Material.Tabs;
using System;
using System.Threading.Tasks;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Core.Droid.Adapter;
using Ralranor.App.Core.Droid.Architecture;
using SupportFragmentManager = AndroidX.Fragment.App.FragmentManager;
using Ralranor.App.Core.Contracts;
using Android.Graphics.Drawables;
using Android.Graphics;

namespace Ralranor.App.Common.Droid.Views
{
    public abstract class PagingActivityView : ViewModelActivityBase<IPagingViewModel>
    {
        private TabLayout _tabLayout;
        private TabPageAdapter _tabPageAdapter;
        private ViewPager2 _viewPager;

        protected override int LayoutId => GetLayoutId();

        public override async Task DismissView(bool triggeredByDismissAllViews = false)
        {
            _tabPageAdapter.ClearPages();
            await base.DismissView(triggeredByDismissAllViews);
        }

        protected override void OnInitializeView()
        {
            _tabPageAdapter = new TabPageAdapter(CoreApp, ViewModel.Tabs, SupportFragmentManager, Lifecycle);
            _tabLayout = FindViewById<TabLayout>(Resource.Id.PagingTabLayout);
            _viewPager = GetView<ViewPager2>(Resource.Id.PagingViewPager);
            _viewPager.UserInputEnabled = true;
            // Keeps up to two pages on each side of the current one alive, so neighbouring tabs
            // are not rebuilt when the user swipes to them.
            _viewPager.OffscreenPageLimit = 2;
            _viewPager.Adapter = _tabPageAdapter;


            // The tab strip is optional; without it the pages can still be changed by swiping.
            if (_tabLayout != null)
            {
                TabLayoutMediator tabLayoutMediator = new TabLayoutMediator(_tabLayout, _viewPager, new TabConfigurationStrategy());
                tabLayoutMediator.Attach();
            }

            // Resets to the first tab every time the view is initialised. The callback that writes
            // later selections back to the view model is registered after that.
            ViewModel.CurrentTabIndex = 0;
            _viewPager.CurrentItem = ViewModel.CurrentTabIndex;
            _viewPager.RegisterOnPageChangeCallback(new PageChangeCallback(viewModel: this.ViewModel));
        }

        protected override void OnViewModelUpdate(string propertyChanged)
        {
            if (propertyChanged == nameof(ViewModel.Tabs))
            {
                if (_viewPager?.Adapter != null)
                {
                    IUIThreadInvoker uiThreadInvoker = CoreApp.GetService<IUIThreadInvoker>();
                    // Off the UI thread, the refresh is run on the UI thread and the caller blocks
                    // until it finishes. If there is no invoker service, the refresh runs
                    // directly.
                    if (uiThreadInvoker != null && uiThreadInvoker.IsUIThread == false)
                    {
                        uiThreadInvoker.RunOnUIThreadBlocking(_viewPager.Adapter.NotifyDataSetChanged);
                    }
                    else
                    {
                        _viewPager.Adapter.NotifyDataSetChanged();
                    }
                }
            }

            if (propertyChanged == nameof(ViewModel.CurrentTabIndex))
            {
                // The pager stays null until OnInitializeView has run.
                if (_viewPager != null)
                {
                    _viewPager.CurrentItem = ViewModel.CurrentTabIndex;
                }
            }
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
        }
    }
}
