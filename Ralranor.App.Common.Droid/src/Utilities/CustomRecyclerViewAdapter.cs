/*
 * Feeds a RecyclerView from an IDataSource. It asks the app's Android presenter which layout each
 * item uses, and it builds view holders through a factory supplied by the caller. The layout
 * resource id returned by GetItemViewType also serves as the view type, so OnCreateViewHolder
 * inflates it directly. Whenever the data source raises DataSourceChanged, the whole list is
 * refreshed, moved onto the UI thread when needed. The subscription is removed in Dispose.
 */
using Android.Views;
using AndroidX.RecyclerView.Widget;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Droid.Contracts;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Ralranor.App.Common.Droid.Utilities
{
    public class CustomRecyclerViewAdapter : RecyclerView.Adapter, IListAdapter
    {
        private readonly ICoreApp _coreApp;
        private readonly IDataSource _dataSource;
        private readonly INotifyPropertyChanged _viewModel;
        private readonly Func<View, INotifyPropertyChanged, RecyclerView.ViewHolder> _ticketViewHolderFactory;
        /// <summary>
        /// Collects every created holder that implements ITicketViewHolder. Nothing in this class
        /// ever removes entries from it.
        /// </summary>
        public List<ITicketViewHolder> TicketViewHolders;

        public CustomRecyclerViewAdapter(ICoreApp coreApp, IDataSource dataSource, INotifyPropertyChanged viewModel, Func<View, INotifyPropertyChanged, RecyclerView.ViewHolder> ticketViewHolderFactory)
        {
            _coreApp = coreApp;

            _dataSource = dataSource;
            _dataSource.DataSourceChanged += DataSourceBaseChangedEvent;

            _viewModel = viewModel;

            _ticketViewHolderFactory = ticketViewHolderFactory;
            TicketViewHolders = new List<ITicketViewHolder>();
        }

        public override int ItemCount => _dataSource.Count;

        public void UpdateAdapterView()
        {
            var threadInvoker = _coreApp.GetService<Core.Contracts.IUIThreadInvoker>();
            if (threadInvoker != null)
            {
                if (!threadInvoker.IsUIThread)
                {
                    // NotifyDataSetChanged must run on the UI thread. The blocking call keeps the
                    // caller waiting until the refresh has run. Without an invoker service, the
                    // refresh runs on whatever thread raised the change.
                    threadInvoker.RunOnUIThreadBlocking(NotifyDataSetChanged);
                }
                else
                {
                    NotifyDataSetChanged();
                }
            }
            else
            {
                NotifyDataSetChanged();
            }
        }

        public override int GetItemViewType(int position)
        {
            var item = _dataSource.GetItemAt(position);
            var presenter = _coreApp.GetService<IAndroidPresenter>();
            if (presenter != null)
            {
                // The value is a layout resource id, which OnCreateViewHolder passes straight to
                // Inflate as its viewType.
                return presenter.GetListItemResource(_viewModel, item);
            }

            // With no presenter there is no way to choose a layout, so binding cannot continue.
            throw new Exception("No ListItem Resource Resolved ");

        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // Holders of other types keep whatever they showed when created and are not rebound.
            if (holder is ITicketViewHolder vh)
            {
                var item = _dataSource.GetItemAt(position);
                vh.ReBind(_viewModel, item);
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // attachToRoot is false because the RecyclerView attaches item views itself.
            var itemView = LayoutInflater.From(parent.Context).Inflate(viewType, parent, false);
            var result = _ticketViewHolderFactory(itemView, _viewModel);
            if (result != null)
            {
                if (result is ITicketViewHolder tvh)
                {
                    TicketViewHolders.Add(tvh);
                }
                return result;
            }

            // A null factory result yields null here.
            return null;
        }

        protected override void Dispose(bool disposing)
        {
            // Unsubscribing stops the data source from keeping this adapter alive and from calling
            // it after disposal.
            _dataSource.DataSourceChanged -= DataSourceBaseChangedEvent;

            base.Dispose(disposing);
        }

        private void DataSourceBaseChangedEvent(object sender, EventArgs e)
        {
            UpdateAdapterView();
        }
    }
}
