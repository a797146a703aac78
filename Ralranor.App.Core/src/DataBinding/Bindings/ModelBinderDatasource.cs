/*
 * Keeps a view object's adapter member in step with a data source on a fixed model. Bind
 * subscribes to the model's change notifications and builds the first adapter, and a change of the
 * first path member rebuilds it. Each build asks IListAdapterFactory for an adapter rooted on the
 * model, assigns it through the view path on the UI thread and refreshes the adapter view.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;

namespace Ralranor.App.Core.DataBinding.Bindings
{
    public class ModelBinderDatasource<T, U, V, W> : IModelBinder
        where T : INotifyPropertyChanged
        where U : IDataSource
    {
        private readonly ICoreApp _coreApp;
        private readonly T _model;
        private readonly Func<T, U> _modelProperty;
        private readonly V _viewDataSource;
        private readonly PropertyPath _modelPropertyPath;
        private readonly PropertyPath _viewDataSourcePropertyPath;

        public ModelBinderDatasource(ICoreApp coreApp, T model, Expression<Func<T, U>> modelPropertyExpression,
            V viewDataSource, Expression<Func<V, W>> viewDataSourcePropertyExpression)
        {
            _coreApp = coreApp;
            _model = model;
            _modelProperty = modelPropertyExpression.Compile();
            _viewDataSource = viewDataSource;
            _modelPropertyPath = PropertyPath.GetPropertyPathFromExpression<T, U>(modelPropertyExpression);
            _viewDataSourcePropertyPath = PropertyPath.GetPropertyPathFromExpression<V, W>(viewDataSourcePropertyExpression);
        }

        public void Bind()
        {
            // Detaching before attaching keeps a single subscription when Bind is called again.
            Unbind();

            _model.PropertyChanged += ViewModel_PropertyChanged;

            CreateAdapter();
        }

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only the first path element is compared, so changes inside a nested data source
            // member do not trigger a rebuild.
            if (e.PropertyName == _modelPropertyPath.First())
            {
                CreateAdapter();
            }
        }

        private async void CreateAdapter()
        {
            var viewModelDataSource = _modelProperty(_model);
            // With a null data source no adapter is built and the view keeps whatever it held.
            if (viewModelDataSource != null)
            {
                var listAdapterFactory = _coreApp.GetService<IListAdapterFactory>();
                var adapter = await listAdapterFactory.CreateAdapterAsync(
                    _viewDataSource, viewModelDataSource, _model);
                // The await may resume off the UI thread, so the view assignment is marshalled
                // unless the method is already on the UI thread.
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
            _model.PropertyChanged -= ViewModel_PropertyChanged;
        }
    }
}
