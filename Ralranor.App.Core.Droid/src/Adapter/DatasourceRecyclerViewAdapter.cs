/*
 * Adapts an IDataSource to a RecyclerView. The presenter chooses each position's view type, and
 * that value decides how the holder is built. BindingViewHolder creates the bindings once per
 * created view, and OnBindViewHolder rebinds them to the view model and the item at that position.
 * Data source changes trigger a full refresh on the UI thread. Remove and AddItemsBelow call the
 * data source's delete and load-more tasks and then send narrower notifications.
 */
namespace Ralranor.App.Core.Droid.Adapter;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using RecyclerView = AndroidX.RecyclerView.Widget.RecyclerView;
using Architecture;
using Contracts;
using Core.Architecture;
using Core.Contracts;
using DataBinding;
using Droid.Widget;
using Utilities;


/// <summary>
/// Holds the zero-size placeholder created for view type 0; OnBindViewHolder leaves it untouched.
/// </summary>
public class EmptyViewHolder : RecyclerView.ViewHolder
{
    public EmptyViewHolder(View view) : base(view)
    {
    }
}

public class BindingViewHolder : RecyclerView.ViewHolder
{
    /// <summary>
    /// Bindings are created once, here, and later positions only rebind them through ReBind. For a
    /// ViewGroup, every ICoreAppView in the tree gets CoreApp before bindings are created from the
    /// views the walker finds. A single view is handled as a one-element list.
    /// </summary>
    public BindingViewHolder(ICoreApp coreApp, View itemView) : base(itemView)
    {
        this.View = itemView;

        this.BindingManager = coreApp.GetService<IBindingManager>();

        if (itemView is ViewGroup vg)
        {
            // Wire up CoreApp member in platform binding controls
            foreach (var coreAppView in ViewHierarchyWalker.FindAllViews<ICoreAppView>(vg))
            {
                coreAppView.CoreApp = coreApp;
            }

           var bindingViews = ViewHierarchyWalker.FindAllViewsWithBindings(vg);
            this.BindingManager.CreateBindings(bindingViews);
        }
        else
        {
            // Wire up CoreApp member in platform binding controls
            if (itemView is ICoreAppView cav)
            {
                cav.CoreApp = coreApp;
            }

            var bindingViews = new List<object>() { itemView };
            this.BindingManager.CreateBindings(bindingViews);
        }
    }

    public virtual void ReBind(INotifyPropertyChanged viewModel, object itemDataModel)
    {
        this.BindingManager.ReBindAll(viewModel, itemDataModel);
    }

    public View View { get; }
    private IBindingManager BindingManager { get; }

}

public class DatasourceRecyclerViewAdapter : RecyclerView.Adapter, Core.Contracts.IListAdapter
{
    private readonly ICoreApp _coreApp;
    private readonly IDataSource _dataSource;
    private readonly INotifyPropertyChanged _viewModel;
    /// <summary>
    /// Keeps the item taken out by the latest Remove call.
    /// </summary>
    private object _removedItem;

    public DatasourceRecyclerViewAdapter(ICoreApp coreApp, IDataSource dataSource, INotifyPropertyChanged viewModel)
    {
        this._coreApp = coreApp;
        this._dataSource = dataSource;
        this._dataSource.DataSourceChanged += this.DataSourceBaseChangedEvent;

        this._viewModel = viewModel;
    }

    public override int ItemCount => this._dataSource.Count;

    public void UpdateAdapterView()
    {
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

    public void Remove(int position)
    {
        // The item is read before the removal is notified, while the position still refers to it.
        this._removedItem = this._dataSource.GetItemAt(position);

        if (this._dataSource is IDataSource bds)
        {
            // The delete task is started but not awaited, so NotifyItemRemoved runs without
            // waiting for it to finish. When no task is set, only the notification happens.
            _ = bds.DeleteItemTask?.Invoke(this._removedItem);
        }

        this.NotifyItemRemoved(position);
    }

    public async Task AddItemsBelow()
    {
        // Counting before and after the load gives the inserted range: 20 items before and 30
        // after notifies 10 items inserted from position 20. An unchanged count sends no
        // notification.
        int itemCountBeforeAdding = this._dataSource.Count;

        if (this._dataSource.AddItemsBottomTask != null)
        {
            await this._dataSource.AddItemsBottomTask();
        }

        int itemCountAfterAdding = this._dataSource.Count;

        if (itemCountBeforeAdding != itemCountAfterAdding)
        {
            var totalItemsAdded = itemCountAfterAdding - itemCountBeforeAdding;
            this.NotifyItemRangeInserted(itemCountBeforeAdding, totalItemsAdded);
        }
    }


    /// <summary>
    /// Returns the presenter's layout resource id for the item, and OnCreateViewHolder reads it as
    /// follows. 0 gives an empty holder, a negative value goes back to the presenter, and a
    /// positive value is inflated as a layout. Throws without an IAndroidPresenter.
    /// </summary>
    public override int GetItemViewType(int position)
    {
        var item = this._dataSource.GetItemAt(position);

        if (this._coreApp.GetService<IPresenter>() is IAndroidPresenter p)
        {
            return p.GetListItemResource(this._viewModel, item);
        }

        throw new Exception("No ListItem Resource Resolved ");
    }

    public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
    {
        // Holders that are not BindingViewHolder, such as EmptyViewHolder, are not bound.
        if (holder is BindingViewHolder bv)
        {
            var item = this._dataSource.GetItemAt(position);

            bv.ReBind(this._viewModel, item);
        }
    }

    public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
    {
        if (viewType == 0)
        {
            // The zero-by-zero LinearLayout lets view type 0 take no space in the list.
            return new EmptyViewHolder(new LinearLayout(parent.Context)
            {
                LayoutParameters = new LinearLayout.LayoutParams(0, 0)
            });
        }
        else if (viewType < 0)
        {
            // Returns null when the presenter service is not an IAndroidPresenter.
            return (this._coreApp.GetService<IPresenter>() as IAndroidPresenter)?.CreateBindingViewHolder(parent, viewType);
        }
        else
        {
            var contentView = LayoutInflater.From(parent.Context).Inflate(
                viewType, parent, false);

            return new BindingViewHolder(this._coreApp, contentView);
        }
    }

    protected override void Dispose(bool disposing)
    {
        // Unsubscribes whether or not disposing is true.
        this._dataSource.DataSourceChanged -= this.DataSourceBaseChangedEvent;
        base.Dispose(disposing);
    }

    private void DataSourceBaseChangedEvent(object sender, EventArgs e)
    {
        this.UpdateAdapterView();
    }
}
