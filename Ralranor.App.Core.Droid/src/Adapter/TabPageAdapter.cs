/*
 * Supplies ViewPager2 pages from an observable list of view models. Each page's fragment comes
 * from the IAndroidPresenter's registered factory, or otherwise from a GenericViewModelFragment.
 */
using System.Runtime.InteropServices;
using Android.Content.Res;

namespace Ralranor.App.Core.Droid.Adapter;

using AndroidX.Fragment.App;
using AndroidX.ViewPager2.Adapter;
using AndroidX.Lifecycle;
using Contracts;

using Architecture;
using Core.Architecture;
using Core.Collections;
using Core.Contracts;
using Core.Logging;
using Droid;

public class TabPageAdapter : FragmentStateAdapter
{
    private readonly ICoreApp _coreApp;
    private ObservableList<IViewModel> _tabs;

    public TabPageAdapter(ICoreApp coreApp, ObservableList<IViewModel> tabs, FragmentManager manager, Lifecycle lifecycle) : base(manager, lifecycle)
    {
        this._coreApp = coreApp;
        this._tabs = tabs;
    }

    public override int ItemCount => this._tabs.Count;

    public void ClearPages()
    {
        // Swaps in a new empty list instead of clearing the caller's list, so ItemCount is already
        // 0 when the UI thread is notified.
        this._tabs = new ObservableList<IViewModel>();

        var uiThread = this._coreApp.GetService<IUIThreadInvoker>();

        if (uiThread != null && !uiThread.IsUIThread)
        {
            uiThread.RunOnUIThreadBlocking(this.NotifyDataSetChanged);
        }
        else
        {
            this.NotifyDataSetChanged();
        }
    }

    /// <summary>
    /// p0 is the page index into the tab list. Returns null when the presenter service is not an
    /// IAndroidPresenter.
    /// </summary>
    public override Fragment CreateFragment(int p0)
    {
        var viewModel = this._tabs[p0];
        AndroidX.Fragment.App.Fragment fragment = null;

        if (this._coreApp.GetService<IPresenter>() is IAndroidPresenter p)
        {
            if (p.ContainsViewModelToFragmentFactoryAssociation(viewModel))
            {
                fragment = p.CreateFragment(viewModel);
            }
            else
            {
                // A view model that is not a ViewModel reaches the fragment as null.
                fragment = new GenericViewModelFragment(viewModel as Core.Architecture.ViewModel);
                CoreMainActivity.CoreApp?.AppLog.Info($"Using GenericViewModelFragment {viewModel.GetType()}");
            }
        }

        return fragment;
    }
}
