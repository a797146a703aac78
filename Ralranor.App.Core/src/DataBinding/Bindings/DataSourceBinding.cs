/*
 * Initialize finds the view property and model path. OnBind subscribes to the model's
 * PropertyChanged and builds a first adapter. From then on, a change to the path's first segment
 * builds a new adapter. Each build reads an IDataSource from the path and has the registered
 * IListAdapterFactory make an adapter for the view. It then sets the adapter on the view property
 * on the UI thread and asks it to update. OnUnBind only unsubscribes, so the last adapter stays on
 * the view.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Logging;

namespace Ralranor.App.Core.DataBinding.Bindings
{
    /// <summary>
    /// "DataSource:ViewProperty:ModelPath": the app's list adapter factory makes an adapter for the
    /// model's data source and the view model, and the view property (a list's Adapter) gets it; a
    /// new data source under that property makes a new adapter, as ModelBinderDatasource does.
    /// </summary>
    public class DataSourceBinding : Binding
    {
        private readonly IServiceProvider _serviceProvider;
        private PropertyInfo _viewPropertyInfo;
        private string[] _modelPath;
        private bool _usesItemModel;
        /// <summary>
        /// Remembers the instance subscribed to, so OnUnBind detaches from that same one even if
        /// ViewModel or ItemModel has changed since.
        /// </summary>
        private INotifyPropertyChanged _observedModel;

        public DataSourceBinding(IAppLog appLog, ITypeConverter typeConverter, IUIThreadInvoker uiThreadInvoker, IServiceProvider serviceProvider)
            : base(appLog, typeConverter, uiThreadInvoker)
        {
            _serviceProvider = serviceProvider;
        }

        internal override void Initialize()
        {
            // Only public instance properties are found. An unknown name throws here.
            _viewPropertyInfo = View.GetType().GetProperty(Parameter1);
            if (_viewPropertyInfo == null)
            {
                throw new Exception("Binding Error View Type " + View.GetType().Name + " does not contain a " + Parameter1 + " Property");
            }

            var path = Parameter2;
            _usesItemModel = path.StartsWith(ItemViewModelDeclaration, StringComparison.Ordinal);
            if (_usesItemModel)
            {
                path = path.Substring(ItemViewModelDeclaration.Length);
            }

            _modelPath = path.Split(new[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// Read on every access, so it follows whatever models the last Bind supplied.
        /// </summary>
        private object Model => _usesItemModel ? ItemModel : ViewModel;

        protected override void OnBind()
        {
            // A model that does not implement INotifyPropertyChanged gets its adapter built once,
            // with no later rebuilds.
            _observedModel = Model as INotifyPropertyChanged;
            if (_observedModel != null)
            {
                _observedModel.PropertyChanged += OnModelPropertyChanged;
            }

            CreateAdapter();
        }

        protected override void OnUnBind()
        {
            if (_observedModel != null)
            {
                _observedModel.PropertyChanged -= OnModelPropertyChanged;
                _observedModel = null;
            }
        }

        private void OnModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only the first segment is compared. For path ["Trips","Source"], a change of "Trips"
            // rebuilds, while a change inside the Trips object does not. An empty path never
            // rebuilds.
            if (_modelPath.Length > 0 && e.PropertyName == _modelPath[0])
            {
                CreateAdapter();
            }
        }

        private async void CreateAdapter()
        {
            try
            {
                // A null or non-IDataSource value returns early and leaves the current adapter on
                // the view.
                if (!(GetValueFromPropertyPath(_modelPath, Model, out _) is IDataSource dataSource))
                {
                    return;
                }

                // GetService returns null when nothing is registered. The call below then throws,
                // and the error is caught and logged.
                var listAdapterFactory = (IListAdapterFactory)_serviceProvider.GetService(typeof(IListAdapterFactory));
                // The view model is passed even when the data source came from the item model.
                var adapter = await listAdapterFactory.CreateAdapterAsync(View, dataSource, ViewModel);
                // A missing invoker is treated as being on the UI thread.
                if (UIThreadInvoker == null || UIThreadInvoker.IsUIThread)
                {
                    _viewPropertyInfo.SetValue(View, adapter);
                }
                else
                {
                    // This blocks until the property is set, so UpdateAdapterView runs only after
                    // the view holds the new adapter.
                    UIThreadInvoker.RunOnUIThreadBlocking(() => _viewPropertyInfo.SetValue(View, adapter));
                }

                adapter.UpdateAdapterView();
            }
            catch (Exception ex)
            {
                AppLog.Ex("Binding DataSource Error: " + Declaration, ex);
            }
        }
    }
}
