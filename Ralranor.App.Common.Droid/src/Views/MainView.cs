using System.Linq;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using AndroidX.ViewPager2.Widget;
using Google.Android.Material.BottomNavigation;
using Google.Android.Material.Navigation;
using Ralranor.App.Common.Theme;
using Ralranor.App.Common.Utilities;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Common.ViewModels.TabViewModel;
using Ralranor.App.Common.Wallet;
using Ralranor.App.Core.Droid;
using Ralranor.App.Core.Droid.Adapter;
using Ralranor.App.Core.Droid.Architecture;

namespace Ralranor.App.Common.Droid.Views
{
    /// <summary>
    /// View for Main
    /// </summary>
    [Activity(ConfigurationChanges = ConfigChanges.UiMode)]
    public class MainView : ViewModelActivityBase<IMainViewModel>, NavigationBarView.IOnItemSelectedListener
    {
        #region Variables

        /// <summary>
        /// Reference to the bottom navigation to set current tab
        /// </summary>
        protected BottomNavigationView _bottomNavigationView;

        /// <summary>
        /// Adapter to bind tabs as pages
        /// </summary>
        protected TabPageAdapter _tabPageAdapter;

        /// <summary>
        /// ViewPager displaying the tab pages
        /// </summary>
        protected ViewPager2 _viewPager;

        #endregion Variables

        #region Properties

        /// <summary>
        /// Defines which layout file shall be used to create this content from,
        /// Override this to tell the base class which xml file shall override the default method OnCreate of <see cref="Activity"/>
        /// </summary>
        protected override int LayoutId =>
            Resource.Layout.view_main;

        #endregion Properties

        #region Methods

        /// <summary>
        /// Menu item ids equal their position in the menu, so the id can be used directly as the
        /// tab index.
        /// </summary>
        public bool OnNavigationItemSelected(IMenuItem item)
        {
            ViewModel.CurrentTabIndex = item.ItemId;

            return true;
        }

        /// <summary>Called when the activity is starting.</summary>
        /// <param name="bundle">The previously saved state of the activity, or null if it's a fresh start.</param>
        /// <remarks>This is where you should perform one-time initialization like binding data,
        /// creating services, etc. The default implementation automatically restores the view state.</remarks>
        protected override void OnCreate(Bundle bundle)
        {
            // Must be set before base.OnCreate so the base class can register predictive back
            // handling.
            EnablePredictiveBackGesture = true;
            base.OnCreate(bundle);
        }

        public override void BackPressed()
        {
            // After the base handling the task is moved to the background, so back leaves the app
            // running instead of closing the main screen.
            base.BackPressed();
            MoveTaskToBack(true);
        }

        /// <summary>
        /// Converts all view models into tabs
        /// </summary>
        /// <param name="viewModel"></param>
        protected void CreateAndAddTabItems(IMainViewModel viewModel)
        {
            foreach (var tab in viewModel.Tabs)
            {
                if (tab is ITabViewModel tabViewModel)
                {
                    var drawable = CoreApp.ConvertImageRes(tabViewModel.TabIconResourceActive);

                    var text = tabViewModel.TabText;
                    // Each item's id is its position in the menu, which OnNavigationItemSelected
                    // and GetItem rely on; the order argument is the same for all, so items keep
                    // insertion order.
                    var stringindex = _bottomNavigationView.Menu.Size();
                    var item = _bottomNavigationView.Menu.Add(
                        groupId: 0,
                        itemId: stringindex,
                        order: 0,
                        title: viewModel.GetResString(text));
                    item.SetIcon(drawable);

                    //IF item implements the TabBarItemUpdate delegate, subscribe the icon changing method, to prevent
                    //handling platform specific code in the view model
                    if (tab is ITabBarItemUpdate updateTab)
                    {
                        // The closure captures this item, so later updates change the right tab's
                        // icon and, when given, its title.
                        updateTab.UpdateTabBarItem += (activeImage, inactiveImage, title) =>
                        {
                            item.SetIcon(CoreApp.ConvertImageRes(activeImage));

                            if (title != null)
                            {
                                item.SetTitle(title);
                            }
                        };
                    }
                }
            }
        }

