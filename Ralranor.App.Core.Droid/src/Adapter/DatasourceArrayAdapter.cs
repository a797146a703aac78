/*
 * Feeds a ListView-style adapter from an IDataSource. Each row's layout comes from the
 * IAndroidPresenter, and the row is filled by rebinding a BindingView to the view model and that
 * row's item. The constructor subscribes to DataSourceChanged, which sends every change to
 * UpdateAdapterView, and Dispose removes that subscription.
 */
namespace Ralranor.App.Core.Droid.Adapter;

using System;
using System.ComponentModel;
using Android.Content;
using Android.Views;
using Android.Widget;
using Architecture;
using Contracts;
using Core.Architecture;
using Core.Contracts;


public class DatasourceArrayAdapter : BaseAdapter, Core.Contracts.IListAdapter
{
    private readonly ICoreApp _coreApp;
    private readonly Context _context;
    private readonly INotifyPropertyChanged _viewModel;

    public readonly IDataSource DataSource;

    public DatasourceArrayAdapter(ICoreApp coreApp, IDataSource dataSource, INotifyPropertyChanged viewModel, Context context)
    {
        this._coreApp = coreApp;
        this.DataSource = dataSource;
        this._viewModel = viewModel;
        this._context = context;

        // The subscription is removed when this adapter is disposed.
        this.DataSource.DataSourceChanged += this.DataSourceBaseChangedEvent;
    }

    public override int Count => this.DataSource.Count;

    public void UpdateAdapterView()
    {
        var uiThread = this._coreApp.GetService<IUIThreadInvoker>();
        // Without an invoker service, or when the caller is already on the UI thread, the refresh
        // runs on the calling thread.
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
    /// Rows are built from the data source in GetView, so every position gives null here and 0 from
    /// GetItemId.
    /// </summary>
    public override Java.Lang.Object GetItem(int position)
    {
        return null;
    }

    public override long GetItemId(int position)
    {
        return 0;
    }

    /// <summary>
    /// Returns the presenter's layout resource id for the item, and GetView inflates that id
    /// directly. Throws when the presenter service is not an IAndroidPresenter.
    /// </summary>
    public override int GetItemViewType(int position)
    {
        var item = this.DataSource.GetItemAt(position);

        if (this._coreApp.GetService<IPresenter>() is IAndroidPresenter p)
        {
            return p.GetListItemResource(this._viewModel, item);
        }

        throw new Exception("No ListItem Resource Resolved ");
    }

    public override View GetView(int position, View convertView, ViewGroup parent)
    {
        var itemViewType = this.GetItemViewType(position);

        // A new layout is inflated on every call. If no inflater is found, or the inflated root is
        // not a BindingView, the row view is null.
        if (this._context.GetSystemService(Context.LayoutInflaterService) is LayoutInflater inflater &&
            inflater.Inflate(itemViewType, parent, false) is BindingView bindingView)
        {
            bindingView.CoreApp = this._coreApp;
            bindingView.FirstInit();

            var item = this.DataSource.GetItemAt(position);

            bindingView.Rebind(this._viewModel, item);

            return bindingView;
        }

        return null;
    }

    private void DataSourceBaseChangedEvent(object sender, EventArgs e)
    {
        this.UpdateAdapterView();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            this.DataSource.DataSourceChanged -= this.DataSourceBaseChangedEvent;
        }

        base.Dispose(disposing);
    }
}
