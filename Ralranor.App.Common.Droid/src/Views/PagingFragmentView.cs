/*
 * Holds the paging pieces shared with PagingActivityView, plus the fragment version of the paging
 * view. PageChangeCallback copies each selected page position into the view model's
 * CurrentTabIndex. TabConfigurationStrategy leaves the tabs unconfigured for TabLayoutMediator.
 * PagingFragmentView builds its TabPageAdapter on the child fragment manager and its own
 * lifecycle, so the page fragments live inside this fragment, and it clears the adapter's pages
 * when its view is destroyed. Otherwise it follows the same set-up and update steps as the
 * activity.
 */
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using AndroidX.Lifecycle;
using AndroidX.RecyclerView.Widget;
using AndroidX.ViewPager2.Widget;
using Google.Android.Material.Tabs;
using System;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Core.Droid.Adapter;
using Ralranor.App.Core.Droid.Architecture;
using static AndroidX.ViewPager2.Widget.ViewPager2;
using SupportFragmentManager = AndroidX.Fragment.App.FragmentManager;
using Ralranor.App.Core.Contracts;
using Android.Graphics.Drawables;

namespace Ralranor.App.Common.Droid.Views
{
    /// <summary>
    /// Registered on a pager so that every page it reports as selected becomes the view model's
    /// CurrentTabIndex.
    /// </summary>
    public class PageChangeCallback : OnPageChangeCallback
    {
        private IPagingViewModel _viewModel;

        public PageChangeCallback(IPagingViewModel viewModel)
        {
            this._viewModel = viewModel;
        }


        public override void OnPageSelected(int position)
        {
            base.OnPageSelected(position);
            _viewModel.CurrentTabIndex = position;
        }
    }
    /// <summary>
    /// Sets no text or icon, leaving each tab as TabLayoutMediator created it.
    /// </summary>
    public class TabConfigurationStrategy : Java.Lang.Object, TabLayoutMediator.ITabConfigurationStrategy
    {
        public void OnConfigureTab(TabLayout.Tab p0, int p1)
        {
        }
    }

    public abstract class PagingFragmentView : ViewModelFragmentBase<IPagingViewModel>
    {
        private TabLayout _tabLayout;
        private TabPageAdapter _tabPageAdapter;
        private ViewPager2 _viewPager;

        public PagingFragmentView(IPagingViewModel viewModel) : base(viewModel)
        {
        }

        /// <summary>
        /// Needed because the framework re-creates fragments through a parameterless constructor.
        /// </summary>
        public PagingFragmentView()
        {

        }
        /// <summary>
        /// Clears the adapter's pages together with the view, before the base teardown runs.
        /// </summary>
        public override void OnDestroyView()
        {
            _tabPageAdapter.ClearPages();
            base.OnDestroyView();
        }

        protected override void OnInitializeView()
        {
            // ChildFragmentManager and the fragment's own Lifecycle tie the page fragments to this
            // fragment rather than to the hosting activity.
            _tabPageAdapter = new TabPageAdapter(CoreApp, ViewModel.Tabs, ChildFragmentManager, this.Lifecycle);
            _tabLayout = GetView<TabLayout>(Resource.Id.PagingTabLayout);
            _viewPager = GetView<ViewPager2>(Resource.Id.PagingViewPager);
            _viewPager.UserInputEnabled = true;
            _viewPager.OffscreenPageLimit = 2;
            _viewPager.Adapter = _tabPageAdapter;


            if (_tabLayout != null)
            {
                TabLayoutMediator tabLayoutMediator = new TabLayoutMediator(_tabLayout, _viewPager, new TabConfigurationStrategy());
                tabLayoutMediator.Attach();
            }

            // Resets to the first tab on every initialisation, then registers the callback that
            // reports later page changes.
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
                    // Off the UI thread, the refresh is run on the UI thread and the caller blocks
                    // until it finishes. If there is no invoker service, the refresh runs
                    // directly.
                    IUIThreadInvoker uiThreadInvoker = CoreApp.GetService<IUIThreadInvoker>();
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
                // Relies on the pager created in OnInitializeView.
                _viewPager.CurrentItem = ViewModel.CurrentTabIndex;
            }
        }
    }
}
