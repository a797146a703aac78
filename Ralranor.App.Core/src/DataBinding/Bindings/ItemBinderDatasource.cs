/*
 * Builds a list adapter for a data source held by a bound item and assigns it to a member of a
 * view object. Bind keeps the item, listens to its change notifications when it raises them, and
 * calls CreateAdapter. Afterwards a change to the first member of the model path rebuilds the
 * adapter. CreateAdapter asks IListAdapterFactory for an adapter rooted on either the item or the
 * view model, stores it through the view path on the UI thread and refreshes the adapter view.
 * Unbind drops the subscription and the item but leaves the last adapter on the view.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Logging;

namespace Ralranor.App.Core.DataBinding.Bindings
{
    public class ItemBinderDatasource<S, T, U, V, W> : IItemBinder
        where S : INotifyPropertyChanged
        where T : class
        where U : IDataSource
    {
        private readonly ICoreApp _coreApp;
        private readonly S _viewModel;
        private readonly Func<T, U> _modelProperty;
        private readonly V _viewDataSource;
        /// <summary>
        /// When true, the adapter is rooted on the bound item, which must then implement
        /// INotifyPropertyChanged; when false, it is rooted on _viewModel.
        /// </summary>
        private readonly bool _useItemAsDatasourceModel;
        private readonly PropertyPath _modelPropertyPath;
        private readonly PropertyPath _viewDataSourcePropertyPath;
        private T _model;
        /// <summary>
        /// Kept so Unbind detaches from the same instance. It is null for items without
        /// notifications, which get one adapter per Bind and no later rebuilds.
        /// </summary>
        private INotifyPropertyChanged _modelNotifying;

        public ItemBinderDatasource(ICoreApp coreApp, S viewModel, Expression<Func<T, U>> modelPropertyExpression,
            V viewDataSource, Expression<Func<V, W>> viewDataSourcePropertyExpression,
            bool useItemAsDatasourceModel)
        {
            _coreApp = coreApp;
            _viewModel = viewModel;
            _modelProperty = modelPropertyExpression.Compile();
            _viewDataSource = viewDataSource;
            _useItemAsDatasourceModel = useItemAsDatasourceModel;
            _modelPropertyPath = PropertyPath.GetPropertyPathFromExpression<T, U>(modelPropertyExpression);
            _viewDataSourcePropertyPath = PropertyPath.GetPropertyPathFromExpression<V, W>(viewDataSourcePropertyExpression);
        }

        public virtual void Bind<X>(X item) where X : class
        {
            Unbind();

            if (item is T model)
            {
                _model = model;
                _modelNotifying = model as INotifyPropertyChanged;
                if (_modelNotifying != null)
                {
                    _modelNotifying.PropertyChanged += ViewModel_PropertyChanged;
                }
                // CreateAdapter is async void, so Bind returns once the first await is reached,
                // possibly before the adapter is on the view.
                CreateAdapter();
            }
            else
            {
                _coreApp.GetService<IAppLog>().Error(
                    $"*****!!!! ItemData-Binding {_modelPropertyPath} called with wrong item type {item?.GetType()}! Expected {typeof(T)}");
            }
        }

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only the first member name is compared, so for a path Items.Source a notification
            // named Items rebuilds the adapter, while one named Source does not.
            if (e.PropertyName == _modelPropertyPath.First())
            {
                CreateAdapter();
            }
        }

        private async void CreateAdapter()
        {
            var viewModelDataSource = _modelProperty(_model);
            // A null data source builds nothing and leaves the view's current adapter in place.
            if (viewModelDataSource != null)
            {
                var listAdapterFactory = _coreApp.GetService<IListAdapterFactory>();
                IListAdapter adapter;
                if (_useItemAsDatasourceModel)
                {
                    if (_model is INotifyPropertyChanged notifying)
                    {
                        adapter = await listAdapterFactory.CreateAdapterAsync(
                            _viewDataSource, viewModelDataSource, notifying);
                    }
                    else
                    {
                        // Re-rooting was requested but the item raises no notifications, so no
                        // adapter is built and the method returns after logging.
                        _coreApp.GetService<IAppLog>().Error(
                            $"*****!!!! ItemDatasource-Binding {_modelPropertyPath} called with item type {_model?.GetType()}! Expected INotifyPropertyChanged for re-rooting");
                        return;
                    }
                }
                else
                {
                    adapter = await listAdapterFactory.CreateAdapterAsync(
                        _viewDataSource, viewModelDataSource, _viewModel);
                }
                // After the await the method may continue off the UI thread, so the view
                // assignment is marshalled when needed; UpdateAdapterView then runs on whichever
                // thread the method is on.
                if (!_coreApp.GetService<IUIThreadInvoker>().IsUIThread)
                {
                    _coreApp.GetService<IUIThreadInvoker>().RunOnUIThreadBlocking(() =>
                    {
                        _viewDataSourcePropertyPath.SetValue(_viewDataSource, adapter);
                    });
                }
                else
                {
                    _viewDataSourcePropertyPath.SetValue(_viewDataSource, adapter);
                }
                adapter.UpdateAdapterView();
            }
        }

        public void Unbind()
        {
            if (_modelNotifying != null)
            {
                _modelNotifying.PropertyChanged -= ViewModel_PropertyChanged;
            }
            _modelNotifying = null;
            _model = null;
        }
    }
}