        /// <summary>
        /// Sets a color state list for the icons and texts of the <see cref="BottomNavigationView"/>
        /// </summary>
        protected void InitializeBottomNavigation(IMainViewModel viewmodel)
        {
            _bottomNavigationView = FindViewById<BottomNavigationView>(Resource.Id.NavigationMenu);
            if (_bottomNavigationView != null)
            {
                // Checked items use the selected color and all other items the normal color; the
                // order of states must match the order of colors.
                var states = new[]
                {
                    new[] { Android.Resource.Attribute.StateChecked },
                    new[] { -Android.Resource.Attribute.StateChecked }
                };

                var colors = new[]
                {
                    CoreApp.ConvertColorRes(CommonColor.TabContentSelected), CoreApp.ConvertColorRes(CommonColor.TabContent)
                };

                var IconList = new Android.Content.Res.ColorStateList(states, colors);
                _bottomNavigationView.ItemIconTintList = IconList;

                var states2 = new[]
                {
                    new[] { Android.Resource.Attribute.StateChecked },
                    new[] { -Android.Resource.Attribute.StateChecked }
                };

                var colors2 = new[]
                {
                    CoreApp.ConvertColorRes(CommonColor.TabContentSelected), CoreApp.ConvertColorRes(CommonColor.TabContent)
                };

                var textColorList = new Android.Content.Res.ColorStateList(states2, colors2);
                _bottomNavigationView.ItemTextColor = textColorList;
            }
        }

        /// <summary>
        /// Lets the view do whatever it wants as soon as the ViewModel is set
        /// </summary>
        protected override void OnInitializeView()
        {
            InitializeBottomNavigation(ViewModel);

            CreateAndAddTabItems(ViewModel);

            // The bottom navigation must exist here; a layout without it throws at this line.
            _bottomNavigationView.SetOnItemSelectedListener(this);

            _tabPageAdapter = new TabPageAdapter(CoreApp, ViewModel.Tabs, SupportFragmentManager, Lifecycle);
            _viewPager = GetView<ViewPager2>(Resource.Id.ViewPager);
            // Swiping is disabled so tabs change only through the bottom navigation and the view
            // model.
            _viewPager.UserInputEnabled = false;
            // Keeps up to three pages on each side alive instead of recreating their fragments
            // when switching tabs.
            _viewPager.OffscreenPageLimit = 3;
            _viewPager.Adapter = _tabPageAdapter;
            // The navigation selection and the pager are both set from the same index so they
            // start in sync.
            _bottomNavigationView.SelectedItemId = ViewModel.CurrentTabIndex;
            _viewPager.CurrentItem = ViewModel.CurrentTabIndex;

            var walletViewModel = ViewModel.Tabs.GetViewModel<IWalletViewModel>();

            if (walletViewModel != null)
            {
                // Ticket changes recheck the screenshot block, since it depends on the tickets
                // shown.
                walletViewModel.TicketsChanged += (s, e) =>
                {
                    SetWindowFlagSecure();
                };
            }
        }

        /// <summary>
        /// Updates the pager element to the position of the tabviewmodel, if changed
        /// </summary>
        /// <param name="propertyChanged">name of property changed</param>
        protected override void OnViewModelUpdate(string propertyChanged)
        {
            if (propertyChanged == nameof(ViewModel.Tabs) && _viewPager?.Adapter != null)
            {
                var uiInvoker = CoreApp.GetService<Core.Contracts.IUIThreadInvoker>();

                // The adapter must be notified on the UI thread; from another thread the call
                // blocks until it has run there.
                if (uiInvoker is { IsUIThread: false })
                {
                    uiInvoker.RunOnUIThreadBlocking(_viewPager.Adapter.NotifyDataSetChanged);
                }
                else
                {
                    _viewPager.Adapter.NotifyDataSetChanged();
                }
            }

            if (propertyChanged == nameof(ViewModel.CurrentTabIndex))
            {
                _viewPager.CurrentItem = ViewModel.CurrentTabIndex;
                // Checks the menu item at the pager position, relying on item ids matching their
                // menu positions.
                _bottomNavigationView.Menu.GetItem(_viewPager.CurrentItem).SetChecked(true);
                SetWindowFlagSecure();
            }
        }

        /// <summary>
        /// Set FLAG_SECURE to prevent screenshots
        /// </summary>
        public void SetWindowFlagSecure()
        {
            // The grouped wallet never blocks screenshots, even though it is checked before the
            // plain wallet case.
            if (ViewModel.CurrentTabViewModel is GroupedWalletViewModel)
            {
                Window?.ClearFlags(WindowManagerFlags.Secure);
                return;
            }

            //Set FLAG_SECURE to prevent screenshots when all tickets were bought in the given target system
            if (ViewModel.CurrentTabViewModel is WalletViewModel walletViewModel)
            {
                // Screenshots are blocked only when there is at least one ticket and every ticket
                // item was bought in the Hafas system; any other case clears the flag.
                if (walletViewModel.Tickets.Count > 0)
                {
                    if (walletViewModel.Tickets.OfType<TicketItemModel>().All(t =>
                            t.WalletItem.BoughtInSystem == Module.VasWebApi.Contracts.TargetSystem.Hafas))
                    {
                        Window?.SetFlags(WindowManagerFlags.Secure, WindowManagerFlags.Secure);
                        return;
                    }
                }
            }

            Window?.ClearFlags(WindowManagerFlags.Secure);
        }

        #endregion Methods
    }
}
